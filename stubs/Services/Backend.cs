// Stand-in for the app's back end, kept in memory: accounts, cars, listings, claims, updates,
// completion with karma to the other driver, feedback and pictures. Every action but register
// checks the username and password sent with it. Replies are JSON objects whose "response" is a
// DatabaseResponse word, with an "error" text when refused.
using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Http;

public class Backend
{
	/// <summary>How far from the point get_listings looks, in metres.</summary>
	private const double NearbyRadius = 5000;

	private class User { public int id, karma, activeCar; public string username, password, first, last, email; }
	private class Car { public int id, owner; public string make, model, plate, description, picture; }
	private class Listing { public int id, owner, car, buyer, buyerCar; public string type, status, start, end, street, city, state, zip, details, picture; public double lat, lng; }

	private readonly List<User> _users = new List<User> ();
	private readonly List<Car> _cars = new List<Car> ();
	private readonly List<Listing> _listings = new List<Listing> ();
	private readonly List<byte[]> _pictures = new List<byte[]> ();
	private readonly List<(int user, string text, int? listing)> _feedback = new List<(int, string, int?)> ();
	private readonly object _lock = new object ();

	public byte[] Picture (int id)
	{
		lock (_lock)
			return id >= 1 && id <= _pictures.Count ? _pictures[id - 1] : null;
	}

	public string Handle (IFormCollection form, string address)
	{
		lock (_lock)
			return Act (form, address).ToJsonString ();
	}

	private JsonObject Act (IFormCollection form, string address)
	{
		string F (string key) => form[key].ToString ();
		int I (string key) => int.TryParse (F (key), out int v) ? v : 0;
		string action = F ("action");
		if (action == "register") {
			if (new[] { "first", "last", "username", "email", "password" }.Any (k => F (k) == ""))
				return Refuse ("INVALID_DATA", "Missing information");
			if (_users.Any (u => u.username == F ("username")))
				return Refuse ("INVALID_DATA", "That username is already taken.");
			var created = new User { id = _users.Count + 1, username = F ("username"), password = F ("password"), first = F ("first"), last = F ("last"), email = F ("email") };
			_users.Add (created);
			return Reply ("SUCCESS", new JsonObject { ["id"] = created.id });
		}
		User me = _users.FirstOrDefault (u => u.username == F ("username") && u.password == F ("password"));
		if (me == null)
			return Refuse ("INVALID_CREDENTIALS", "Incorrect username or password.");
		Listing listing = _listings.FirstOrDefault (l => l.id == I ("listing"));
		switch (action) {
		case "user_details":
			User user = _users.FirstOrDefault (u => u.username == F ("user"));
			if (user == null)
				return Refuse ("NO_RESULTS", "No such user.");
			JsonObject details = UserJson (user);
			details["activeCar"] = user.activeCar;
			details["cars"] = new JsonArray (_cars.Where (c => c.owner == user.id).Select (CarJson).ToArray ());
			details["listings"] = new JsonArray (_listings.Where (l => Active (l) && (l.owner == user.id || l.buyer == user.id)).Select (ListingJson).ToArray ());
			return Reply ("SUCCESS", details);
		case "add_car":
			var car = new Car { id = _cars.Count + 1, owner = me.id, make = F ("make"), model = F ("model"), plate = F ("plate"), description = F ("description"), picture = Save (form, address) };
			if (car.make == "" || car.model == "" || car.plate == "")
				return Refuse ("INVALID_DATA", "Missing information");
			_cars.Add (car);
			if (F ("active") == "1" || me.activeCar == 0)
				me.activeCar = car.id;
			return Reply ("SUCCESS", new JsonObject { ["id"] = car.id, ["picture"] = car.picture });
		case "add_listing":
			if (!double.TryParse (F ("lat"), NumberStyles.Float, CultureInfo.InvariantCulture, out double lat) || !double.TryParse (F ("lng"), NumberStyles.Float, CultureInfo.InvariantCulture, out double lng))
				return Refuse ("INVALID_DATA", "Missing location");
			listing = new Listing { id = _listings.Count + 1, owner = me.id, car = I ("car"), type = F ("type"), status = "Listed", start = F ("start"), end = F ("end"), lat = lat, lng = lng,
				street = F ("street"), city = F ("city"), state = F ("state"), zip = F ("zip"), details = F ("details"), picture = Save (form, address) };
			_listings.Add (listing);
			return Reply ("SUCCESS", new JsonObject { ["id"] = listing.id, ["picture"] = listing.picture });
		case "feedback":
			if (F ("feedback") == "")
				return Refuse ("INVALID_DATA", "The feedback is blank.");
			_feedback.Add ((me.id, F ("feedback"), listing?.id));
			return Reply ("SUCCESS", new JsonObject ());
		case "get_listings":
			double[] p = Services.Point (F ("lat") + "," + F ("lng"));
			JsonNode[] near = _listings.Where (l => Active (l) && Services.Distance (p[0], p[1], l.lat, l.lng) <= NearbyRadius).Select (ListingJson).ToArray ();
			return near.Length == 0 ? Refuse ("NO_RESULTS", "No spots near here.") : Reply ("SUCCESS", new JsonObject { ["listings"] = new JsonArray (near) });
		}
		if (listing == null || !Active (listing))
			return Refuse ("INVALID_DATA", "That spot is no longer listed.");
		switch (action) {
		case "claim":
			if (listing.owner == me.id)
				return Refuse ("NOT_ALLOWED", "You can't claim your own spot.");
			if (listing.buyer != 0)
				return Refuse ("NOT_ALLOWED", "That spot has already been claimed.");
			listing.buyer = me.id;
			listing.buyerCar = I ("car");
			return Reply ("SUCCESS", new JsonObject ());
		case "remove_listing":
		case "update_listing":
			if (listing.owner != me.id)
				return Refuse ("NOT_ALLOWED", "Only the driver who listed the spot can change it.");
			if (action == "remove_listing")
				listing.status = "Cancelled";
			else {
				listing.end = F ("end");
				listing.status = F ("status");
			}
			return Reply ("SUCCESS", new JsonObject ());
		case "complete_transaction":
			if (listing.buyer == 0 || (listing.owner != me.id && listing.buyer != me.id))
				return Refuse ("NOT_ALLOWED", "This exchange isn't yours to complete.");
			_users.First (u => u.id == (listing.owner == me.id ? listing.buyer : listing.owner)).karma += I ("karma");
			listing.status = "Traded";
			return Reply ("SUCCESS", new JsonObject ());
		}
		return Refuse ("INVALID_ACTION", "Unknown action.");
	}

