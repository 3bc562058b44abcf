/*
 * A seller registers and lists a spot, and a third user registers and claims it through direct
 * posts. The seller's listing JSON is then read back from user_details, so the pushes carry the
 * server's own form of it. A LISTING_CLAIMED push must raise the notification, and View must open
 * the Exchange menu with the claimer.
 */
using System.Text.Json;
using SimpleJSON;
using Xunit;

public class NotificationTests
{
	[Fact]
	public void ASpotClaimedPushShowsTheNotificationAndViewOpensTheExchange ()
	{
		Host.Start ();
		string seller = Host.Register ();
		Host.ListSpot ();
		Host.Post ("action=register username=third password=pw first=T last=D email=t@x");
		Host.Post ("action=claim username=third password=pw listing=1");
		string listing = null;
		// The loop keeps the last child of listings, which is the seller's only listing here.
		foreach (JSONNode node in JSONNode.Parse (Host.Post ("action=user_details username=third password=pw user=" + seller))["listings"].Childs)
			listing = node.ToString ();

		Host.Run ("push " + JsonSerializer.Serialize (new { command = "LISTING_EXPIRED", listing }));
		// An expired-listing push for this listing raises no notification panel.
		Assert.False (Host.Active ("UIRoot/Notification"));
		Host.Run ("push " + JsonSerializer.Serialize (new { command = "LISTING_CLAIMED", listing }));
		Assert.Equal ("Your spot has been claimed by third", Host.Text ("UIRoot/Notification/Title"));
		Assert.Equal ("Please be sure to wait until the claimer arrives", Host.Text ("UIRoot/Notification/Message"));
		Assert.Equal ("View", Host.Text ("UIRoot/Notification/Button/Label"));

		// NotificationManager.Click hides the panel before running the notification's action, so
		// both the Exchange menu and the hidden panel are checked.
		Host.Run ("click UIRoot/Notification/Button");
		Assert.Equal (MenuEnum.Exchange, Menu.current);
		Assert.Equal ("third", Host.Text ("UIRoot/Menus/Exchange/Username"));
		Assert.True (Host.Active ("UIRoot/Footer/ExchangeDetails/Countdown"));
		Assert.False (Host.Active ("UIRoot/Notification"));
	}
}
