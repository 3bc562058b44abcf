using UnityEngine;

public class UserLocation
{
	public Coordinates coord;
	/// <summary>
	/// Degrees from true north.
	/// </summary>
	public float heading;

	public UserLocation (float lat, float lng, float heading)
	{
		coord = new Coordinates (lat, lng);
		this.heading = heading;
	}
}
