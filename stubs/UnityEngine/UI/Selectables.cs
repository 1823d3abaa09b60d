// Part of the stand-in for the Unity engine: UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, InputField) that keep their state and raise their events.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		bool m_Interactable = true;
		Graphic m_TargetGraphic;
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Transition transition { get; set; } = Transition.ColorTint;
		// Unset, it is the control's own graphic, as the editor wires it when the control is made.
		public Graphic targetGraphic { get { if (m_TargetGraphic == null && gameObject != null) m_TargetGraphic = GetComponent<Graphic>() ?? GetComponent<Image>(); return m_TargetGraphic; } set { m_TargetGraphic = value; } }
		public Image image { get { return targetGraphic as Image; } set { m_TargetGraphic = value; } }

		// Interactable only if every CanvasGroup above allows it (up to one that ignores its parents).
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (var t = transform; t != null; t = t.parent)
			{
				bool stop = false;
				foreach (var g in t.GetComponents<CanvasGroup>())
				{
					if (g.enabled && !g.interactable) return false;
					if (g.enabled && g.ignoreParentGroups) stop = true;
				}
				if (stop) break;
			}
			return true;
		}
		// Pressing only changes the look, which is not drawn.
		public virtual void OnPointerDown(PointerEventData eventData) { }
		public virtual void OnPointerUp(PointerEventData eventData) { }
		public virtual void OnPointerEnter(PointerEventData eventData) { }
		public virtual void OnPointerExit(PointerEventData eventData) { }
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
		/// <summary>
		/// The event data is ignored here. Unity clicks only on the left pointer button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) m_OnClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler
	{
		public enum ToggleTransition { None, Fade }
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }
		public ToggleTransition toggleTransition = ToggleTransition.Fade;
		public ToggleEvent onValueChanged = new ToggleEvent();
		ToggleGroup m_Group;
		bool m_IsOn;

		// As in the engine, a toggle belongs to its group only while it is active and enabled.
		public ToggleGroup group { get { return m_Group; } set { m_Group = value; SetToggleGroup(value, true); } }

		ToggleGroup m_Registered;
		void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
		{
			if (m_Registered != null) m_Registered.UnregisterToggle(this);
			m_Registered = null;
			if (setMemberValue) m_Group = newGroup;
			if (newGroup != null && IsActive()) { newGroup.RegisterToggle(this); m_Registered = newGroup; if (m_IsOn) newGroup.NotifyToggleOn(this); }
		}
		void OnEnable() { SetToggleGroup(m_Group, false); }
		void OnDisable() { SetToggleGroup(null, false); }

		public bool isOn { get { return m_IsOn; } set { Set(value, true); } }
		public void SetIsOnWithoutNotify(bool value) { Set(value, false); }

		void Set(bool value, bool notify)
		{
			if (m_IsOn == value) return;
			m_IsOn = value;
			// In a group that does not allow all off, turning off the last one on keeps it on (and still reports).
			if (m_Group != null && m_Group.isActiveAndEnabled && IsActive() && (m_IsOn || !m_Group.AnyTogglesOn() && !m_Group.allowSwitchOff))
			{
				m_IsOn = true;
				m_Group.NotifyToggleOn(this, notify);
			}
			if (notify) onValueChanged.Invoke(m_IsOn);
		}

		/// <summary>
		/// The event data is ignored here. Unity toggles only on the left pointer button.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (IsActive() && IsInteractable()) isOn = !isOn;
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		readonly List<Toggle> m_Toggles = new List<Toggle>();
		public bool allowSwitchOff { get; set; }
		public void RegisterToggle(Toggle toggle) { if (!m_Toggles.Contains(toggle)) m_Toggles.Add(toggle); }
		public void UnregisterToggle(Toggle toggle) { m_Toggles.Remove(toggle); }
		public void NotifyToggleOn(Toggle toggle) { NotifyToggleOn(toggle, true); }
		/// <summary>
		/// No check that the toggle is in this group. Unity throws an ArgumentException when it is
		/// not registered.
		/// </summary>
		public void NotifyToggleOn(Toggle toggle, bool sendCallback)
		{
			foreach (var t in m_Toggles.ToArray())
				if (t != toggle && t != null) { if (sendCallback) t.isOn = false; else t.SetIsOnWithoutNotify(false); }
		}
		void Start() { EnsureValidState(); }
		// With switching all off not allowed, exactly one toggle is on: the first if none is, the first on if several are.
		public void EnsureValidState()
		{
			if (!allowSwitchOff && !AnyTogglesOn() && m_Toggles.Count != 0) { m_Toggles[0].isOn = true; NotifyToggleOn(m_Toggles[0]); }
			var on = ActiveToggles().ToList();
			foreach (var t in on.Skip(1)) t.isOn = false;
		}
		public bool AnyTogglesOn() { return m_Toggles.Any(t => t != null && t.isOn); }
		public IEnumerable<Toggle> ActiveToggles() { return m_Toggles.Where(t => t != null && t.isOn).ToList(); }
		public void SetAllTogglesOff()
		{
			bool old = allowSwitchOff;
			allowSwitchOff = true;
			foreach (var t in m_Toggles.ToArray()) if (t != null) t.isOn = false;
			allowSwitchOff = old;
		}
	}

	public class Slider : Selectable
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class SliderEvent : UnityEvent<float> { }
		float m_Min, m_Max = 1f, m_Value;
		bool m_Whole;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();
		public Direction direction { get; set; }
		public float minValue { get { return m_Min; } set { m_Min = value; Set(m_Value, true); } }
		public float maxValue { get { return m_Max; } set { m_Max = value; Set(m_Value, true); } }
		public bool wholeNumbers { get { return m_Whole; } set { m_Whole = value; Set(m_Value, true); } }
		public virtual float value { get { return m_Whole ? Mathf.Round(m_Value) : m_Value; } set { Set(value, true); } }
		public float normalizedValue
		{
			get { return Mathf.Approximately(m_Min, m_Max) ? 0f : Mathf.InverseLerp(m_Min, m_Max, value); }
			set { this.value = Mathf.Lerp(m_Min, m_Max, value); }
		}
		public void SetValueWithoutNotify(float input) { Set(input, false); }
		protected virtual void Set(float input, bool sendCallback)
		{
			// A reversed range still clamps between its two ends here. For example, min 5, max 1
			// and input 3 give 3, where Unity's Mathf.Clamp(3, 5, 1) gives 5.
			float v = m_Min < m_Max ? Mathf.Clamp(input, m_Min, m_Max) : Mathf.Clamp(input, m_Max, m_Min);
			if (m_Whole) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(v);
		}
	}

	public class InputField : Selectable, IPointerClickHandler
	{
		public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
		public enum InputType { Standard, AutoCorrect, Password }
		public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }

		string m_Text = "";
		int m_Limit;
		bool m_Focused;
		public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
		public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
		[Obsolete] public OnChangeEvent onValueChange { get { return onValueChanged; } set { onValueChanged = value; } }
		public ContentType contentType { get; set; }
		public InputType inputType { get; set; }
		public LineType lineType { get; set; }
		public Text textComponent { get; set; }
		public Graphic placeholder { get; set; }
		public bool readOnly { get; set; }
		public bool isFocused { get { return m_Focused; } }
		public int characterLimit { get { return m_Limit; } set { m_Limit = Math.Max(0, value); } }

		public string text
		{
			get { return m_Text; }
			set { SetText(value, true); }
		}
		public void SetTextWithoutNotify(string input) { SetText(input, false); }

		void SetText(string value, bool notify)
		{
			if (m_Text == value) return;
			string v = (value ?? "").Replace("\0", "");
			if (lineType == LineType.SingleLine) v = v.Replace("\n", "").Replace("\t", "");
			// Characters are not checked against contentType here. Unity filters them, for example
			// letters typed into an IntegerNumber field.
			m_Text = m_Limit > 0 && v.Length > m_Limit ? v.Substring(0, m_Limit) : v;
			if (textComponent != null) textComponent.text = contentType == ContentType.Password || contentType == ContentType.Pin ? new string('*', m_Text.Length) : m_Text;
			if (placeholder != null) placeholder.enabled = m_Text.Length == 0;
			if (notify) onValueChanged.Invoke(m_Text);
		}

		public void ActivateInputField() { if (IsActive() && IsInteractable()) m_Focused = true; }
		public void DeactivateInputField() { if (!m_Focused) return; m_Focused = false; onEndEdit.Invoke(m_Text); }
		/// <summary>
		/// The event data is ignored here. Unity takes focus only on a left button click.
		/// </summary>
		public virtual void OnPointerClick(PointerEventData eventData) { ActivateInputField(); }

		/// <summary>What the on-screen keyboard does: the field takes focus, gets the typed text and ends editing.</summary>
		public void TypeText(string input)
		{
			if (!IsActive() || !IsInteractable() || readOnly) return;
			m_Focused = true;
			text = input;
			DeactivateInputField();
		}
	}
}
