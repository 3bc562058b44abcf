/*
 * Tests code with no UI: the Mercator corner maths, and Listing and User loading from JSON into
 * their id-keyed caches.
 */
using SimpleJSON;
using Xunit;

public class RulesTests
{
	[Fact]
	public void MercatorCornersSpanTheMapsPixelsAtItsZoom ()
	{
		// Zoom 14 gives scale 16384, and half of 640 px is 320/16384 = 0.01953 world px. Times
		// 360/256, that is 0.0274658°, east for corners[0] and west for corners[1].
		var corners = MercatorProjection.GetCorners (new Coordinates (0, 0), 14, 640, 640);
		Assert.Equal (0.0274658f, corners[0].lng, 6);
		Assert.Equal (-0.0274658f, corners[1].lng, 6);
		Assert.Equal (0.0274658f, corners[0].lat, 5);
		corners = MercatorProjection.GetCorners (new Coordinates (60, 10), 13, 640, 320);
		// At zoom 13, 640 px span 640/8192 × 360/256 = 0.10986° of longitude at any latitude. The
		// 320 px height gives about ±0.0137° around 60.
		Assert.Equal (0.109863f, corners[0].lng - corners[1].lng, 5);
		Assert.Equal (60.01373f, corners[0].lat, 4);
		Assert.Equal (59.98626f, corners[1].lat, 4);
	}

	[Fact]
	public void AListingLoadsItsBuyerOnlyWhenTheJsonHasOneAndUsersAreOnePerId ()
	{
		// BUYER is replaced first with null and then with an id, username and car. The second load
		// must return the same id-900 object with the buyer filled in.
		string json = "{\"id\":900,\"user\":{\"id\":901,\"username\":\"sam\",\"karma\":4},\"car\":null,\"buyer\":{\"id\":BUYER},\"type\":\"Public\",\"status\":\"Listed\",\"start\":\"2026-01-01T10:00:00\",\"end\":\"2026-01-01T11:00:00\",\"details\":\"\",\"picture\":\"\",\"location\":{\"lat\":1.5,\"lng\":2.5,\"street\":\"1 Main St\",\"city\":\"X\",\"state\":\"OK\",\"zip\":\"12345\"}}";
		Listing listing = Listing.Load (JSONNode.Parse (json.Replace ("BUYER", "null")));
		Assert.Null (listing.buyer);
		Assert.Null (listing.car);
		Assert.Equal (State.OK, listing.location.state);
		// loc is (lng, lat), so x is the longitude 2.5.
		Assert.Equal (2.5f, listing.loc.x);
		Assert.Same (listing, Listing.Load (JSONNode.Parse (json.Replace ("BUYER", "902,\"username\":\"kim\",\"car\":{\"id\":903,\"make\":\"Kia\"}"))));
		Assert.Equal ("kim", listing.buyer.username);
		Assert.Equal ("Kia", listing.buyerCar.make);
		// User.Add with the cached id 901 returns the listing's own user and updates its karma
		// from 4 to 5 in place. The activeCar of 0 leaves the active car unchanged.
		Assert.Same (listing.user, User.Add (901, "sam", 5, 0, null));
		Assert.Equal (5, listing.user.karma);
	}
}
