/*
 * Sends the current exchange's listing id with the chosen Karma.value to complete the transaction,
 * and disables every listed button until the callback runs. On success it opens the finish menu,
 * removes the listing's map marker and clears the footer. On failure it writes the server error,
 * or a generic message, into the label.
 */
using UnityEngine;
using SimpleJSON;

public class CompleteTransactionButton : MonoBehaviour
{
	public UIButton[] buttons;
	public UILabel message;

    public void Submit() 
    {
		SetEnabled(false);
        DatabaseController.CompleteTransaction(CompleteTransactionCallback, ExchangeDetails.listing.id, Karma.value);
    }

    private void CompleteTransactionCallback(DatabaseResponse response, JSONNode node)
    {
        switch(response)
        {
            case DatabaseResponse.SUCCESS:
                Menu.SetMenu(MenuEnum.TransactionFinish, true);
                MapManager.RemoveListingMarker(ExchangeDetails.listing);
                Footer.SetNone();
                break;
            default:
                if(node != null && node["error"] != null)
                    message.text = node["error"].Value;
                else
                    message.text = "An unknown error has occurred.  Please try again.";
                break;
        }

        SetEnabled();
    }

	private void SetEnabled(bool enable = true) 
    {
		foreach(var button in buttons) 
        {
			button.enabled = enable;
		}
	}
}
