/*
 * Checks the map through the host's screen text: which tile and marker lines appear for each
 * driver, and how search, zoom, drag and centring move the camera and MapManager.center. The last
 * test checks that login with the location service off only logs a warning. In that case the
 * centre object is kept and no user marker is drawn.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MapTests
{
	[Fact]
	public void TheMapCentresOnTheDriverAndMarksSpotsByWhoListedAndClaimedThem ()
	{
		// Per the asserts below, listing 1 is drivers[0]'s and the session that claims it belongs
		// to drivers[1].
		string[] drivers = Host.TwoDrivers ();
		string screen = Host.Run ();
		foreach (string tile in new[] { "Map Z13: 0,0", "Map Z14: 0,0", "Map Z15: 0,0", "marker: UserLoc", "marker: Spot listing 1" })
			Assert.Contains (tile, screen);
		// The current driver's own new listing 2 is marked Sell. The other driver's listing 1
		// starts as Spot and turns to Claim once claimed.
		Assert.Contains ("marker: Sell listing 2", Host.ListSpot (null, "500 Howard St"));
		Assert.Contains ("marker: Claim listing 1", Host.Run ("click UIRoot/MapMarkers/Spot/Marker", "click UIRoot/Menus/SpotDetails/Claim"));

		screen = Host.Login (drivers[0]);
		Assert.Contains ("marker: Spot listing 2", screen);
		// For the owner of listing 1, its marker is gone once claimed, and the claim shows instead
		// as the exchange with drivers[1].
		Assert.DoesNotContain ("listing 1", screen);
		Assert.Equal (1, ExchangeDetails.listing.id);
		Assert.Equal (drivers[1], Host.Text ("UIRoot/Menus/Exchange/Username"));
		Assert.True (Host.Active ("UIRoot/Footer/ExchangeDetails/Countdown"));
	}

	[Fact]
	public void SearchZoomDragAndCentreMoveTheMap ()
	{
		Host.Start ();
		Host.Register ();
		Host.Run ("type UIRoot/Menus/Map/Search 3000 24th St", "click UIRoot/Menus/Map/Go");
		// The search moves the centre to latitude 37.7526 to four places. An address that is not
		// found leaves it where it was.
		Assert.Equal (37.7526f, MapManager.center.lat, 4);
		Host.Run ("type UIRoot/Menus/Map/Search Nowhere Lane", "click UIRoot/Menus/Map/Go");
		Assert.Equal (37.7526f, MapManager.center.lat, 4);

		Coordinates driver = MapManager.GetUserLocation ().coord;
		float x = MapManager.CoordToWorldPos (driver).x;
		Host.Run ("click UIRoot/Menus/Map/ZoomIn");
		// Zooming in sets the camera to y -0.5 while the driver's world x stays put to three
		// places.
		Assert.Equal (-0.5f, Camera.main.transform.position.y);
		Assert.Equal (x, MapManager.CoordToWorldPos (driver).x, 3);
		Host.Run ("click UIRoot/Menus/Map/ZoomOut", "drag UIRoot/Menus/Map/Drag 568 0");
		// A 568-pixel drag moves the camera to x -0.25. With drag toggled off, the same drag
		// leaves it there.
		Assert.Equal (-0.25f, Camera.main.transform.position.x, 3);
		Host.Run ("click UIRoot/Menus/Map/ToggleDrag", "drag UIRoot/Menus/Map/Drag 568 0");
		Assert.Equal (-0.25f, Camera.main.transform.position.x, 3);
		Host.Run ("click UIRoot/Menus/Map/ToggleDrag", "click UIRoot/Menus/Map/CenterUser");
		Vector3 user = MapManager.CoordToWorldPos (MapManager.GetUserLocation ().coord);
		Assert.Equal (user.x, Camera.main.transform.position.x, 3);
		// Opening List Spot switches map dragging off.
		Assert.Contains ("drag off", Host.Run ("click UIRoot/Footer/ListSpot"));
	}

	[Fact]
	public void WithTheLocationServiceOffCentringOnlyWarns ()
	{
		Host.Start ();
		string name = Host.Register ();
		Coordinates center = MapManager.center;
		// The null argument is the difference from the other tests' Fresh(); the warning asserted
		// below shows the location service is then off.
		Host.Fresh (null);
		var log = new StringWriter ();
		// Console output is captured in log to catch the warning. It is then set back to an
		// auto-flushing standard-output writer so later output still appears.
		Console.SetOut (log);
		Host.Run ("type UIRoot/Login/Username " + name, "type UIRoot/Login/Password secret", "click UIRoot/Login/Login");
		Console.SetOut (new StreamWriter (Console.OpenStandardOutput ()) { AutoFlush = true });
		Assert.Contains ("Location services are not enabled", log.ToString ());
		// Same, not Equal: login without a location must not replace the centre object at all.
		Assert.Same (center, MapManager.center);
		string screen = Host.Run ("type UIRoot/Menus/Map/Search 3000 24th St", "click UIRoot/Menus/Map/Go");
		// The search still loads the zoom 15 tile, but no user marker is drawn.
		Assert.Contains ("Map Z15: 0,0", screen);
		Assert.DoesNotContain ("marker: UserLoc", screen);
	}
}
