using UnityEngine;
using System.Collections;

/// <summary>
/// One map tile: Refresh fetches the static map picture for centerLocation and zoom into the
/// tile's texture.
/// </summary>
public class GoogleMap : MonoBehaviour
{
	/// <summary>
	/// The static map service's address.
	/// </summary>
	public string url;
	public GoogleMapType mapType = GoogleMapType.RoadMap;
	public int zoom;
	public Coordinates centerLocation;

	public void Refresh ()
	{
		StartCoroutine (_Refresh ());
	}

	private IEnumerator _Refresh ()
	{
		WWW www = new WWW (url + "?center=" + centerLocation.lat + "," + centerLocation.lng + "&zoom=" + zoom + "&size=" + MapManager.size + "x" + MapManager.size + "&maptype=" + mapType.ToString ().ToLower ());
		yield return www;
		if (www.error == null)
			GetComponent<Renderer> ().material.mainTexture = www.texture;
	}
}
