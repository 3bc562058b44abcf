using UnityEngine;
using System;

public class SetTime : MonoBehaviour 
{
	public UIInput timeInput;

    /// <summary>
    /// Sets the time to now plus input
    /// </summary>
    /// <param name="min">Minutes to add to the current time</param>
    public void SetToTime(double min = 0)
    {
        // Uses device local time, not UTC.
        DateTime time = DateTime.Now;
        time = time.AddMinutes(min);
        // "t" gives the short time pattern of the current culture, so the text varies by locale.
        timeInput.value = time.ToString("t");
    }
}
