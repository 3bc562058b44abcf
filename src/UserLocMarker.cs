/*
 * Asks MapManager every frame to place the player's location marker.
 */
using UnityEngine;

public class UserLocMarker : Marker
{
	private void Update ()
	{
		MapManager.PlaceUserMarker (User.player);
	}
}
