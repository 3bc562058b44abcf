/*
 * Holds karma in a static field whose setter also rewrites the live instance's label. Positive and
 * Negative set it to 3 or −3.
 */
using UnityEngine;

public class Karma : MonoBehaviour
{
#region Static

	private static int _value = 3;
	public static int value
	{
		get { return _value; }
		set { _value = value; _instance.karma.text = value.ToString(); }
	}

#endregion

#region Variables

	public UILabel karma;

	private static Karma _instance;

#endregion

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
			// Shows the stored value, which starts at 3, as soon as the instance registers.
			_instance.karma.text = value.ToString();
		}
		else
		{
			DestroyImmediate(this);
		}
	}

	private void Start()
	{
		PanelManager.KarmaPanel.CloseImmediate();
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	public void Positive()
	{
		value = 3;
	}

	public void Negative()
	{
		value = -3;
	}
}
