using UnityEngine;

/// <summary>
/// Showing and hiding NGUI panels.
/// </summary>
public static class UIPanelExtensions
{
	/// <summary>
	/// Plays the panel's tweens back and hides it when they end; at once if it has none.
	/// </summary>
	public static void Close (this UIPanel panel)
	{
		UITweener[] tweeners = panel.GetComponents<UITweener> ();
		if (tweeners.Length == 0)
			panel.CloseImmediate ();
		foreach (UITweener tweener in tweeners)
		{
			tweener.onFinished.Add (() => panel.CloseImmediate ());
			tweener.PlayReverse ();
		}
	}

	public static void CloseImmediate (this UIPanel panel)
	{
		NGUITools.SetActive (panel.gameObject, false);
	}

	public static void OpenImmediate (this UIPanel panel)
	{
		NGUITools.SetActive (panel.gameObject, true);
	}
}
