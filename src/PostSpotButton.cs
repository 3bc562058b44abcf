/*
 * Posts a public parking listing from a form. It validates the end time and resolves the address
 * through CurrentLocationButton if needed. It then sends the listing, and on success adds it
 * locally and places a map marker. Form inputs stay disabled while requests run and are re-enabled
 * on every outcome except a pending lookup.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class PostSpotButton : MonoBehaviour {

	public UIButton postSpotButton;
	public UILabel message;
	public UIInput end;
	public CurrentLocationButton location;
	public UIInput details;
	public CameraButton picture;
	
	private DateTime ed;

	public void Submit () {
		SetEnabled(false);
		// ed keeps the parsed end time for both the request and the local Listing built later. A
		// bad value stops here, with the inputs re-enabled.
		if (!DateTime.TryParse (end.value, out ed)) {
			message.text = "Invalid time.  Please check it and try again.";
			SetEnabled(true);
			return;
		}
		// A location already resolved by the current-location button is reused; otherwise the
		// typed address is geocoded first.
		if (location.loc == null) {
			location.SearchLoc(LocCallback);
		} else {
			LocCallback(location.loc);
		}
	}

	private void LocCallback (Location loc) {
		// This reads location.loc rather than the argument. When SearchLoc calls back, both hold
		// the same object.
		if (location.loc == null) {
			message.text = "Could not locate the address.";
			SetEnabled(true);
		} else {
			DatabaseController.AddListing (PostCallback, SpaceType.Public, DateTime.Now, ed, loc, User.player.activeCar, details.value, picture.photo);
		}
	}
	
	private void PostCallback(DatabaseResponse response, JSONNode node) {
		switch (response) {
		// SUCCESS is the success response; anything else is shown as an error.
		case DatabaseResponse.SUCCESS:
			// The new id and the stored picture value come from the server reply and are used to
			// build the local Listing.
			int id = node["id"].AsInt;
			Listing listing = Listing.Add (id, User.player, User.player.activeCar, SpaceType.Public, ListingStatus.Listed, DateTime.Now, ed, location.loc, details.value, node["picture"].Value, picture.photo);
			MapManager.PlaceListingMarker (listing);
			foreach (UIPlayTween tween in gameObject.GetComponents<UIPlayTween>()) {
				tween.Play (true);
			}
			MapManager.EnableControls();
			break;
		default:
			if (node != null && node["error"] != null) {
				message.text = node["error"].Value;
			} else {
				message.text = "An unknown error has occurred.  Please wait a while and try again.";
			}
			break;
		}
		SetEnabled();
	}
	
	private void SetEnabled (bool enable = true) {
		location.street.enabled = enable;
		location.city.enabled = enable;
		location.state.enabled = enable;
		location.zip.enabled = enable;
		details.enabled = enable;
		end.enabled = enable;
		picture.enabled = enable;
		postSpotButton.enabled = enable;
	}
}
