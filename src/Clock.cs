/*
 * Writes the current local time, short format, into every label each frame.
 */
using UnityEngine;
using System;

public class Clock : MonoBehaviour {

	public UILabel[] timeLabel;

	void Update () {
		foreach (UILabel label in timeLabel) {
			label.text = DateTime.Now.ToString ("t");
		}
	}
}
