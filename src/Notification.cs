/*
 * Turns an incoming command dictionary into a notification and queues it for display. Only the
 * LISTING_CLAIMED command produces one. Clicking that notification opens the exchange screen for
 * the claimed listing.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Notification
{
    public string title;
    public string message;
    public string button;

    public static void New(Dictionary<string, object> data)
    {
        Notification notification = null;

        // The cast needs a string stored under "command"; a missing key throws
        // KeyNotFoundException.
        switch ((string)data["command"])
        {
            case "LISTING_CLAIMED":
                notification = new ListingClaimedNotification(data);
                break;

            case "LISTING_EXPIRED":
                break;

            case "LISTING_BID":
                break;

            case "LISTING_SOLD":
                break;

            case "MESSAGE":
                break;
            case "FEEDBACK":
                break;
        }

        // Other commands leave notification null, so nothing is queued for them.
        if (notification != null)
            NotificationManager.queue.Enqueue(notification);
    }

    public virtual void Click()
    {

    }

    public class ListingClaimedNotification : Notification
    {
        public Listing listing;

        public ListingClaimedNotification(Dictionary<string, object> data)
        {
            // The listing arrives as a JSON string under "listing"; it is loaded before the title
            // reads the buyer's username from it.
            listing = Listing.Load(SimpleJSON.JSONNode.Parse((string)data["listing"]));

            title = "Your spot has been claimed by " + listing.buyer.username;
            message = "Please be sure to wait until the claimer arrives";
            button = "View";
        }

        public override void Click()
        {
            // The listing is handed to the exchange details before the menu switches to Exchange.
            ExchangeDetails.SetListing(listing);
            Menu.SetMenu(MenuEnum.Exchange, true);
        }
    }
}
