using UnityEngine;

/// <summary>
/// Slides the object's anchor offset from 'from' (factor 0) to 'to' (factor 1).
/// </summary>
public class TweenAnchors : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor)
	{
		transform.localPosition = new Vector3 (from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor, from.z + (to.z - from.z) * factor);
	}
}
