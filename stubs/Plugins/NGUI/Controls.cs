// Stand-in for the NGUI asset: UICamera (a finger on the screen reaches the collider under it as OnPress/OnDrag/OnClick), UIButton, UIToggle,
// UISlider, UIInput, UIPlayTween; a tap reaches them as UICamera's OnPress/OnClick messages.
using System.Collections.Generic;
using UnityEngine;

/// <summary>On the UI's camera: the finger (Input's first touch) pressed on the nearest enabled collider under it gets OnPress(true),
/// OnDrag(delta in pixels) while it moves, and on lifting OnPress(false), then OnClick if it moved less than the drag threshold.</summary>
public class UICamera : MonoBehaviour
{
	public static Camera currentCamera;
	public float touchDragThreshold = 40f;

	GameObject mPressed;
	Vector2 mTotalDelta;

	void Update()
	{
		if (Input.touchCount == 0) return;
		Touch touch = Input.GetTouch(0);
		currentCamera = GetComponent<Camera>();
		if (touch.phase == TouchPhase.Began)
		{
			mTotalDelta = Vector2.zero;
			mPressed = currentCamera != null && Physics.Raycast(currentCamera.ScreenPointToRay(touch.position), out RaycastHit hit) ? hit.collider.gameObject : null;
			if (mPressed != null) mPressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		}
		else if (mPressed == null) return;
		else if (touch.phase == TouchPhase.Moved)
		{
			mTotalDelta += touch.deltaPosition;
			mPressed.SendMessage("OnDrag", touch.deltaPosition, SendMessageOptions.DontRequireReceiver);
		}
		else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{
			GameObject pressed = mPressed;
			mPressed = null;
			pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			if (touch.phase == TouchPhase.Ended && mTotalDelta.magnitude < touchDragThreshold) pressed.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;

	/// <summary>Holds the sprite that shows the pressed/normal look; null: this object, or its first child sprite.</summary>
	public GameObject tweenTarget;
	public string pressedSprite = "";
	[SerializeField] string mNormalSprite = "";
	[SerializeField] bool mIsEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	/// <summary>For a scene line: adds to onClick the method it names ("Method" or "Type.Method", see EventDelegate.Named).</summary>
	public string onClickCall { set => EventDelegate.Add(onClick, EventDelegate.Named(this, value)); }

	UISprite TargetSprite()
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		if (go.TryGetComponent(out UISprite s)) return s;
		return tweenTarget != null ? null : GetComponentInChildren<UISprite>();
	}

	public bool isEnabled { get => enabled && mIsEnabled; set => mIsEnabled = value; }

	public string normalSprite
	{
		get
		{
			if (string.IsNullOrEmpty(mNormalSprite)) { UISprite s = TargetSprite(); if (s != null) return s.spriteName; }
			return mNormalSprite;
		}
		set
		{
			mNormalSprite = value ?? "";
			UISprite s = TargetSprite();
			if (s != null) s.spriteName = mNormalSprite;
		}
	}

	void Start()
	{
		UISprite s = TargetSprite();
		if (s != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = s.spriteName;
	}

	void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		string name = isPressed ? pressedSprite : mNormalSprite;
		UISprite s = TargetSprite();
		if (s != null && !string.IsNullOrEmpty(name)) s.spriteName = name;
	}

	void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

public class UIToggle : MonoBehaviour
{
	/// <summary>The enabled toggles, for groups.</summary>
	static readonly List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	/// <summary>Non-zero: at most one toggle of the group is on (and, unless optionCanBeNone, one stays on).</summary>
	public int group;
	public bool optionCanBeNone;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	/// <summary>For a scene line: adds to onChange the method it names (see EventDelegate.Named).</summary>
	public string onChangeCall { set => EventDelegate.Add(onChange, EventDelegate.Named(this, value)); }

	[SerializeField] bool mStartsActive;
	bool mIsActive;
	bool mStarted;
	bool mChanged;

	/// <summary>The value the toggle starts with. Set after Start but before anything changed the toggle, it still applies
	/// (the game sets it in its own Start, which may run after the toggle's).</summary>
	public bool startsActive
	{
		get => mStartsActive;
		set
		{
			mStartsActive = value;
			if (mStarted && !mChanged) ApplyQuietly(value);
		}
	}

	public bool value
	{
		get => mStarted ? mIsActive : mStartsActive;
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value, true);
		}
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		ApplyQuietly(mStartsActive);
	}

	void ApplyQuietly(bool state)
	{
		mIsActive = state;
		if (state && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != null && t != this && t.group == group && t.mStarted) t.mIsActive = false;
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}

	public void Set(bool state, bool notify = true)
	{
		if (!mStarted) { mStartsActive = state; return; }
		if (mIsActive == state) return;
		mChanged = true;
		if (state && group != 0)
			foreach (UIToggle t in list.ToArray())
				if (t != null && t != this && t.group == group && t.value) t.Set(false, notify);
		mIsActive = state;
		if (notify)
		{
			UIToggle before = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = before; }
		}
	}
}

public class UISlider : MonoBehaviour
{
	public static UISlider current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	/// <summary>0..1; a change runs onChange.</summary>
	public float value
	{
		get => mValue;
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			if (current != null) return;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}
}

public class UIInput : MonoBehaviour
{
	public static UIInput current;

	/// <summary>0: no limit.</summary>
	public int characterLimit;
	public Color activeTextColor = Color.white;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	/// <summary>For a scene line: adds to onChange the method it names (see EventDelegate.Named).</summary>
	public string onChangeCall { set => EventDelegate.Add(onChange, EventDelegate.Named(this, value)); }
	/// <summary>The label that shows the value; while the value is empty, the label's own (designer) text, the default text.</summary>
	public UILabel label;
	[SerializeField] string mValue = "";
	string mDefaultText;

	/// <summary>The typed text (cut to characterLimit), shown by the label; a change runs onChange.</summary>
	public string value
	{
		get => mValue;
		set
		{
			string v = value ?? "";
			if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
			if (mValue == v) return;
			mValue = v;
			if (label != null)
			{
				if (mDefaultText == null) mDefaultText = label.text;
				label.text = v.Length > 0 ? v : mDefaultText;
			}
			UIInput before = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = before; }
		}
	}

	public string text { get => value; set => this.value = value; }
}

/// <summary>Plays the tweens of tweenTarget (this object when unset) that are in tweenGroup.</summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;
	public int tweenGroup;
	public AnimationOrTween.Trigger trigger = AnimationOrTween.Trigger.OnClick;
	public AnimationOrTween.Direction playDirection = AnimationOrTween.Direction.Forward;
	public bool resetOnPlay;
	public bool includeChildren;

	void OnClick()
	{
		if (enabled && trigger == AnimationOrTween.Trigger.OnClick) Play(true);
	}

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		int dir = (int)playDirection * (forward ? 1 : -1);
		foreach (UITweener tw in tweens)
		{
			if (tw.tweenGroup != tweenGroup) continue;
			if (dir == 0) tw.Toggle();
			else
			{
				tw.Play(dir > 0);
				if (resetOnPlay) tw.ResetToBeginning();
			}
		}
	}
}
