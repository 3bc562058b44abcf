/*
 * Opens the device camera on click, shows the returned picture on the texture, then closes the
 * camera.
 */
using UnityEngine;

public class CameraButton : MonoBehaviour
{
	public DeviceCamera cam;
	public UITexture texture;

	public Texture2D photo { get; private set; }

	private void OnClick ()
	{
		cam.Open (PicCallback);
	}

	private void PicCallback (Texture2D picture)
	{
		photo = picture;
		texture.mainTexture = photo;

		cam.Close ();
	}
}
