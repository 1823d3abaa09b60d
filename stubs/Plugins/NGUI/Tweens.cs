// Stand-in for the NGUI asset: UITweener and TweenAlpha/Scale/Position/Rotation/Color, moved frame by frame in Update, then onFinished.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>When a UIPlayTween plays by itself; only OnClick is acted on here.</summary>
	public enum Trigger { OnClick, OnHover, OnPress, OnActivate, OnSelect }
	public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	/// <summary>The tween whose onFinished is being run.</summary>
	public static UITweener current;

	public Style style = Style.Once;
	/// <summary>Null or keyless: linear.</summary>
	public AnimationCurve animationCurve;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mFactor;
	int mDirection = 1;

	float amountPerDelta => (duration > 0f ? 1f / duration : 1000f) * mDirection;

	static float Now(bool unscaled) => unscaled ? Time.unscaledTime : Time.time;

	protected virtual void Update()
	{
		float now = Now(ignoreTimeScale);
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = now + delay;
		}
		if (now < mStartTime) return;
		// NGUI counts no time on the frame a tween starts. This stub adds the full frame delta
		// then, so a tween with no delay already moves on its first frame.
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		mFactor += duration == 0f ? mDirection : amountPerDelta * delta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - 1f); mDirection = -1; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1; }
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (current != this)
			{
				UITweener before = current;
				current = this;
				try { EventDelegate.Execute(onFinished); }
				finally { current = before; }
			}
		}
		else Sample(mFactor, false);
	}

	void OnDisable() { mStarted = false; }

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (animationCurve != null && animationCurve.length > 0) val = animationCurve.Evaluate(val);
		OnUpdate(val, isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1 : -1;
		// NGUI's Play also runs Update at once. Here the first step waits for the component's next
		// Update.
		if (!enabled) enabled = true;
	}

	/// <summary>Back to the start of the current direction (from when forward, to when reversed); the delay counts again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0 ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>Turns the direction round (forward when at the start) and plays.</summary>
	public void Toggle()
	{
		if (mFactor > 0f) mDirection = -mDirection; else mDirection = 1;
		enabled = true;
	}

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp;
		if (!go.TryGetComponent(out comp)) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1;
		comp.style = Style.Once;
		// NGUI's Begin sets an ease-in-out curve here. This stub clears it, so tweens begun this
		// way are linear.
		comp.animationCurve = null;
		comp.enabled = true;
		return comp;
	}

	/// <summary>An unset from/to stands for the value the object has when the tween first needs it.</summary>
	protected static T Pick<T>(ref bool isSet, ref T stored, T current)
	{
		// In NGUI, from and to are plain fields that keep their default or set values. Here an
		// unset one takes the object's value the first time it is read.
		if (!isSet) { stored = current; isSet = true; }
		return stored;
	}
}

public class TweenAlpha : UITweener
{
	[SerializeField] float mFrom = 1f;
	[SerializeField] float mTo = 1f;
	[SerializeField] bool mFromSet, mToSet;
	public float from { get => Pick(ref mFromSet, ref mFrom, value); set { mFrom = value; mFromSet = true; } }
	public float to { get => Pick(ref mToSet, ref mTo, value); set { mTo = value; mToSet = true; } }

	UIRect mRect;
	SpriteRenderer mSr;
	bool mCached;

	void Cache()
	{
		if (mCached && (mRect != null || mSr != null)) return;
		mCached = true;
		// a designer-made object carries the widget it fades: GetComponent adds one to such an object (others answer null)
		if (!TryGetComponent(out mRect) && !TryGetComponent(out mSr)) mRect = (UIRect)GetComponent<UIWidget>() ?? GetComponentInChildren<UIRect>();
	}

	public float value
	{
		get { Cache(); if (mRect != null) return mRect.alpha; if (mSr != null) return mSr.color.a; return 1f; }
		set
		{
			Cache();
			if (mRect != null) mRect.alpha = value;
			else if (mSr != null) { Color c = mSr.color; c.a = value; mSr.color = c; }
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenScale : UITweener
{
	[SerializeField] Vector3 mFrom = Vector3.one;
	[SerializeField] Vector3 mTo = Vector3.one;
	[SerializeField] bool mFromSet, mToSet;
	public Vector3 from { get => Pick(ref mFromSet, ref mFrom, value); set { mFrom = value; mFromSet = true; } }
	public Vector3 to { get => Pick(ref mToSet, ref mTo, value); set { mTo = value; mToSet = true; } }

	public Vector3 value { get => transform.localScale; set => transform.localScale = value; }

	protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.Lerp(from, to, factor); }
}

public class TweenPosition : UITweener
{
	[SerializeField] Vector3 mFrom;
	[SerializeField] Vector3 mTo;
	[SerializeField] bool mFromSet, mToSet;
	public Vector3 from { get => Pick(ref mFromSet, ref mFrom, value); set { mFrom = value; mFromSet = true; } }
	public Vector3 to { get => Pick(ref mToSet, ref mTo, value); set { mTo = value; mToSet = true; } }
	public bool worldSpace;

	public Vector3 value
	{
		get => worldSpace ? transform.position : transform.localPosition;
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Vector3.Lerp(from, to, factor); }
}

/// <summary>Lerps the Euler angles (so a turn of -360 really turns once).</summary>
public class TweenRotation : UITweener
{
	[SerializeField] Vector3 mFrom;
	[SerializeField] Vector3 mTo;
	[SerializeField] bool mFromSet, mToSet;
	public Vector3 from { get => Pick(ref mFromSet, ref mFrom, transform.localEulerAngles); set { mFrom = value; mFromSet = true; } }
	public Vector3 to { get => Pick(ref mToSet, ref mTo, transform.localEulerAngles); set { mTo = value; mToSet = true; } }

	public Quaternion value { get => transform.localRotation; set => transform.localRotation = value; }

	protected override void OnUpdate(float factor, bool isFinished) { transform.localEulerAngles = Vector3.Lerp(from, to, factor); }
}

public class TweenColor : UITweener
{
	[SerializeField] Color mFrom = Color.white;
	[SerializeField] Color mTo = Color.white;
	[SerializeField] bool mFromSet, mToSet;
	public Color from { get => Pick(ref mFromSet, ref mFrom, value); set { mFrom = value; mFromSet = true; } }
	public Color to { get => Pick(ref mToSet, ref mTo, value); set { mTo = value; mToSet = true; } }

	UIWidget mWidget;
	SpriteRenderer mSr;
	bool mCached;

	void Cache()
	{
		if (mCached && (mWidget != null || mSr != null)) return;
		mCached = true;
		if (!TryGetComponent(out mWidget) && !TryGetComponent(out mSr)) mWidget = GetComponent<UIWidget>() ?? GetComponentInChildren<UIWidget>();
	}

	public Color value
	{
		get { Cache(); if (mWidget != null) return mWidget.color; if (mSr != null) return mSr.color; return Color.white; }
		set { Cache(); if (mWidget != null) mWidget.color = value; else if (mSr != null) mSr.color = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }
}
