using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Cached by id, so each user is one object and listing.user == User.player compares them.
/// </summary>
public class User
{
#region Static

	private static Dictionary<int, User> _users = new Dictionary<int, User> ();

	public static User player { get; private set; }

#endregion

#region Variables

	public int id;
	public string username;
	public int karma;
	public UserLocation location;
	public Car activeCar;
	public List<Car> cars = new List<Car> ();

#endregion

	public static void SetPlayer (User user)
	{
		player = user;
	}

	public static void UnsetPlayer ()
	{
		player = null;
	}

	/// <summary>
	/// activeCar is the id of a car already loaded; 0 or an unknown id leaves the active car as it was.
	/// </summary>
	public static User Add (int id, string username, int karma, int activeCar, UserLocation location)
	{
		User user;
		if (!_users.TryGetValue (id, out user)) {
			user = new User { id = id };
			_users[id] = user;
		}
		user.username = username;
		user.karma = karma;
		if (location != null)
			user.location = location;
		if (Car.Get (activeCar) != null)
			user.SetActiveCar (Car.Get (activeCar));
		return user;
	}

	public static User Load (JSONNode node)
	{
		List<Car> cars = new List<Car> ();
		foreach (JSONNode carNode in node["cars"].Childs)
			cars.Add (Car.Load (carNode));
		User user = Add (node["id"].AsInt, node["username"].Value, node["karma"].AsInt, node["activeCar"].AsInt, null);
		foreach (Car car in cars)
			user.AddCar (car);
		return user;
	}

	public void AddCar (Car car)
	{
		if (!cars.Contains (car))
			cars.Add (car);
	}

	public void SetActiveCar (Car car)
	{
		AddCar (car);
		activeCar = car;
	}
}
