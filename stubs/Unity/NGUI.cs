// Stand-in for the NGUI kit (not its code): the widgets, tweens and helpers the project's scripts
// call, and UICamera.Notify, through which the host's taps, presses and drags reach the objects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
	public enum EnableCondition { DoNothing, EnableThenPlay }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
	private string _value = "";
	public string value { get { return _value; } set { _value = value ?? ""; } }
}

public class UIButton : MonoBehaviour
{
	public List<Action> onClick = new List<Action> ();

	private void OnClick ()
	{
		if (enabled)
			foreach (Action action in onClick.ToList ())
				action ();
	}
}

/// <summary>Turns the host's input into the messages NGUI sends.</summary>
public static class UICamera
{
	/// <summary>Reaches an active object only, and not while a button on it is disabled.</summary>
	public static void Notify (GameObject go, string funcName, object obj = null)
	{
		if (go.activeInHierarchy && go.GetComponents<UIButton> ().All (b => b.enabled))
			go.SendMessage (funcName, obj);
	}
}

/// <summary>Plays a factor from 0 (forward's start) to 1 over duration; subclasses apply it.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 0.3f;
	public float tweenFactor;
	public AnimationOrTween.Direction direction = AnimationOrTween.Direction.Forward;
	/// <summary>Run once when the current play ends.</summary>
	public List<Action> onFinished = new List<Action> ();

	/// <summary>A tween waits for a play.</summary>
	protected UITweener () { enabled = false; }

	public void Play (bool forward)
	{
		direction = forward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse;
		enabled = true;
	}

	public void PlayForward () { Play (true); }
	public void PlayReverse () { Play (false); }

	public void ResetToBeginning ()
	{
		tweenFactor = direction == AnimationOrTween.Direction.Forward ? 0 : 1;
		OnUpdate (tweenFactor);
	}

	private void Update ()
	{
		tweenFactor = Mathf.Clamp01 (tweenFactor + (int)direction * Time.deltaTime / duration);
		OnUpdate (tweenFactor);
		if (tweenFactor == (direction == AnimationOrTween.Direction.Forward ? 1 : 0)) {
			enabled = false;
			List<Action> finished = onFinished.ToList ();
			onFinished.Clear ();
			foreach (Action action in finished)
				action ();
		}
	}

	protected abstract void OnUpdate (float factor);
}

/// <summary>Plays the tweens on a target, enabling it first or disabling it after as set.</summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public AnimationOrTween.EnableCondition ifDisabledOnPlay;
	public AnimationOrTween.DisableCondition disableWhenFinished;

	public void Play (bool forward)
	{
		if (ifDisabledOnPlay == AnimationOrTween.EnableCondition.EnableThenPlay)
			tweenTarget.SetActive (true);
		bool disable = (int)disableWhenFinished == (forward ? 1 : -1);
		foreach (UITweener tweener in tweenTarget.GetComponents<UITweener> ()) {
			tweener.Play (forward);
			if (disable)
				tweener.onFinished.Add (() => tweenTarget.SetActive (false));
		}
	}
}

public class ActiveAnimation : MonoBehaviour
{
	public static void Play (Animation anim, string clipName, AnimationOrTween.Direction playDirection, AnimationOrTween.EnableCondition enableBeforePlay, AnimationOrTween.DisableCondition disableCondition)
	{
		if (enableBeforePlay == AnimationOrTween.EnableCondition.EnableThenPlay)
			anim.gameObject.SetActive (true);
		anim.Play (clipName);
	}
}

/// <summary>A drag on this object moves the target camera, so the view follows the finger.</summary>
public class UIDragCamera : MonoBehaviour
{
	public Camera target;

	private void OnDrag (Vector2 delta)
	{
		if (!enabled)
			return;
		float k = target.pixelHeight / (2 * target.orthographicSize);
		target.transform.position = target.transform.position - target.transform.rotation * new Vector3 (delta.x / k, delta.y / k, 0);
	}
}

public static class NGUITools
{
	public static void SetActive (GameObject go, bool state) { go.SetActive (state); }

	public static GameObject AddChild (GameObject parent, GameObject prefab)
	{
		GameObject go = UnityEngine.Object.Instantiate (prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.name = prefab.name;
		return go;
	}
}
