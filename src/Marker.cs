/*
 * Abstract base that moves a marker's parent over a map transform, projecting through Camera.main
 * into the second camera.
 */
using UnityEngine;

public abstract class Marker : MonoBehaviour
{
	public Transform mapPos;

	private static Camera _cam;

	private void Awake ()
	{
		if (_cam != null)
			return;

		_cam = Camera.allCameras [1];
	}

	public void Reposition ()
	{
		Vector3 guipos = Camera.main.WorldToScreenPoint (mapPos.position);
		transform.parent.position = _cam.ScreenToWorldPoint (guipos);
	}
}
