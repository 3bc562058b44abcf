/*
 * Disables map controls, then opens spot details for the player's listed spot, or otherwise
 * exchange details for their claimed spot.
 */
using UnityEngine;

public class SpotDetailsButton : MonoBehaviour {

	void OnClick () {
		MapManager.DisableControls ();
		if (Listing.playerListed != null) {
			SpotDetails.SetListing (Listing.playerListed);
			Menu.SetMenu (MenuEnum.SpotDetails, true);
		} else {
			ExchangeDetails.SetListing (Listing.playerClaimed);
			Menu.SetMenu (MenuEnum.Exchange, true);
		}
	}
}
