using System;
using UnityEngine;

[System.Serializable]
public partial class FishMovement : MonoBehaviour
{
    public UITweener tween;

    /// <summary>
    /// NGUI calls this on press and release alike, so both disable the tween.
    /// </summary>
    public virtual void OnPress()
    {
        tween.enabled = false;
    }
}
