using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Receives push payloads and shows the queued notifications one at a time.
/// </summary>
public class NotificationManager : MonoBehaviour
{
#region Static

	public static Queue<Notification> queue = new Queue<Notification> ();

#endregion

#region Variables

	public GameObject panel;
	public UILabel title;
	public UILabel message;
	public UILabel button;

	private Notification _current;

#endregion

	/// <summary>
	/// The push service hands each payload here as a dictionary of strings.
	/// </summary>
	public void OnPushNotification (Dictionary<string, string> payload)
	{
		Notification.New (payload.ToDictionary (p => p.Key, p => (object)p.Value));
	}

	private void Update ()
	{
		if (_current == null && queue.Count > 0)
		{
			_current = queue.Dequeue ();
			title.text = _current.title;
			message.text = _current.message;
			button.text = _current.button;
			panel.SetActive (true);
		}
	}

	/// <summary>
	/// The notification's button.
	/// </summary>
	public void Click ()
	{
		Notification notification = _current;
		_current = null;
		panel.SetActive (false);
		notification.Click ();
	}
}
