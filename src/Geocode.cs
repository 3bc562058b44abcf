/*
 * A scene singleton that sends text to the geocoding service at url and turns each result into a
 * MapLocation. GetGeocode picks a reverse query when the text looks like two comma-separated
 * numbers and an address query otherwise, then starts the request as a coroutine on the one live
 * instance. The coroutine always calls the callback exactly once. On a network error it passes
 * UNKNOWN_ERROR with an empty list; otherwise it passes the parsed status and one MapLocation per
 * result.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using SimpleJSON;

/// <summary>
/// Asks the geocoding web service: an address forward, "lat,lng" text in reverse.
/// </summary>
public class Geocode : MonoBehaviour
{
	/// <summary>
	/// The geocoder's status words.
	/// </summary>
	public enum Response
	{
		OK,
		ZERO_RESULTS,
		OVER_QUERY_LIMIT,
		REQUEST_DENIED,
		INVALID_REQUEST,
		UNKNOWN_ERROR
	}

#region Variables

	/// <summary>
	/// The geocoding web service's address.
	/// </summary>
	public string url;

	private static Geocode _instance;

#endregion

	private void Awake ()
	{
		// The first instance to wake becomes the shared one. Any later instance removes only this
		// component, not its GameObject.
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			DestroyImmediate (this);
		}
	}

	private void OnDestroy ()
	{
		// Only the registered instance clears the reference, so destroying a duplicate leaves the
		// live one in place.
		if (_instance == this)
		{
			_instance = null;
		}
	}

	public static void GetGeocode (string text, Action<Response, List<MapLocation>> callback)
	{
		// For example, " 40.7 , -74.0 " matches and becomes "?latlng=40.7,-74.0", while "12 Main
		// St" fails the pattern and is URL-escaped as an address.
		string query = Regex.IsMatch (text, @"^\s*-?[\d.]+\s*,\s*-?[\d.]+\s*$") ? "?latlng=" + text.Replace (" ", "") : "?address=" + WWW.EscapeURL (text);
		// Requires an awake instance; if none has registered, _instance is null and this line
		// throws.
		_instance.StartCoroutine (_instance._GetGeocode (query, callback));
	}

	private IEnumerator _GetGeocode (string query, Action<Response, List<MapLocation>> callback)
	{
		WWW www = new WWW (url + query);
		yield return www;
		List<MapLocation> locations = new List<MapLocation> ();
		if (www.error != null)
		{
			callback (Response.UNKNOWN_ERROR, locations);
			yield break;
		}
		JSONNode node = JSONNode.Parse (www.text);
		Response response;
		// A status word that is not a member name of Response falls back to UNKNOWN_ERROR, but any
		// results are still parsed.
		if (!Enum.TryParse (node["status"].Value, out response))
			response = Response.UNKNOWN_ERROR;
		foreach (JSONNode result in node["results"].Childs)
		{
			State state;
			// A state that does not parse is left at the enum's default value, and a postal code
			// that is missing or not numeric leaves zip at 0.
			Enum.TryParse (Component (result, "administrative_area_level_1", "short_name"), out state);
			int zip;
			int.TryParse (Component (result, "postal_code", "long_name"), out zip);
			locations.Add (new MapLocation {
				name = result["formatted_address"].Value,
				street = (Component (result, "street_number", "long_name") + " " + Component (result, "route", "long_name")).Trim (),
				city = Component (result, "locality", "long_name"),
				state = state,
				zip = zip,
				center = new Coordinates (result["geometry"]["location"]["lat"].AsFloat, result["geometry"]["location"]["lng"].AsFloat)
			});
		}
		callback (response, locations);
	}

	/// <summary>
	/// The named part of the result's address component of that type, or "".
	/// </summary>
	private static string Component (JSONNode result, string type, string part)
	{
		// Takes the first address component whose types list contains the requested type; later
		// matches are ignored.
		JSONNode component = result["address_components"].Childs.FirstOrDefault (c => c["types"].Childs.Any (t => t.Value == type));
		return component == null ? "" : component[part].Value;
	}
}
