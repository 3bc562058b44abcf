// The host's part, which Unity plays on a phone: starts the stand-in web services, builds the
// scene's objects with their fields set as the inspector would, runs frames and turns the typed
// commands (see README) into the touches and device readings the app gets. No app logic here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Reads commands from standard input until it ends. Lines up to the first non-gps command only
	/// set the location, and the scene is loaded only at that command. After each command,
	/// including one that throws, the scene runs 0.1 s, and a thrown message is printed as "?
	/// message".
	/// </summary>
	public static void Main (string[] args)
	{
		// The services already at the address given, else a new, empty instance of our own.
		var services = args.Length > 0 ? null : Services.Start ();
		// With an address argument, services stays null, so the StopAsync at the end is skipped
		// and the outside instance is left running.
		Scene.url = args.Length > 0 ? args[0] : Services.Address (services);
		Console.WriteLine ("Services at " + Scene.url);
		// Scene 0 is the one that Engine.Load starts below.
		Engine.scenes.Add (Scene.Build);
		bool started = false;
		string line;
		while ((line = Console.ReadLine ()) != null) {
			// Blank and "#" lines run no frames.
			if (line.Trim () == "" || line.StartsWith ("#"))
				continue;
			// The gps lines before any other command are the phone's location as the app starts.
			if (!started && !line.StartsWith ("gps")) {
				started = true;
				Engine.Load (Engine.scenes[0]);
				// Lets the newly loaded scene run before the first command acts on it.
				Engine.Run (0.1f);
			}
			try {
				Console.WriteLine (Command (line));
			} catch (Exception e) {
				Console.WriteLine ("? " + e.Message);
			}
			Engine.Run (0.1f);
		}
		// Stops only an instance started here.
		services?.StopAsync ().Wait ();
	}

	/// <summary>Carries out one command line; returns what it prints.</summary>
	public static string Command (string line)
	{
		// rest is everything after the first word, inner spaces kept. For example, "type
		// UIRoot/Login/Username Ann Lee" gives the path as words[1] and the typed text "Ann Lee".
		string[] words = line.Trim ().Split (' ');
		string rest = words.Length > 1 ? line.Trim ().Substring (words[0].Length + 1) : "";
		switch (words[0]) {
		case "gps":
			// Any word but "off" turns location and compass on. "gps 37.79 -122.39" sets latitude
			// 37.79 and longitude -122.39. "gps off" leaves lastData as it was.
			Input.location.isEnabledByUser = words[1] != "off";
			Input.location.status = Input.location.isEnabledByUser ? LocationServiceStatus.Running : LocationServiceStatus.Stopped;
			Input.compass.enabled = Input.location.isEnabledByUser;
			if (Input.location.isEnabledByUser)
				Input.location.lastData = new LocationInfo { latitude = Number (words[1]), longitude = Number (words[2]) };
			return "> gps " + rest;
		case "type":
			string path = words[1];
			// "type Path" with nothing after the path clears the input.
			Find (path).GetComponent<UIInput> ().value = rest.Length > path.Length ? rest.Substring (path.Length + 1) : "";
			return "> " + line;
		case "click":
			UICamera.Notify (Find (rest), "OnClick");
			return "> " + line;
		case "press":
			// Sends only the press-down event.
			UICamera.Notify (Find (rest), "OnPress", true);
			return "> " + line;
		case "drag":
			// words[2] and words[3] are the drag's x and y.
			UICamera.Notify (Find (words[1]), "OnDrag", new Vector2 (Number (words[2]), Number (words[3])));
			return "> " + line;
		case "push":
			// The payload must be a JSON object whose values are all strings, or deserializing
			// throws.
			var payload = JsonSerializer.Deserialize<Dictionary<string, string>> (rest);
			Find ("NotificationManager").SendMessage ("OnPushNotification", payload);
			return "> push";
		case "wait":
			Engine.Run (Number (rest));
			return "> " + line;
		case "show":
			return Show ();
		}
		// An unknown command is reported, not thrown.
		return "? unknown command: " + words[0];
	}

	private static float Number (string text)
	{
		// The invariant culture makes "37.79" parse in any locale. Text that is not a number
		// throws, and Main prints it as "? ...".
		return float.Parse (text, CultureInfo.InvariantCulture);
	}

	/// <summary>An object by its path of names; Name[2] is the second child of that name.</summary>
	public static GameObject Find (string path)
	{
		// Each path part is matched among the children of the previous match, starting from the
		// scene roots.
		IEnumerable<Transform> level = Engine.Roots.Select (r => r.transform);
		GameObject found = null;
		foreach (string part in path.Split ('/')) {
			string name = part;
			int index = 1;
			int open = part.IndexOf ('[');
			if (open > 0) {
				name = part.Substring (0, open);
				// "Row[2]" gives name Row and index 2, so Skip(1) picks the second sibling named
				// Row. A part with no bracket takes the first match. A part that starts with '['
				// is matched whole as a name.
				index = int.Parse (part.Substring (open + 1).TrimEnd (']'));
			}
			found = level.Where (t => t.name == name).Skip (index - 1).FirstOrDefault ()?.gameObject;
			// The message names the whole path, not the part that failed.
			if (found == null)
				throw new ArgumentException ("no object " + path);
			level = Children (found.transform);
		}
		return found;
	}

	private static IEnumerable<Transform> Children (Transform t)
	{
		return Enumerable.Range (0, t.childCount).Select (t.GetChild);
	}

	/// <summary>The open menu, then each active label, input, button, animation and tween, and the map.</summary>
	public static string Show ()
	{
		var lines = new List<string> { "menu: " + (Menu.current == 0 ? "none" : Menu.current.ToString ()) };
		foreach (GameObject root in Engine.Roots)
			Describe (root.transform, root.name, lines);
		MapManager manager = UnityEngine.Object.FindObjectsOfType<MapManager> ().FirstOrDefault ();
		// Without a MapManager, no map, tile or marker lines are added.
		if (manager == null)
			return string.Join ("\n", lines);
		lines.Add ("map: zoom " + MapManager.zoom + ", camera " + Camera.main.transform.position + ", drag " + (manager.drag.enabled ? "on" : "off"));
		foreach (GoogleMap tile in manager.gameObject.GetComponentsInChildren<GoogleMap> ().OrderBy (g => g.zoom))
			lines.Add ("tile: " + tile.name + " at " + tile.centerLocation + (tile.GetComponent<Renderer> ().material.mainTexture != null ? ", picture loaded" : ""));
		foreach (var marker in MapManager.markers.Where (m => m.Value != null))
			lines.Add ("marker: " + marker.Value.transform.parent.name + (marker.Key is Listing l ? " listing " + l.id + " at " + l.location.coordinates : " user") + ", map position " + marker.Value.mapPos.position);
		return string.Join ("\n", lines);
	}

	private static void Describe (Transform t, string path, List<string> lines)
	{
		// Returning here also hides the object's whole subtree, even children that are active
		// themselves.
		if (!t.gameObject.activeSelf)
			return;
		GameObject go = t.gameObject;
		if (go.GetComponent<UILabel> () is UILabel label && !string.IsNullOrEmpty (label.text))
			lines.Add (path + ": " + label.text.Replace ("\n", " / "));
		if (go.GetComponent<UIInput> () is UIInput input)
			lines.Add (path + ": [" + input.value + "]" + (input.enabled ? "" : " (disabled)"));
		if (go.GetComponent<UIButton> () is UIButton button)
			lines.Add (path + ": button" + (button.enabled ? "" : " (disabled)"));
		if (go.GetComponent<UITexture> () is UITexture texture && texture.mainTexture != null)
			lines.Add (path + ": picture " + texture.mainTexture.width + "x" + texture.mainTexture.height);
		if (go.GetComponent<Animation> () is Animation animation && animation.playing != null)
			lines.Add (path + ": animation " + animation.playing);
		if (go.GetComponent<UITweener> () is UITweener tweener)
			lines.Add (path + ": tween " + tweener.tweenFactor.ToString ("0.0", CultureInfo.InvariantCulture));
		var names = new Dictionary<string, int> ();
		foreach (Transform child in Children (t)) {
			// The count includes inactive siblings, as Find's index does, so a printed path can be
			// given back to Find. For children A, B, A the paths are A[1], B and A[2]; a name used
			// only once gets no bracket.
			names[child.name] = names.TryGetValue (child.name, out int n) ? n + 1 : 1;
			bool twin = Children (t).Count (c => c.name == child.name) > 1;
			Describe (child, path + "/" + child.name + (twin ? "[" + names[child.name] + "]" : ""), lines);
		}
	}
}
