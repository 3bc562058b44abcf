/*
 * Handles the spot-details action button. A claimed spot leads to the transaction screen, the
 * player's own listing gets removed, and any other listing gets claimed with the player's active
 * car. The button is disabled while a DatabaseController request runs, and both callbacks
 * re-enable it whatever the result. On success, the claim path records the player as buyer on the
 * shared SpotDetails.listing, places its marker and hands it to ExchangeDetails. The removal path
 * drops the marker and clears the footer. Failures show the server's error text or a generic
 * message.
 */
using UnityEngine;
using SimpleJSON;

public class ClaimSpotButton : MonoBehaviour
{
	public UIButton claimSpotButton;
    public bool claimed;

    public void Submit() 
    {
        // The public claimed flag is only read here. When it is set, no request is made and the
        // button stays enabled.
        if (claimed)
        {
            Menu.SetMenu(MenuEnum.MarkTransaction, true);
        }
        else 
        {
            SetEnabled(false);
            if(SpotDetails.listing.user == User.player) 
            {
                DatabaseController.RemoveListing(CancelListingCallback, SpotDetails.listing);
            }
            else
            {
                DatabaseController.Claim(ClaimCallback, SpotDetails.listing, User.player.activeCar);
            }
        }
    }

    private void ClaimCallback(DatabaseResponse response, JSONNode node)
    {
        switch(response)
        {
            case DatabaseResponse.SUCCESS:
                Menu.SetMenu(MenuEnum.Map, true);
                SpotDetails.listing.buyer = User.player;
                SpotDetails.listing.buyerCar = User.player.activeCar;
                MapManager.PlaceListingMarker(SpotDetails.listing);
                ExchangeDetails.SetListing(SpotDetails.listing);
                foreach (var placeTween in gameObject.GetComponents<UIPlayTween>())
                    placeTween.Play(true);
                break;
            default:
                if(node != null && node["error"] != null)
                    SpotDetails.SetMessage(node["error"].Value);
                else
                    SpotDetails.SetMessage("An unknown error has occurred.  Please try again.");
                break;
        }
        
        SetEnabled();
    }

    private void CancelListingCallback(DatabaseResponse response, JSONNode node)
    {
        switch (response)
        {
            case DatabaseResponse.SUCCESS:
                Menu.SetMenu(MenuEnum.Map, true);
                MapManager.RemoveListingMarker(SpotDetails.listing);
                Footer.SetNone();
                foreach (var placeTween in gameObject.GetComponents<UIPlayTween>())
                    placeTween.Play(true);
                break;
            default:
                if (node != null && node["error"] != null)
                    SpotDetails.SetMessage(node["error"].Value);
                else
                    SpotDetails.SetMessage("An unknown error has occurred.  Please try again.");
                break;
        }

        SetEnabled();
    }

	private void SetEnabled(bool enable = true) 
    {
		claimSpotButton.enabled = enable;
	}
}
