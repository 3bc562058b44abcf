/*
 * A singleton profile view whose Refresh copies the current User.player's username, karma and
 * active car into the labels, showing "None" when there is no car. Refresh needs both a live
 * instance and a non-null User.player, or it throws.
 */
using UnityEngine;

/// <summary>
/// The profile screen: the player's name, karma and active car.
/// </summary>
public class UserInfo : MonoBehaviour
{
#region Variables

	public UILabel username;
	public UILabel karma;
	public UILabel car;

	private static UserInfo _instance;

#endregion

	private void Awake ()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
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

	public static void Refresh ()
	{
		_instance.username.text = User.player.username;
		_instance.karma.text = User.player.karma.ToString ();
		_instance.car.text = User.player.activeCar != null ? User.player.activeCar.ToString () : "None";
	}
}
