// Stand-in for the Online Maps kit (not its code): the walking-directions query that
// ReturnToCarButton makes, sent to the directions service at OnlineMapsGoogleAPIQuery.url (a
// setting the host's scene sets). The kit's enums stay in the project's MapScripts.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;
using UnityEngine;

public class OnlineMapsGoogleAPIQuery
{
	/// <summary>The directions service's address.</summary>
	public static string url;

	public event Action<string> OnComplete;

	internal IEnumerator Send (string query)
	{
		var www = new WWW (url + query);
		yield return www;
		if (OnComplete != null)
			OnComplete (www.error == null ? www.text : "");
	}
}

public static class OnlineMapsFindDirectionAdvanced
{
	/// <summary>Origin and destination are (longitude, latitude).</summary>
	public static OnlineMapsGoogleAPIQuery Find (Vector2 origin, Vector2 destination, OnlineMapsFindDirectionMode mode, string[] waypoints, bool alternatives, OnlineMapsFindDirectionAvoid avoid, OnlineMapsFindDirectionUnits units, string language, long arrival_time, long departure_time, string key)
	{
		var query = new OnlineMapsGoogleAPIQuery ();
		Engine.StartCoroutine (null, query.Send (string.Format (CultureInfo.InvariantCulture, "?origin={0},{1}&destination={2},{3}&mode={4}", origin.y, origin.x, destination.y, destination.x, mode)));
		return query;
	}
}

public class OnlineMapsDirectionStep
{
	/// <summary>Seconds.</summary>
	public int duration;

	/// <summary>The steps of the first route of a {"routes":[{"steps":[{"duration":N}]}]} answer; none when it doesn't parse.</summary>
	public static List<OnlineMapsDirectionStep> TryParse (string response)
	{
		var steps = new List<OnlineMapsDirectionStep> ();
		try {
			foreach (JsonElement step in JsonDocument.Parse (response).RootElement.GetProperty ("routes")[0].GetProperty ("steps").EnumerateArray ())
				steps.Add (new OnlineMapsDirectionStep { duration = step.GetProperty ("duration").GetInt32 () });
		} catch (Exception) {
			steps.Clear ();
		}
		return steps;
	}
}
