/*
 * On click, disables map controls and calls SetToTime(30) on the end picker.
 */
using UnityEngine;

public class ListSpotButton : MonoBehaviour
{
	public SetTime end;

	private void OnClick() {
		MapManager.DisableControls ();
		end.SetToTime (30);
	}
}
