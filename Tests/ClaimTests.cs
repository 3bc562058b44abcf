/*
 * Exercises claiming from the user's side through Host commands: each test starts a new back end,
 * clicks paths in the scene Build creates, and checks labels, listing state and the screen text
 * that Host.Run returns. One test goes from the spot marker to Spot Details to a claim. One has
 * another account claim first through a direct back-end request. One makes the owner's Return to
 * Car fail and then succeed, before cancelling the listing.
 */
using System;
using Xunit;

public class ClaimTests
{
	/// <summary>
	/// Names appended to this prefix must match the child names Build gives under the SpotDetails
	/// panel.
	/// </summary>
	private const string Details = "UIRoot/Menus/SpotDetails/";

	[Fact]
	public void TappingAnotherDriversSpotShowsItAndClaimingItStartsTheExchange ()
	{
		string[] drivers = Host.TwoDrivers ();
		Host.Run ("click UIRoot/MapMarkers/Spot/Marker");
		Listing spot = SpotDetails.listing;
		// Six labels are joined with "|" in the order listed. Line breaks in a label become " / ",
		// so a two-line address reads as one field. The seller's karma is 0, and the time is the
		// listing's end in short time format.
		Assert.Equal (drivers[0] + "|0|Honda Civic (7ABC123)|250 Mission St / San Francisco, CA 94105|By the hydrant|" + spot.end.ToString ("t"),
			string.Join ("|", Array.ConvertAll (new[] { "Username", "Karma", "Vehicle", "Address", "Details", "Time" }, n => Host.Text (Details + n).Replace ("\n", " / "))));
		Assert.NotNull (spot.picture);
		// Run with no commands just returns the current screen text.
		Assert.Contains ("SpotDetails/Picture: picture 64x48", Host.Run ());

		string screen = Host.Run ("click " + Details + "Claim");
		Assert.Contains ("menu: Map", screen);
		Assert.Contains ("marker: Claim listing 1", screen);
		Assert.Contains ("drag on", screen);
		Assert.Same (spot, ExchangeDetails.listing);
		Assert.True (Host.Active ("UIRoot/Footer/ExchangeDetails/Countdown"));
	}

	[Fact]
	public void ASpotAnotherDriverClaimedFirstShowsTheBackEndsError ()
	{
		Host.TwoDrivers ();
		Host.Run ("click UIRoot/MapMarkers/Spot/Marker");
		// A third account registers and claims listing 1 straight through the back end, so the
		// buyer's own claim then fails.
		Host.Post ("action=register username=third password=pw first=T last=D email=t@x");
		Host.Post ("action=claim username=third password=pw listing=1");
		Host.Run ("click " + Details + "Claim");
		Assert.Equal ("That spot has already been claimed.", Host.Text (Details + "Message"));
		Assert.True (Host.Enabled (Details + "Claim"));
	}

	[Fact]
	public void TheOwnerReturnsToTheCarThenCancelsTheListing ()
	{
		Host.Start ();
		string name = Host.Register ();
		Host.ListSpot ();
		Database database = Program.Find ("Database").GetComponent<Database> ();
		string url = database.url;
		// Port 1 on the loopback address makes the Return to Car request fail. The real url is
		// restored right after, so the retry and all later calls reach the back end.
		database.url = "http://127.0.0.1:1/api";
		Host.Run ("click UIRoot/Footer/SpotListed", "click " + Details + "ReturnToCar");
		database.url = url;
		Assert.Equal ("An unknown error has occurred.  Please try again.", Host.Text (Details + "Message"));
		Assert.True (Host.Enabled (Details + "ReturnToCar"));
		Host.Run ("click " + Details + "ReturnToCar");
		Listing listing = Listing.playerListed;
		Assert.Equal (ListingStatus.Returning, listing.status);
		// Returning sets the end about three minutes ahead; the range allows for the time the test
		// takes to run.
		Assert.InRange ((listing.end - DateTime.Now).TotalMinutes, 2.9, 3);
		Assert.Contains ("Sell/Marker: " + listing.end.ToString ("t") + " Returning", Host.Run ());
		Assert.Equal (MenuEnum.Map, Menu.current);

		// After logging back in, the listing is still Returning. The owner's Claim click then
		// cancels it, which removes the sell marker and brings back List Spot.
		string screen = Host.Login (name);
		Assert.Equal (ListingStatus.Returning, Listing.playerListed.status);
		screen = Host.Run ("click UIRoot/Footer/SpotListed", "click " + Details + "Claim");
		Assert.DoesNotContain ("marker: Sell", screen);
		Assert.True (Host.Active ("UIRoot/Footer/ListSpot"));
		Assert.False (Host.Active ("UIRoot/Footer/SpotListed"));
	}
}
