/*
 * Fills an address form and a Location either from the device position or from the typed address,
 * using geocoding callbacks. SetToCurrentLoc reverse-geocodes the user's coordinates into the form
 * fields. SearchLoc forward-geocodes the form text and then hands the result to an optional
 * callback. Both paths write the shared coord and loc fields, and both clear them when the lookup
 * fails or returns no match.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CurrentLocationButton : MonoBehaviour {

	public UIInput street;
	public UIInput city;
	public UIInput state;
	public UIInput zip;
	public Coordinates coord;
	public bool actualLoc;
	public Location loc;

	private Action<Location> callback;

	public void OnClick () {
		SetToCurrentLoc();
	}

	public void SetToCurrentLoc () {
		actualLoc = true;
		// If no user location is available, coord becomes null and no lookup starts, so loc keeps
		// its previous value.
		coord = MapManager.GetUserLocation()?.coord;
		if (coord != null) {
			Geocode.GetGeocode (coord.lat + "," + coord.lng, CoordToLoc);
		}
	}

	public void SearchLoc (Action<Location> callback = null) {
		actualLoc = false;
		this.callback = callback;
		// The four fields are joined with spaces into a single query, and only the first match is
		// used.
		Geocode.GetGeocode(street.value + " " + city.value + " " + state.value + " " + zip.value, LocToCoord);
	}

	private void CoordToLoc (Geocode.Response response, List<MapLocation> loclist) {
		if (response == Geocode.Response.OK && loclist.Count > 0) {
			street.value = loclist[0].street;
			city.value = loclist[0].city;
			state.value = loclist[0].state.ToString ();
			zip.value = loclist[0].zip.ToString ();
			loc = new Location (coord, loclist[0].street, loclist[0].city, loclist[0].state, loclist[0].zip);
		} else {
			coord = null;
			loc = null;
		}
	}
	
	private void LocToCoord (Geocode.Response response, List<MapLocation> loclist) {
		if (response == Geocode.Response.OK && loclist.Count > 0) {
			coord = loclist[0].center;
			loc = new Location (coord, loclist[0].street, loclist[0].city, loclist[0].state, loclist[0].zip);
		} else {
			coord = null;
			loc = null;
		}
		if (callback != null) {
			callback.Invoke (loc);
		}
	}
}
