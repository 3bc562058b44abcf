using System;
using System.Net.Http;
using Xunit;

public class ListSpotTests
{
	private const string Form = "UIRoot/ListSpotForm/";

	[Fact]
	public void ListingASpotAtATypedAddressWithAPhoto ()
	{
		Host.Start ();
		string name = Host.Register ();
		// Opening the form turns map dragging off. Current Location fills the four address fields
		// from the GPS position, and End defaults to 30 minutes ahead.
		string screen = Host.Run ("click UIRoot/Footer/ListSpot", "click " + Form + "CurrentLocation");
		Assert.Contains ("drag off", screen);
		Assert.Equal (DateTime.Now.AddMinutes (30).ToString ("t"), Host.Text (Form + "End"));
		Assert.Equal ("100 Market St|San Francisco|CA|94105", string.Join ("|", Host.Text (Form + "Street"), Host.Text (Form + "City"), Host.Text (Form + "State"), Host.Text (Form + "Zip")));

		Host.Login (name);
		// The form is filled with the TZ environment variable set to a named zone, and
		// ClearCachedData makes TimeZoneInfo read it again. The finally block restores both even
		// if Run throws, so later tests use the machine's zone. The typed 23:59 must still read
		// 23:59 afterwards.
		Environment.SetEnvironmentVariable ("TZ", "America/New_York");
		TimeZoneInfo.ClearCachedData ();
		try {
			screen = Host.Run ("click UIRoot/Footer/ListSpot", "type " + Form + "End 23:59", "type " + Form + "Street 250 Mission St", "type " + Form + "Details By the hydrant", "click " + Form + "Camera", "click UIRoot/CameraPreview", "click " + Form + "Post");
		} finally {
			Environment.SetEnvironmentVariable ("TZ", null);
			TimeZoneInfo.ClearCachedData ();
		}
		Listing listing = Listing.playerListed;
		Assert.Equal ("23:59", listing.end.ToString ("HH:mm"));
		// The latitude comes from geocoding the typed street and is compared to four decimal
		// places.
		Assert.Equal (37.7915f, listing.location.coordinates.lat, 4);
		Assert.Equal ("By the hydrant", listing.details);
		// The uploaded photo must come back byte for byte from pictureURL.
		Assert.Equal (listing.picture.EncodeToPNG (), new HttpClient ().GetByteArrayAsync (listing.pictureURL).Result);
		Assert.Contains ("marker: Sell listing 1 at 37.7915,-122.3969", screen);
		Assert.True (Host.Active ("UIRoot/Footer/SpotListed"));
		Assert.Contains ("drag on", screen);
	}

	[Fact]
	public void ImParkedListsTheSpotAtTheDriversPositionForTwelveHours ()
	{
		Host.Start ();
		Host.Register ();
		string screen = Host.Run ("click UIRoot/Footer/ListSpot", "click " + Form + "ImParked");
		Listing listing = Listing.playerListed;
		Assert.Equal ("100 Market St", listing.location.address);
		Assert.InRange ((listing.end - DateTime.Now).TotalHours, 11.9, 12);
		Assert.Contains ("marker: Sell listing 1", screen);
	}

	[Fact]
	public void BadTimesAddressesAndPositionsAreReported ()
	{
		Host.Start ("40 -100");
		Host.Register ();
		Host.Run ("click UIRoot/Footer/ListSpot", "type " + Form + "End soon", "click " + Form + "Post");
		Assert.Equal ("Invalid time.  Please check it and try again.", Host.Text (Form + "Message"));
		Host.Run ("type " + Form + "End 23:59", "type " + Form + "Street 9 Nowhere Lane", "click " + Form + "Post");
		Assert.Equal ("Could not locate the address.", Host.Text (Form + "Message"));
		Assert.True (Host.Enabled (Form + "Post") && Host.Enabled (Form + "Street"));
		Host.Run ("click " + Form + "ImParked");
		Assert.Equal ("There was an error finding your position.", Host.Text (Form + "Message"));
		Assert.True (Host.Enabled (Form + "ImParked"));
		Assert.Null (Listing.playerListed);
	}
}
