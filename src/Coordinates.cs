/*
 * A mutable latitude and longitude pair, whose ToString joins the two with a comma and no space.
 */
using UnityEngine;

public class Coordinates
{
	public float lat;
	public float lng;

	public Coordinates (float lat, float lng)
	{
		this.lat = lat;
		this.lng = lng;
	}

	public override string ToString ()
	{
		return lat + "," + lng;
	}
}
