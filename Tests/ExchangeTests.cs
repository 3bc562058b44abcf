/*
 * Follows a claimed spot to its end. Claim leaves a seller with a listing and a logged-in buyer
 * who has claimed it. The tests cover finishing the exchange, the feedback and the rating and its
 * effect on the seller's karma; when the finish button appears; the rating's bounds; and the
 * general feedback form.
 */
using System;
using Xunit;

public class ExchangeTests
{
	private const string Exchange = "UIRoot/Menus/Exchange/";

	/// <summary>
	/// Returns the driver names from TwoDrivers, seller first.
	/// </summary>
	private static string[] Claim (string end = null)
	{
		string[] drivers = Host.TwoDrivers (end);
		Host.Run ("click UIRoot/MapMarkers/Spot/Marker", "click UIRoot/Menus/SpotDetails/Claim");
		return drivers;
	}

	[Fact]
	public void TheBuyerFinishesTheExchangeRatesTheSellerAndCompletesIt ()
	{
		// The end is five minutes ahead, written as HH:mm:ss, the form the End input is typed in.
		string seller = Claim (DateTime.Now.AddMinutes (5).ToString ("HH:mm:ss"))[0];
		Host.Run ("click UIRoot/Footer/ExchangeDetails");
		Assert.Equal ("Honda Civic (7ABC123)\nBlue", Host.Text (Exchange + "Vehicle"));
		Assert.Equal ("0", Host.Text (Exchange + "Karma"));
		// The countdown reads 0:04:ss or 0:05:ss, since some seconds pass between listing the spot
		// and this check.
		Assert.Matches (@"^0:0[45]:\d\d$", Host.Text ("UIRoot/Footer/ExchangeDetails/Countdown"));
		Assert.Contains ("Exchange/Picture: picture 64x48", Host.Run ());
		Assert.Equal ("Finish Exchange", Host.Text (Exchange + "FinishLabel"));

		// Submit is clicked twice with no text typed, which must produce the prompt below rather
		// than a submission.
		Host.Run ("click " + Exchange + "Finish", "click UIRoot/Menus/MarkTransaction/Submit", "click UIRoot/Menus/MarkTransaction/Submit");
		Assert.Equal ("Please leave your feedback.  You can also skip this if you prefer.", Host.Text ("UIRoot/Menus/MarkTransaction/Message"));
		Host.Run ("type UIRoot/Menus/MarkTransaction/Form/Text Friendly", "click UIRoot/Menus/MarkTransaction/Submit");
		Assert.Equal (MenuEnum.Karma, Menu.current);
		// The rating shows 3 once feedback is sent. One Down makes it 2, which is the seller's
		// karma checked after logging in as the seller.
		Assert.Equal ("3", Host.Text ("UIRoot/Menus/Karma/Value"));
		string screen = Host.Run ("click UIRoot/Menus/Karma/Down", "click UIRoot/Menus/Karma/Complete");
		Assert.Equal (MenuEnum.TransactionFinish, Menu.current);
		Assert.DoesNotContain ("marker: Claim", screen);
		Assert.True (Host.Active ("UIRoot/Footer/ListSpot"));

		// Reopening Karma and completing a second time is refused because the spot is no longer
		// listed, and the button is enabled again.
		Menu.SetMenu (MenuEnum.Karma, false);
		Host.Run ("click UIRoot/Menus/Karma/Complete");
		Assert.Equal ("That spot is no longer listed.", Host.Text ("UIRoot/Menus/Karma/Message"));
		Assert.True (Host.Enabled ("UIRoot/Menus/Karma/Complete"));
		Host.Login (seller);
		Assert.Equal ("2", Host.Text ("UIRoot/Menus/Profile/Karma"));
	}

	[Fact]
	public void TheFinishButtonWaitsForTheLastTenMinutesAndTheFooterForTheEnd ()
	{
		string seller = Claim ()[0];
		Assert.Equal ("Waiting for Exchange Time", Host.Text (Exchange + "FinishLabel"));
		Assert.False (Program.Find (Exchange + "Finish").activeSelf);
		Host.Login (seller);
		ExchangeDetails.listing.end = DateTime.Now.AddSeconds (602);
		ExchangeDetails.SetListing (ExchangeDetails.listing);
		Host.Run ("type UIRoot/Menus/Map/Search 100 Market St", "click UIRoot/Menus/Map/Go", "wait 1.2");
		Assert.Equal ("Waiting for Exchange Time", Host.Text (Exchange + "FinishLabel"));
		ExchangeDetails.listing.end = DateTime.Now.AddSeconds (1);
		ExchangeDetails.SetListing (ExchangeDetails.listing);
		Host.Run ();
		Assert.True (Program.Find (Exchange + "Finish").activeSelf);
		Host.Run ("wait 1.2");
		Assert.True (Host.Active ("UIRoot/Footer/ExchangeDetails/Label"));
		Assert.False (Host.Active ("UIRoot/Footer/ExchangeDetails/Countdown"));
	}

	[Fact]
	public void TheRatingMovesWithinThreeEitherSideWithoutCrossingZero ()
	{
		Host.Start ();
		Host.Register ();
		Menu.SetMenu (MenuEnum.Karma, false);
		string ratings = "";
		// Worked trace: Up gives 3, Down gives 2 then 1, a third Down stays at 1, and Up gives 2.
		// Negative jumps to -3, and Down stays at -3. Up gives -2 then -1, and a third Up stays at
		// -1. Positive jumps to 3. The value moves between 1 and 3, or between -3 and -1, and
		// never reaches 0.
		foreach (string button in "Up Down Down Down Up Negative Down Up Up Up Positive".Split (' ')) {
			Host.Run ("click UIRoot/Menus/Karma/" + button);
			ratings += Host.Text ("UIRoot/Menus/Karma/Value") + " ";
		}
		Assert.Equal ("3 2 1 1 2 -3 -3 -2 -1 -1 3 ", ratings);
	}

	[Fact]
	public void GeneralFeedbackIsSentAndReturnsToThePreviousMenu ()
	{
		Host.Start ();
		Host.Register ();
		Host.Run ("click UIRoot/Header/Menu", "click UIRoot/Menus/MainMenu/Feedback", "click UIRoot/Menus/Feedback/Submit", "click UIRoot/Menus/Feedback/Submit");
		Assert.Equal ("There isn't much point in submitting a blank feedback form.", Host.Text ("UIRoot/Menus/Feedback/Message"));
		Host.Run ("type UIRoot/Menus/Feedback/Form/Text Great app", "click UIRoot/Menus/Feedback/Submit");
		Assert.Equal (MenuEnum.MainMenu, Menu.current);
		Assert.Equal ("Give Feedback", Host.Text ("UIRoot/Menus/Feedback/Submit/Label"));
	}
}
