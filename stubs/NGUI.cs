// Stand-in for the NGUI toolkit: the widgets and animations the project calls, with their state
// kept and their animations stepped on the frame's unscaled time, as NGUI's real-time clock does.
// Nothing is drawn. NGUI's input camera is the host's part: the start sends OnClick and OnPress.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) {
		if (go != null) go.SetActive(state);
	}

	/// <summary>A clone of the prefab placed under the parent at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) {
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null) {
			go.transform.parent = parent.transform;
			go.layer = parent.layer;
		}
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
		return go;
	}
}

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;
	public EventDelegate(Callback call) { callback = call; }
	public static EventDelegate Add(List<EventDelegate> list, Callback callback) {
		EventDelegate d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}
	public void Execute() { if (callback != null) callback(); }
	public static void Execute(List<EventDelegate> list) {
		if (list == null) return;
		foreach (EventDelegate d in list.ToList()) d.Execute();
	}
}

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public int depth;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
	public float fillAmount = 1;
}

public class UIPanel : MonoBehaviour
{
	public Vector2 clipOffset;
	public Vector4 baseClipRegion;
}

public class UIScrollBar : MonoBehaviour
{
	public delegate void OnDragFinished();
	public OnDragFinished onDragFinished;
	float mSize = 1;
	public float barSize {
		get { return mSize; }
		set { mSize = Mathf.Clamp01(value); }
	}
	/// <summary>The end of a drag that left the bar at the given size.</summary>
	public void FinishDrag(float size) {
		barSize = size;
		if (onDragFinished != null) onDragFinished();
	}
}

/// <summary>Sends the NGUI events it receives on to the methods wired to it.</summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	void OnClick() { EventDelegate.Execute(onClick); }
}

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	void OnPress(bool isPressed) { EventDelegate.Execute(isPressed ? onPress : onRelease); }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;
	void OnClick() { if (onClick != null) onClick(gameObject); }
	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

/// <summary>Moves its object's localPosition to the target, keeping the panel's clipOffset at minus it.</summary>
public class SpringPanel : MonoBehaviour
{
	public delegate void OnFinished();
	public Vector3 target;
	public float strength = 10;
	public OnFinished onFinished;

	void Update() {
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1 - Mathf.Clamp01((float)System.Math.Exp(-strength * Time.unscaledDeltaTime)));
		if ((after - target).magnitude < 1) { after = target; enabled = false; }
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset = panel.clipOffset - (Vector2)(after - before);
		if (!enabled && onFinished != null) onFinished();
	}

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength) {
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}

public class UITweener : MonoBehaviour
{
	public int tweenGroup;
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	protected float factor;
	protected bool forward = true;

	protected virtual void OnUpdate(float value) { }

	void Update() {
		factor = Mathf.Clamp01(factor + Time.unscaledDeltaTime / (duration <= 0 ? 0.0001f : duration));
		OnUpdate(forward ? factor : 1 - factor);
		if (factor >= 1) {
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
	}

	public void Play(bool forward) {
		this.forward = forward;
		factor = 0;
		enabled = true;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float value) { transform.localPosition = Vector3.Lerp(from, to, value); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition tp = go.GetComponent<TweenPosition>();
		if (tp == null) tp = go.AddComponent<TweenPosition>();
		tp.from = go.transform.localPosition;
		tp.to = pos;
		tp.duration = duration;
		tp.onFinished = new List<EventDelegate>();
		tp.Play(true);
		return tp;
	}
}

/// <summary>Plays the tweens of one group on the target (and its children), forward or back.</summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	public bool includeChildren;

	public void Play(bool forward) {
		if (tweenTarget == null) return;
		UITweener[] tweens = includeChildren ? tweenTarget.GetComponentsInChildren<UITweener>() : tweenTarget.GetComponents<UITweener>();
		foreach (UITweener tw in tweens) if (tw.tweenGroup == tweenGroup) tw.Play(forward);
	}
}

/// <summary>Springs its scroll panel (the parent) so the given child sits at the centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;
	public GameObject centeredObject;
	public float springStrength = 8;

	public void CenterOn(Transform target) {
		centeredObject = target.gameObject;
		GameObject panel = transform.parent != null ? transform.parent.gameObject : gameObject;
		SpringPanel.Begin(panel, -(transform.localPosition + target.localPosition), springStrength).onFinished = onFinished;
	}
}
