using UnityEngine;

public class Location
{
	public Coordinates coordinates;
	/// <summary>
	/// The street line of the address.
	/// </summary>
	public string address;
	public string city;
	public State state;
	public int zip;

	public Location (Coordinates coord, string street, string city, State state, int zip)
	{
		coordinates = coord;
		address = street;
		this.city = city;
		this.state = state;
		this.zip = zip;
	}
}
