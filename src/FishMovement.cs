/*
 * Halts the assigned tween on press by disabling its component.
 */
using UnityEngine;

public class FishMovement : MonoBehaviour
{
    public UITweener tween;

    public void OnPress()
    {
        tween.enabled = false;
    }
}
