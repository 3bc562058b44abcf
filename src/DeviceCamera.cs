using UnityEngine;
using System;

/// <summary>
/// Shows the device camera; a tap on the preview captures the frame and hands it on.
/// </summary>
public class DeviceCamera : MonoBehaviour
{
	public UITexture preview;

	private WebCamTexture _camera;
	private Action<Texture2D> _callback;

	public void Open (Action<Texture2D> callback)
	{
		_callback = callback;
		_camera = new WebCamTexture ();
		_camera.Play ();
		preview.mainTexture = _camera;
		gameObject.SetActive (true);
	}

	private void OnClick ()
	{
		Texture2D picture = new Texture2D (_camera.width, _camera.height);
		picture.SetPixels32 (_camera.GetPixels32 ());
		picture.Apply ();
		_callback (picture);
	}

	public void Close ()
	{
		_camera.Stop ();
		gameObject.SetActive (false);
	}
}
