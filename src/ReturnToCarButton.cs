/*
 * Requests walking directions from the user's position to the displayed listing and sums the step
 * durations into an estimated return time. It then marks the listing as returning, with that time
 * as its end. For the player's own listing, it also refreshes the matching map marker and saves
 * the change. The button is disabled on submit and re-enabled when the database update returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class ReturnToCarButton : MonoBehaviour {

	public UIButton returnToCarButton;

	OnlineMapsGoogleAPIQuery directions;

	public void Submit () {
		SetEnabled (false);
		UserLocation currentLocation = MapManager.GetUserLocation ();
		// The origin Vector2 is built as (longitude, latitude).
		directions = OnlineMapsFindDirectionAdvanced.Find (new Vector2 (currentLocation.coord.lng, currentLocation.coord.lat), SpotDetails.listing.loc, OnlineMapsFindDirectionMode.walking, null, false, OnlineMapsFindDirectionAvoid.none, OnlineMapsFindDirectionUnits.metric, null, -1L, -1L, null);
		// The handler is attached after Find returns, and it receives the raw response text.
		directions.OnComplete += DirectionsCallback;
	}

	private void DirectionsCallback (string response) {
		List<OnlineMapsDirectionStep> steps = OnlineMapsDirectionStep.TryParse (response);
		int time = 0;
		for (int i = 0; i < steps.Count; i++) {
			// Durations are summed and divided by 60 below. For example, steps of 400 and 250 give
			// 650, and integer division turns that into 10 minutes.
			time += steps[i].duration;
		}
		// An empty route or a zero total falls back to 300, which becomes 5 minutes below.
		if (steps.Count == 0 || time == 0) {
			time = 300;
		}
		DateTime latestEndTime = DateTime.Now;
		latestEndTime = latestEndTime.AddMinutes (time / 60);
		SpotDetails.listing.end = latestEndTime;
		SpotDetails.listing.status = ListingStatus.Returning;
		// Only the owner's listing has its marker refreshed and the update sent. The loop stops at
		// the first matching marker.
		if (SpotDetails.listing.user == User.player) {
			ListingMarker[] markers = FindObjectsOfType<ListingMarker>();
			foreach (ListingMarker marker in markers) {
				if (marker.listing == SpotDetails.listing) {
					marker.Refresh ();
					break;
				}
			}
			DatabaseController.UpdateListing (UpdateListingCallback, SpotDetails.listing, latestEndTime, "Returning");
		}
	}
	
	private void UpdateListingCallback (DatabaseResponse response, JSONNode node) {
		switch (response) {
		case DatabaseResponse.SUCCESS:
			// On success, the map menu opens and this object's play tweens run.
			Menu.SetMenu (MenuEnum.Map, true);
			foreach (UIPlayTween tween in GetComponents<UIPlayTween> ()) {
				tween.Play (true);
			}
			break;
		default:
			if (node != null && node["error"] != null) {
				SpotDetails.SetMessage (node["error"].Value);
			} else {
				SpotDetails.SetMessage ("An unknown error has occurred.  Please try again.");
			}
			break;
		}
		SetEnabled (true);
	}

	private void SetEnabled (bool enable = true) {
		returnToCarButton.enabled = enable;
	}
}
