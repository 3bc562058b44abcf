using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Cached by id, so each car is one object.
/// </summary>
public class Car
{
#region Static

	private static Dictionary<int, Car> _cars = new Dictionary<int, Car> ();

#endregion

#region Variables

	public int id;
	public string make;
	public string model;
	public string plate;
	public string description;
	public string pictureURL;
	public Texture2D picture;

#endregion

	public static Car Get (int id)
	{
		Car car;
		_cars.TryGetValue (id, out car);
		return car;
	}

	public static Car Add (int id, string make, string model, string plate, string description, string pictureURL, Texture2D picture)
	{
		Car car = Get (id) ?? new Car ();
		car.id = id;
		car.make = make;
		car.model = model;
		car.plate = plate;
		car.description = description;
		car.pictureURL = pictureURL;
		// A picture already downloaded is kept when the server data is loaded again.
		car.picture = picture ?? car.picture;
		_cars[id] = car;
		return car;
	}

	/// <summary>
	/// Null when the node holds no car.
	/// </summary>
	public static Car Load (JSONNode node)
	{
		if (node["id"].AsInt == 0)
			return null;
		return Add (node["id"].AsInt, node["make"].Value, node["model"].Value, node["plate"].Value, node["description"].Value, node["picture"].Value, null);
	}

	public void SaveImage (Texture2D image)
	{
		picture = image;
	}

	public override string ToString ()
	{
		return make + " " + model + " (" + plate + ")";
	}
}
