/*
 * Sets the header title and chooses which navigation buttons show for a home page or a sub page.
 */
using UnityEngine;

public class Header : MonoBehaviour {
	
	public UIPanel panel;
	public UILabel label;
	public GameObject home;
	public GameObject messages;
	public GameObject menu;
	public GameObject back;
	public bool isTransition;
	public UITweener tweener;
	
	private HeaderType _type;
	
	public void Set (string header, HeaderType type) {
		// In transition mode, the old title and type are passed to PanelManager.Header before they
		// are overwritten, and the tween restarts.
		if (isTransition) {
			PanelManager.Header.Set (label.text, _type);
			tweener.ResetToBeginning ();
		}
		label.text = header;
		_type = type;
		// Any other type leaves the buttons as they were, and messages is never toggled here.
		switch (type) {
		case HeaderType.Home:
			home.SetActive(false);
			menu.SetActive(true);
			back.SetActive(false);
			break;
		case HeaderType.Sub:
			home.SetActive(true);
			menu.SetActive(false);
			back.SetActive(true);
			break;
		}
	}
	
	public void Close () {
		panel.Close ();
	}
}
