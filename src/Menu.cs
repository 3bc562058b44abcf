using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Shows one menu's panel at a time, with its title in the header, and remembers the way back.
/// </summary>
public static class Menu
{
	private static Stack<MenuEnum> _history = new Stack<MenuEnum> ();

	/// <summary>
	/// The open menu; 0 before any.
	/// </summary>
	public static MenuEnum current { get; private set; }

	public static void SetMenu (MenuEnum menu, bool animate)
	{
		if (current != 0 && current != menu)
			_history.Push (current);
		Open (menu, animate);
	}

	public static void Back (bool animate)
	{
		if (_history.Count > 0)
			Open (_history.Pop (), animate);
	}

	/// <summary>
	/// The map is the Home header, the rest Sub. An animated change slides the transition header in
	/// with the new title, while the main header keeps the old.
	/// </summary>
	private static void Open (MenuEnum menu, bool animate)
	{
		if (current != 0 && current != menu)
		{
			if (animate)
				PanelManager.Panel (current).Close ();
			else
				PanelManager.Panel (current).CloseImmediate ();
		}
		current = menu;
		PanelManager.Panel (menu).OpenImmediate ();
		// Every way back to the map passes here, so the controls Spot Details and Exchange switched off come back on.
		if (menu == MenuEnum.Map)
			MapManager.EnableControls ();

		string title = Regex.Replace (menu.ToString (), @"(\B[A-Z])", " $1");
		HeaderType type = menu == MenuEnum.Map ? HeaderType.Home : HeaderType.Sub;
		PanelManager.TransitionHeader.Set (title, type);
		if (animate)
			PanelManager.TransitionHeader.tweener.PlayForward ();
		else
			PanelManager.Header.Set (title, type);
	}
}
