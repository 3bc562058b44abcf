// Stand-in for the geocoding web service: the places in places.csv (street, city, state code,
// zip, lat, lng). An address matches the places that hold each of its words; "lat,lng" gives the
// nearest place within 3 km. Answers in the geocoder's JSON: status, then results with
// formatted_address, address_components and geometry.location.
using System.Globalization;
using System.Text.Json;

public class Geocoder
{
	private const double ReverseRadius = 3000;

	private readonly List<string[]> _places;

	public Geocoder (string path)
	{
		_places = File.ReadAllLines (path).Skip (1).Where (l => l.Trim () != "").Select (l => l.Split (',')).ToList ();
	}

	public string Find (string address, string latlng)
	{
		List<string[]> found;
		if (latlng != null) {
			double[] p = Services.Point (latlng);
			// The reverse lookup here gives at most one place, while the web service returns
			// several results for a point.
			found = _places.Select (place => new { place, metres = Services.Distance (p[0], p[1], Lat (place), Lng (place)) })
				.Where (x => x.metres <= ReverseRadius).OrderBy (x => x.metres).Take (1).Select (x => x.place).ToList ();
		} else {
			string[] words = Words (address ?? "");
			found = words.Length == 0 ? new List<string[]> () : _places.Where (place => words.All (Words (string.Join (" ", place.Take (4))).Contains)).ToList ();
		}
		return JsonSerializer.Serialize (new {
			status = found.Count > 0 ? "OK" : "ZERO_RESULTS",
			results = found.Select (Result)
		});
	}

	private static string[] Words (string text)
	{
		return text.ToLowerInvariant ().Split (new[] { ' ', ',', '.' }, StringSplitOptions.RemoveEmptyEntries);
	}

	private static double Lat (string[] place) { return double.Parse (place[4], CultureInfo.InvariantCulture); }
	private static double Lng (string[] place) { return double.Parse (place[5], CultureInfo.InvariantCulture); }

	private static object Result (string[] place)
	{
		string number = place[0].Split (' ')[0];
		bool numbered = number.All (char.IsDigit);
		var components = new List<object> ();
		if (numbered)
			components.Add (Component (number, number, "street_number"));
		components.Add (Component (numbered ? place[0].Substring (number.Length + 1) : place[0], null, "route"));
		components.Add (Component (place[1], place[1], "locality"));
		components.Add (Component (place[2], place[2], "administrative_area_level_1"));
		components.Add (Component (place[3], place[3], "postal_code"));
		return new {
			formatted_address = place[0] + ", " + place[1] + ", " + place[2] + " " + place[3],
			address_components = components,
			geometry = new { location = new { lat = Lat (place), lng = Lng (place) } }
		};
	}

	private static object Component (string longName, string shortName, string type)
	{
		return new { long_name = longName, short_name = shortName ?? longName, types = new[] { type } };
	}
}
