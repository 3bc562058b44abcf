using UnityEngine;

/// <summary>
/// One geocoder result.
/// </summary>
public class MapLocation
{
	public string name;
	public string street;
	public string city;
	public State state;
	public int zip;
	public Coordinates center;
}
