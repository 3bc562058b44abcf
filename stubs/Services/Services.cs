// Stand-in for the web services the app calls, which can't be had here: one small program bound
// to 127.0.0.1. POST /api is the app's back end (Backend.cs), GET /geocode the geocoder
// (Geocoder.cs), GET /directions the walking-directions service, GET /staticmap the static map
// pictures (blank PNGs of the size asked for), GET /pictures/N the pictures sent to the back end.
// Run: dotnet run --project stubs/Services -- [http://127.0.0.1:PORT]
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

public static class Services
{
	/// <summary>Walking pace, metres a second.</summary>
	private const double WalkingPace = 1.4;

	/// <summary>Starts the services; the default address takes a free loopback port. Address tells where.</summary>
	public static WebApplication Start (string url = "http://127.0.0.1:0")
	{
		WebApplicationBuilder builder = WebApplication.CreateSlimBuilder ();
		builder.Logging.ClearProviders ();
		builder.WebHost.UseUrls (url);
		WebApplication app = builder.Build ();
		var backend = new Backend ();
		var geocoder = new Geocoder (Path.Combine (AppContext.BaseDirectory, "places.csv"));
		app.MapPost ("/api", async (HttpRequest request) => Results.Text (backend.Handle (await request.ReadFormAsync (), Address (app)), "application/json"));
		app.MapGet ("/pictures/{id:int}", (int id) => backend.Picture (id) is byte[] png ? Results.Bytes (png, "image/png") : Results.NotFound ());
		app.MapGet ("/geocode", (string address, string latlng) => Results.Text (geocoder.Find (address, latlng), "application/json"));
		app.MapGet ("/directions", (string origin, string destination) => Results.Text (Directions (Point (origin), Point (destination)), "application/json"));
		app.MapGet ("/staticmap", (string size) => {
			int[] wh = size.Split ('x').Select (s => Math.Clamp (int.Parse (s), 1, 2048)).ToArray ();
			return Results.Bytes (new UnityEngine.Texture2D (wh[0], wh[1]).EncodeToPNG (), "image/png");
		});
		app.Start ();
		return app;
	}

	public static string Address (WebApplication app)
	{
		return app.Urls.First ();
	}

	/// <summary>One route, in steps of at most 500 m, each timed at walking pace.</summary>
	private static string Directions (double[] from, double[] to)
	{
		double metres = Distance (from[0], from[1], to[0], to[1]);
		int count = Math.Max (1, (int)Math.Ceiling (metres / 500));
		var steps = Enumerable.Repeat (new { duration = (int)Math.Round (metres / count / WalkingPace), distance = (int)Math.Round (metres / count) }, count);
		return System.Text.Json.JsonSerializer.Serialize (new { status = "OK", routes = new[] { new { steps } } });
	}

	internal static double[] Point (string latlng)
	{
		return latlng.Split (',').Select (s => double.Parse (s, CultureInfo.InvariantCulture)).ToArray ();
	}

	/// <summary>Great-circle distance in metres.</summary>
	internal static double Distance (double lat1, double lng1, double lat2, double lng2)
	{
		double r = Math.PI / 180;
		double a = Math.Pow (Math.Sin ((lat2 - lat1) * r / 2), 2) + Math.Cos (lat1 * r) * Math.Cos (lat2 * r) * Math.Pow (Math.Sin ((lng2 - lng1) * r / 2), 2);
		return 2 * 6371000 * Math.Asin (Math.Sqrt (a));
	}

	public static void Main (string[] args)
	{
		WebApplication app = Start (args.Length > 0 ? args[0] : "http://127.0.0.1:5080");
		Console.WriteLine ("Services at " + Address (app));
		app.WaitForShutdown ();
	}
}
