/*
 * Wraps a UnityEngine.UI.Text so callers can set its content, font and rendering options,
 * optionally passing strings through CLLanguageManager for localization first. The setters do
 * nothing and the getters return a default when no Text is assigned; Start instead expects a Text
 * to be present whenever localize is set.
 */
using UnityEngine;
using UnityEngine.UI;
using CLUI;

namespace CLViews
{
	public class CLTextView : CLUIComponentView
	{
		[SerializeField]
		protected Text _text;
		public Text text
		{
			set
			{
				_text = value;
			}
			get
			{
				return _text;
			}
		}

		[SerializeField]
		protected bool _localize;
		public bool localize
		{
			set
			{
				_localize = value;
			}
			get
			{
				return _localize;
			}
		}

		void Awake()
		{
		}

		void Start()
		{
			if (localize)
			{
				// The text already in the component serves as the lookup key and is replaced by
				// its localized form once at startup.
				_text.text = CLLanguageManager.GetInstance().GetLocalizedText(_text.text);
			}
		}

		void Update ()
		{
		}

		public override CLUIType.UIType GetUiType()
		{
			return CLUIType.UIType.CLText;
		}

		public virtual void SetText(string str)
		{
			if (_text == null)
			{
				return;
			}
			if (_localize)
			{
				_text.text = CLLanguageManager.Instance.GetLocalizedText(str);
			}
			else
			{
				_text.text = str;
			}
		}

			/// <summary>
			/// With a single argument, C# overload resolution picks this overload over the params
			/// one, so no argument array is created for the call.
			/// </summary>
			public void SetText(string formatString, object arg0)
			{
				if (_text == null)
				{
					return;
				}

				if (_localize)
				{
					// Only the format string is localized, before formatting, so placeholders such
					// as {0} must survive translation, and the arguments appear as given.
					formatString = CLLanguageManager.Instance.GetLocalizedText(formatString);
				}

				var str = string.Format(formatString, arg0);
				_text.text = str;
			}

			public void SetText(string formatString, params object[] args)
			{
				if (_text == null)
				{
					return;
				}

				if (_localize)
				{
					formatString = CLLanguageManager.Instance.GetLocalizedText(formatString);
				}

				var str = string.Format(formatString, args);
				_text.text = str;
			}

		public virtual string GetText()
		{
			if (_text == null)
			{
				return string.Empty;
			}

			return _text.text;
		}

			public virtual void SetTextAlignment(TextAnchor anchor)
			{
				if (_text == null)
				{
					return;
				}
				_text.alignment = anchor;
			}

			/// <summary>
			/// Each getter from here on falls back to a fixed value when no Text is assigned:
			/// UpperLeft, a null font, size 0, Normal style, or false for raycasting.
			/// </summary>
			public virtual TextAnchor GetTextAlignment()
			{
				if (_text == null)
				{
					return TextAnchor.UpperLeft;
				}
				return _text.alignment;
			}

			public virtual void SetFont(Font font)
			{
				if (_text == null)
				{
					return;
				}
				_text.font = font;
			}

			public virtual Font GetFont()
			{
				if (_text == null)
				{
					return null;
				}
				return _text.font;
			}

			public virtual void SetFontSize(int fontSize)
			{
				if (_text == null)
				{
					return;
				}
				_text.fontSize = fontSize;
			}

			public virtual int GetFontSize()
			{
				if (_text == null)
				{
					return 0;
				}
				return _text.fontSize;
			}

			public virtual void SetFontStyle(FontStyle fontStyle)
			{
				if (_text == null)
				{
					return;
				}
				_text.fontStyle = fontStyle;
			}

			public virtual FontStyle GetFontStyle()
			{
				if (_text == null)
				{
					return FontStyle.Normal;
				}
				return _text.fontStyle;
			}

			public virtual void SetHorizontalOverflow(HorizontalWrapMode mode)
			{
				if (_text == null)
				{
					return;
				}
				_text.horizontalOverflow = mode;
			}

			public virtual void SetVerticalOverflow(VerticalWrapMode mode)
			{
				if (_text == null)
				{
					return;
				}
				_text.verticalOverflow = mode;
			}

			/// <summary>
			/// Sets both wrap modes under one null check, the same as calling SetHorizontalOverflow
			/// and then SetVerticalOverflow.
			/// </summary>
			public virtual void SetOverflow(HorizontalWrapMode hMode, VerticalWrapMode vMode)
			{
				if (_text == null)
				{
					return;
				}
				_text.horizontalOverflow = hMode;
				_text.verticalOverflow = vMode;
			}

			public virtual void UseBestFit(bool use)
			{
				if (_text == null)
				{
					return;
				}
				// When on, the Text scales its font size to fit its rect, within its configured
				// minimum and maximum sizes.
				_text.resizeTextForBestFit = use;
			}

			public virtual void SetRaycastTarget(bool target)
			{
				if (_text == null)
				{
					return;
				}
				_text.raycastTarget = target;
			}

			public virtual bool GetRaycastTarget()
			{
				if (_text == null)
				{
					return false;
				}
				return _text.raycastTarget;
			}

			public virtual void SetMaterial(Material material)
			{
				if (_text == null)
				{
					return;
				}
				_text.material = material;
			}
	}
}
