/*
 * Posts a public listing at the player's current spot. The GPS coordinates are reverse-geocoded
 * into an address, and the resulting Location is sent with DatabaseController.AddListing. On
 * success, a local Listing is created from the returned id and marked on the map. The coordinate,
 * address and ed fields carry state across these asynchronous callbacks, so each step reads what
 * the previous one stored.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class ImParkedButton : MonoBehaviour
{
	public UIButton imParkedButton;
	public UILabel message;

	private DateTime ed;
	private Coordinates coord;
	private Location loc;

	public void OnClick()
	{
		SetEnabled(false);
		coord = MapManager.GetUserLocation()?.coord;
		ed = DateTime.Now;
		// ed is the current time plus twelve hours. PostCallback reuses this same value for the
		// local Listing, while the start time is read again as DateTime.Now.
		ed = ed.AddHours (12);

		if (coord != null)
			Geocode.GetGeocode (coord.lat + "," + coord.lng, CoordToLoc);
	}

	private void CoordToLoc(Geocode.Response response, List<MapLocation> loclist) 
    {
		if (response == Geocode.Response.OK && loclist.Count > 0) 
        {
			// Only the first geocode result is used to build the address.
			loc = new Location(coord, loclist[0].street, loclist[0].city, loclist[0].state, loclist[0].zip);
			LocCallback (loc);
		} else
		{
			// On a geocode failure or an empty result, both fields are cleared so that LocCallback
			// shows the position error and re-enables the button.
			coord = null;
			loc = null;
			LocCallback (loc);
		}
	}

	private void LocCallback (Location loc)
	{
		if (loc == null)
		{
			message.text = "There was an error finding your position.";
			SetEnabled ();
		}
		else 
        {
			DatabaseController.AddListing(PostCallback, SpaceType.Public, DateTime.Now, ed, loc, User.player.activeCar, null, null);
		}
	}

    private void PostCallback(DatabaseResponse response, JSONNode node)
    {
        switch(response)
        {
            case DatabaseResponse.SUCCESS:
                int id = node["id"].AsInt;
                Listing listing = Listing.Add(id, User.player, User.player.activeCar, SpaceType.Public, ListingStatus.Listed, DateTime.Now, ed, loc, null, null, null);
                MapManager.PlaceListingMarker(listing);
                foreach(var tween in gameObject.GetComponents<UIPlayTween>())
                    tween.Play(true);
                MapManager.EnableControls();
                break;
            default:
                if (node != null && node["error"] != null)
                    message.text = node["error"].Value;
                else
                    message.text = "An unknown error has occurred.  Please wait a while and try again.";
                break;
        }

        SetEnabled();
    }

	private void SetEnabled(bool enable = true) 
    {
		imParkedButton.enabled = enable;
	}
}
