using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using SimpleJSON;

/// <summary>
/// Cached by id, so each listing is one object; MapManager keys its markers by it.
/// </summary>
public class Listing
{
#region Static

	private static Dictionary<int, Listing> _listings = new Dictionary<int, Listing> ();

	/// <summary>
	/// The player's latest unclaimed listing, or null.
	/// </summary>
	public static Listing playerListed {
		get { return _listings.Values.LastOrDefault (l => l.user == User.player && l.buyer == null); }
	}

	/// <summary>
	/// The player's latest exchange: a listing the player claimed, or the player's own that was claimed.
	/// </summary>
	public static Listing playerClaimed {
		get { return _listings.Values.LastOrDefault (l => l.buyer != null && (l.buyer == User.player || l.user == User.player)); }
	}

#endregion

#region Variables

	public int id;
	public User user;
	public Car car;
	public User buyer;
	public Car buyerCar;
	public SpaceType type;
	public ListingStatus status;
	public DateTime start;
	public DateTime end;
	public Location location;
	public string details;
	public string pictureURL;
	public Texture2D picture;

	/// <summary>
	/// The spot as Online Maps takes it: (longitude, latitude).
	/// </summary>
	public Vector2 loc { get { return new Vector2 (location.coordinates.lng, location.coordinates.lat); } }

#endregion

	public static Listing Get (int id)
	{
		Listing listing;
		_listings.TryGetValue (id, out listing);
		return listing;
	}

	public static void Clear ()
	{
		_listings.Clear ();
	}

	/// <summary>
	/// The player's own unclaimed listing entering the cache sets the footer to listed.
	/// </summary>
	public static Listing Add (int id, User user, Car car, SpaceType type, ListingStatus status, DateTime start, DateTime end, Location location, string details, string pictureURL, Texture2D picture)
	{
		Listing listing = Get (id) ?? new Listing ();
		listing.id = id;
		listing.user = user;
		listing.car = car;
		listing.type = type;
		listing.status = status;
		listing.start = start;
		listing.end = end;
		listing.location = location;
		listing.details = details;
		listing.pictureURL = pictureURL;
		listing.picture = picture ?? listing.picture;
		_listings[id] = listing;
		if (user == User.player && listing.buyer == null)
			Footer.SetListed ();
		return listing;
	}

	/// <summary>
	/// Loads the buyer too when the node has one (its id is JSON null when unclaimed).
	/// </summary>
	public static Listing Load (JSONNode node)
	{
		int id = node["id"].AsInt;
		Listing listing = Get (id) ?? new Listing ();
		_listings[id] = listing;
		JSONNode buyer = node["buyer"];
		listing.buyer = buyer["id"].AsInt != 0 ? User.Load (buyer) : null;
		listing.buyerCar = listing.buyer != null ? Car.Load (buyer["car"]) : null;
		JSONNode loc = node["location"];
		Location location = new Location (new Coordinates (loc["lat"].AsFloat, loc["lng"].AsFloat), loc["street"].Value, loc["city"].Value, (State)Enum.Parse (typeof(State), loc["state"].Value), loc["zip"].AsInt);
		return Add (id, User.Load (node["user"]), Car.Load (node["car"]), (SpaceType)Enum.Parse (typeof(SpaceType), node["type"].Value), (ListingStatus)Enum.Parse (typeof(ListingStatus), node["status"].Value), DateTime.Parse (node["start"].Value), DateTime.Parse (node["end"].Value), location, node["details"].Value, node["picture"].Value, null);
	}

	public void SaveImage (Texture2D image)
	{
		picture = image;
	}
}
