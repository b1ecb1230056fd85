// Stand-in for NGUI's UITweener, its tweens (TweenAlpha/Scale/Position/Rotation/Color) and EventDelegate (NGUI stand-in; values move, nothing is drawn).
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate {
	public delegate void Callback();
	internal readonly Callback callback;
	public EventDelegate(Callback call) { callback = call; }
	public void Execute() { callback(); }
}

// While enabled, moves its factor from 0 to 1 over duration (after delay) in real time, as NGUI's tweens do by
// default, applies the value, then switches off and runs onFinished.
public abstract class UITweener : MonoBehaviour {
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor, wait;
	bool started;

	// Protected so that the engine finds these messages on the derived tweens.
	protected void Update() {
		float delta = Time.unscaledDeltaTime;
		if (!started) { started = true; wait = delay; }
		if (wait > 0f) { wait -= delta; return; }
		factor += (duration > 0f ? 1f / duration : 1000f) * delta;
		if (duration == 0f || factor > 1f) {
			factor = 1f;
			OnUpdate(factor);
			enabled = false;
			foreach (EventDelegate d in onFinished.ToArray()) d.Execute();
		}
		else OnUpdate(factor);
	}

	protected void OnDisable() { started = false; }

	public void AddOnFinished(EventDelegate.Callback del) {
		if (!onFinished.Exists(d => d.callback == del)) onFinished.Add(new EventDelegate(del));
	}

	public void PlayForward() { enabled = true; }

	public void ResetToBeginning() {
		started = false;
		factor = 0f;
		OnUpdate(factor);
	}

	protected abstract void OnUpdate(float f);
}

public class TweenAlpha : UITweener {
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float f) {
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = Mathf.Lerp(from, to, f);
	}
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenPosition : UITweener {
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener {
	public Vector3 from, to;
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, f)); }
}

// Colours the widget on this object, or else its SpriteRenderer.
public class TweenColor : UITweener {
	public Color from = Color.white, to = Color.white;
	protected override void OnUpdate(float f) {
		Color c = Color.Lerp(from, to, f);
		UIWidget w = GetComponent<UIWidget>();
		SpriteRenderer s = GetComponent<SpriteRenderer>();
		if (w != null) w.color = c;
		else if (s != null) s.color = c;
	}
}
