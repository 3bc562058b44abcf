/*
 * On click, clears the saved and active login, reopens the login panel with its tweens reversed,
 * and unsets the footer and the current player.
 */
using UnityEngine;

public class LogoutButton : MonoBehaviour {

	public UIPanel loginPanel;
	
	private void OnClick () {
		if (PlayerPrefs.HasKey ("username")) {
			PlayerPrefs.DeleteKey ("username");
			PlayerPrefs.DeleteKey ("password");
			PlayerPrefs.Save ();
		}
		Database.SetLogin (null, null);
		loginPanel.OpenImmediate ();
		foreach (UITweener tweener in loginPanel.GetComponents<UITweener>()) {
			tweener.PlayReverse ();
		}
		Footer.SetNone ();
		User.UnsetPlayer ();
	}
}
