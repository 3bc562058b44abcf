/*
 * Each public method builds a WWWForm for one back-end action. It passes the form, the action's
 * name and the caller's callback to Database.Request, which does the sending, so none of these
 * methods waits for a reply or returns one. Coordinates go as invariant-culture text, dates as
 * round-trip strings, and flags and absent cars as integers. Pictures go as an optional
 * attachment, and the listing id in feedback is also optional. Register is the only method that
 * also stores a login through Database.SetLogin before it sends.
 */
using UnityEngine;
using System;
using SimpleJSON;

/// <summary>
/// The app's back-end actions. Each posts its fields through Database and hands the reply to cb.
/// </summary>
public static class DatabaseController
{
	public static void UserDetails (Action<DatabaseResponse, JSONNode> cb, string username)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("user", username);
		Database.Request (cb, "user_details", form);
	}

	/// <summary>
	/// The new account's credentials are the ones the request goes with.
	/// </summary>
	public static void Register (Action<DatabaseResponse, JSONNode> cb, string first, string last, string username, string email, string password)
	{
		// The username and password are not added as form fields. They are stored first, so the
		// login in place when Request runs is the new account's and not an earlier one.
		Database.SetLogin (username, password);
		WWWForm form = new WWWForm ();
		form.AddField ("first", first);
		form.AddField ("last", last);
		form.AddField ("email", email);
		Database.Request (cb, "register", form);
	}

	public static void AddCar (Action<DatabaseResponse, JSONNode> cb, string make, string model, string plate, string description, Texture2D picture, bool active)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("make", make);
		form.AddField ("model", model);
		form.AddField ("plate", plate);
		form.AddField ("description", description);
		// The bool goes through the integer overload of AddField, so the server sees 1 for active
		// and 0 for inactive.
		form.AddField ("active", active ? 1 : 0);
		// A null picture adds no field at all, so the car is sent without an image rather than
		// with an empty one.
		AddPicture (form, picture);
		Database.Request (cb, "add_car", form);
	}

	public static void AddListing (Action<DatabaseResponse, JSONNode> cb, SpaceType type, DateTime start, DateTime end, Location location, Car car, string details, Texture2D picture)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("type", type.ToString ());
		// The "o" format keeps the full date, the time to fractions of a second and the time-zone
		// kind, so start and end reach the server without any loss.
		form.AddField ("start", start.ToString ("o"));
		form.AddField ("end", end.ToString ("o"));
		AddCoordinates (form, location.coordinates);
		form.AddField ("street", location.address);
		form.AddField ("city", location.city);
		// The state enum is sent by its member name, not by its number.
		form.AddField ("state", location.state.ToString ());
		form.AddField ("zip", location.zip);
		// A missing car is sent as id 0, so the form always carries a car field.
		form.AddField ("car", car != null ? car.id : 0);
		form.AddField ("details", details);
		AddPicture (form, picture);
		Database.Request (cb, "add_listing", form);
	}

	public static void GetListings (Action<DatabaseResponse, JSONNode> cb, Coordinates center)
	{
		WWWForm form = new WWWForm ();
		AddCoordinates (form, center);
		Database.Request (cb, "get_listings", form);
	}

	public static void Claim (Action<DatabaseResponse, JSONNode> cb, Listing listing, Car car)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("listing", listing.id);
		// As in AddListing, a null car is sent as id 0.
		form.AddField ("car", car != null ? car.id : 0);
		Database.Request (cb, "claim", form);
	}

	public static void RemoveListing (Action<DatabaseResponse, JSONNode> cb, Listing listing)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("listing", listing.id);
		Database.Request (cb, "remove_listing", form);
	}

	public static void UpdateListing (Action<DatabaseResponse, JSONNode> cb, Listing listing, DateTime end, string status)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("listing", listing.id);
		form.AddField ("end", end.ToString ("o"));
		form.AddField ("status", status);
		Database.Request (cb, "update_listing", form);
	}

	/// <summary>
	/// karma is the rating given to the other driver.
	/// </summary>
	public static void CompleteTransaction (Action<DatabaseResponse, JSONNode> cb, int listingId, int karma)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("listing", listingId);
		form.AddField ("karma", karma);
		Database.Request (cb, "complete_transaction", form);
	}

	public static void LeaveFeedback (Action<DatabaseResponse, JSONNode> cb, string feedback, int? listingId)
	{
		WWWForm form = new WWWForm ();
		form.AddField ("feedback", feedback);
		// Without a listing the field is left out entirely, so general feedback and feedback about
		// one listing differ only in whether this field is present.
		if (listingId.HasValue)
			form.AddField ("listing", listingId.Value);
		Database.Request (cb, "feedback", form);
	}

	private static void AddCoordinates (WWWForm form, Coordinates coord)
	{
		// InvariantCulture always uses a period as the decimal mark, so on a device whose locale
		// uses a comma a latitude of 40.5 is still sent as "40.5" and not "40,5".
		form.AddField ("lat", coord.lat.ToString (System.Globalization.CultureInfo.InvariantCulture));
		form.AddField ("lng", coord.lng.ToString (System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Pictures go up as PNG bytes.
	/// </summary>
	private static void AddPicture (WWWForm form, Texture2D picture)
	{
		if (picture != null)
			form.AddBinaryData ("picture", picture.EncodeToPNG (), "picture.png", "image/png");
	}
}
