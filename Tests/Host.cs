using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The app as a user meets it: one stand-in services instance for the run, the host's scene
/// built anew for each test, commands typed as in the README.
/// </summary>
public static class Host
{
	private static int _users;
	private static Microsoft.AspNetCore.Builder.WebApplication _services;

	static Host ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Path.GetTempPath (), "parking-tests-" + Guid.NewGuid () + ".json"));
		Engine.scenes.Add (Scene.Build);
	}

	/// <summary>A new back end, empty, then a fresh start.</summary>
	public static void Start (string gps = "37.7936 -122.3958")
	{
		_services?.StopAsync ().Wait ();
		_services = Services.Start ();
		Scene.url = Services.Address (_services);
		Fresh (gps);
		MapManager.zoom = 14;
	}

	/// <summary>A new start: no saved login, no player, GPS at the given place (or off).</summary>
	public static void Fresh (string gps = "37.7936 -122.3958")
	{
		foreach (string key in new[] { "username", "password" })
			PlayerPrefs.DeleteKey (key);
		PlayerPrefs.Save ();
		LoginButton.savePassword = false;
		User.UnsetPlayer ();
		Database.SetLogin (null, null);
		Program.Command ("gps " + (gps ?? "off"));
		Application.LoadLevel (0);
		Engine.Run (0.1f);
	}

	public static string Run (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Command (command);
			Engine.Run (0.05f);
		}
		return Program.Show ();
	}

	public static string Text (string path)
	{
		GameObject go = Program.Find (path);
		return go.GetComponent<UIInput> () != null ? go.GetComponent<UIInput> ().value : go.GetComponent<UILabel> ().text;
	}

	public static bool Active (string path)
	{
		return Program.Find (path).activeInHierarchy;
	}

	public static bool Enabled (string path)
	{
		return Program.Find (path).GetComponents<Behaviour> ().Where (b => b is UIButton || b is UIInput).All (b => b.enabled);
	}

	/// <summary>Registers a new account with its first car (photo taken) through the wizard; returns its username.</summary>
	public static string Register (string make = "Honda")
	{
		string name = "driver" + ++_users + Guid.NewGuid ().ToString ("N").Substring (0, 4);
		Run ("click UIRoot/Login/Register",
			"type UIRoot/Registration/General/FirstName Ann",
			"type UIRoot/Registration/General/LastName Lee",
			"type UIRoot/Registration/General/Username " + name,
			"type UIRoot/Registration/General/Email ann@example.com",
			"type UIRoot/Registration/General/Password secret",
			"type UIRoot/Registration/General/PasswordConfirm secret",
			"click UIRoot/Registration/Next/Button",
			"type UIRoot/Registration/Car/Make " + make,
			"type UIRoot/Registration/Car/Model Civic",
			"type UIRoot/Registration/Car/Plate 7ABC123",
			"type UIRoot/Registration/Car/Description Blue",
			"click UIRoot/Registration/Car/Camera",
			"click UIRoot/CameraPreview",
			"click UIRoot/Registration/Next2",
			"click UIRoot/Registration/Next2");
		return name;
	}

	/// <summary>Lists a spot with the List Spot form at a typed address.</summary>
	public static string ListSpot (string end = null, string street = "250 Mission St")
	{
		Run ("click UIRoot/Footer/ListSpot", "type UIRoot/ListSpotForm/Street " + street, "type UIRoot/ListSpotForm/City San Francisco", "type UIRoot/ListSpotForm/Details By the hydrant", "click UIRoot/ListSpotForm/Camera", "click UIRoot/CameraPreview");
		if (end != null)
			Run ("type UIRoot/ListSpotForm/End " + end);
		return Run ("click UIRoot/ListSpotForm/Post");
	}

	/// <summary>On a new back end a seller lists a spot, then a buyer registers and is logged in.</summary>
	public static string[] TwoDrivers (string end = null)
	{
		Start ();
		string seller = Register ();
		ListSpot (end);
		Fresh ();
		return new[] { seller, Register ("Ford") };
	}

	/// <summary>Another phone's request to the back end: "key=value" fields, space separated.</summary>
	public static string Post (string fields)
	{
		var form = new System.Net.Http.FormUrlEncodedContent (fields.Split (' ').Select (f => new System.Collections.Generic.KeyValuePair<string, string> (f.Split ('=')[0], f.Split ('=')[1])));
		return new System.Net.Http.HttpClient ().PostAsync (Scene.url + "/api", form).Result.Content.ReadAsStringAsync ().Result;
	}

	/// <summary>Logs in from a fresh start.</summary>
	public static string Login (string username, string password = "secret")
	{
		Fresh ();
		return Run ("type UIRoot/Login/Username " + username, "type UIRoot/Login/Password " + password, "click UIRoot/Login/Login");
	}
}