	private static bool Active (Listing listing)
	{
		return listing.status == "Listed" || listing.status == "Returning";
	}

	private string Save (IFormCollection form, string address)
	{
		IFormFile file = form.Files["picture"];
		if (file == null)
			return "";
		var bytes = new MemoryStream ();
		file.CopyTo (bytes);
		_pictures.Add (bytes.ToArray ());
		return address + "/pictures/" + _pictures.Count;
	}

	private static JsonObject Reply (string response, JsonObject body)
	{
		body["response"] = response;
		return body;
	}

	private static JsonObject Refuse (string response, string error)
	{
		return Reply (response, new JsonObject { ["error"] = error });
	}

	private JsonObject UserJson (User user)
	{
		return new JsonObject { ["id"] = user.id, ["username"] = user.username, ["karma"] = user.karma };
	}

	private JsonNode CarJson (Car car)
	{
		return new JsonObject { ["id"] = car.id, ["make"] = car.make, ["model"] = car.model, ["plate"] = car.plate, ["description"] = car.description, ["picture"] = car.picture };
	}

	private JsonObject CarJson (int id)
	{
		Car car = _cars.FirstOrDefault (c => c.id == id);
		return car == null ? null : (JsonObject)CarJson (car);
	}

	/// <summary>An unclaimed listing's buyer id is JSON null.</summary>
	private JsonNode ListingJson (Listing l)
	{
		JsonObject buyer = new JsonObject { ["id"] = null };
		if (l.buyer != 0) {
			buyer = UserJson (_users.First (u => u.id == l.buyer));
			buyer["car"] = CarJson (l.buyerCar);
		}
		return new JsonObject {
			["id"] = l.id, ["user"] = UserJson (_users.First (u => u.id == l.owner)), ["car"] = CarJson (l.car), ["buyer"] = buyer,
			["type"] = l.type, ["status"] = l.status, ["start"] = l.start, ["end"] = l.end, ["details"] = l.details, ["picture"] = l.picture,
			["location"] = new JsonObject { ["lat"] = l.lat, ["lng"] = l.lng, ["street"] = l.street, ["city"] = l.city, ["state"] = l.state, ["zip"] = l.zip }
		};
	}
}
