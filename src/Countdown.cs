/*
 * Times the exchange for the current listing. BeginCountdown records the end time and starts a
 * coroutine on the single live instance, which keeps the finish control disabled until ten minutes
 * before the end. Update shows the time left and switches the footer to its exchange state once
 * the end has passed.
 */
using UnityEngine;
using System;
using System.Collections;

public class Countdown : MonoBehaviour
{
#region Static

	private static DateTime _endTime;

#endregion

#region Variables

	public UILabel countdownLabel;

	private static Countdown _instance;

#endregion

#region Methods

	private void Awake()
	{
		if (_instance == null)
		{
			_instance = this;
		}
		else
		{
			DestroyImmediate(this);
		}
	}

	private void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}

	public static void BeginCountdown(Listing listing)
	{
		_endTime = listing.end;
		_instance.StartCoroutine(_instance.WaitToEnableFinish(listing));
	}

	private IEnumerator WaitToEnableFinish(Listing listing)
	{
		// Example: an end 15 minutes away gives 900 − 600 = 300 seconds of waiting.
		int waitTime = (int)(listing.end - DateTime.Now).TotalSeconds - 600;

		if (waitTime > 0)
		{
			ExchangeDetails.DisableFinish();
			yield return new WaitForSeconds(waitTime);
			if (ExchangeDetails.listing != listing)
			{
				yield break;
			}
		}

		ExchangeDetails.EnableFinish();
	}

	private void Update()
	{
		if (_endTime > DateTime.Now)
		{
			TimeSpan s = _endTime - DateTime.Now;
			countdownLabel.text = string.Format("{0}:{1:00}:{2:00}", s.Hours, s.Minutes, s.Seconds);
		}
		else
		{
			Footer.SetExchange();
		}
	}

#endregion
}
