/*
 * A singleton holding the scene's header references and menu panels, which the static accessors
 * read through the one live instance, so they throw if none is awake. The menus array must be
 * ordered so that each MenuEnum value cast to int indexes its own panel. KarmaPanel is the same
 * lookup as Panel(MenuEnum.Karma).
 */
using UnityEngine;

/// <summary>
/// The scene's panels: one per menu, indexed by MenuEnum's number, and the headers.
/// </summary>
public class PanelManager : MonoBehaviour
{
#region Static

	public static Header Header { get { return _instance.header; } }
	public static Header TransitionHeader { get { return _instance.transitionHeader; } }
	public static UIPanel KarmaPanel { get { return _instance.menus[(int)MenuEnum.Karma]; } }

#endregion

#region Variables

	public Header header;
	public Header transitionHeader;
	public UIPanel[] menus;

	private static PanelManager _instance;

#endregion

	private void Awake ()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			// A duplicate removes only this component and leaves the first instance's arrays in
			// use.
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

	public static UIPanel Panel (MenuEnum menu)
	{
		return _instance.menus[(int)menu];
	}
}
