using UnityEngine;
using System;
using System.Collections;
using SimpleJSON;

/// <summary>
/// Runs the web-service requests. The credentials set with SetLogin go with every request.
/// </summary>
public class Database : MonoBehaviour
{
#region Variables

	/// <summary>
	/// The web service's address.
	/// </summary>
	public string url;

	private static Database _instance;

	private static string _username;
	private static string _password;

#endregion

	private void Awake ()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			DestroyImmediate (this);
		}
	}

	private void OnDestroy ()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	public static void SetLogin (string username, string password)
	{
		_username = username;
		_password = password;
	}

	public static void GetResource (Action<WWW> callback, string url)
	{
		_instance.StartCoroutine (_instance._GetResource (callback, url));
	}

	private IEnumerator _GetResource (Action<WWW> callback, string url)
	{
		WWW www = new WWW (url);
		yield return www;
		if (www.error == null)
			callback (www);
	}

	/// <summary>
	/// Posts the form with the action and the credentials. No connection gives INTERNET_UNAVAILABLE
	/// with a null node; a reply word that DatabaseResponse doesn't name gives SERVER_ERROR.
	/// </summary>
	public static void Request (Action<DatabaseResponse, JSONNode> callback, string action, WWWForm form)
	{
		form.AddField ("action", action);
		if (_username != null)
		{
			form.AddField ("username", _username);
			form.AddField ("password", _password);
		}
		_instance.StartCoroutine (_instance._Request (callback, form));
	}

	private IEnumerator _Request (Action<DatabaseResponse, JSONNode> callback, WWWForm form)
	{
		WWW www = new WWW (url, form);
		yield return www;
		if (www.error != null)
		{
			callback (DatabaseResponse.INTERNET_UNAVAILABLE, null);
			yield break;
		}
		JSONNode node = JSONNode.Parse (www.text);
		DatabaseResponse response;
		if (!Enum.TryParse (node["response"].Value, out response))
			response = DatabaseResponse.SERVER_ERROR;
		callback (response, node);
	}
}
