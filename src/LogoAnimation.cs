/*
 * Plays a named clip on this object's Animation component through ActiveAnimation, with a
 * configurable direction and configurable enable and disable conditions.
 */
using UnityEngine;

public class LogoAnimation : MonoBehaviour {
    public Animation target;
    public string clipName;
    public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
    public AnimationOrTween.EnableCondition ifDisabledOnPlay;
    public AnimationOrTween.DisableCondition disableWhenFinished;

    void Start()
    {
        // This overwrites any target set in the inspector with the component on this same object.
        // A Play call made before Start still uses the inspector value.
        target = gameObject.GetComponent<Animation>();
    }

    public void Play()
    {
        ActiveAnimation.Play(target, clipName, playDirection, ifDisabledOnPlay, disableWhenFinished);
    }

    public void OnFinished()
    {
        Debug.Log("This is a test");
    }
}
