/*
 * Text label that shows a DateTime, re-rendering whenever the time or format is changed through
 * SetTime, SetNowTime or SetFormat; the time and format properties only store values without
 * refreshing the text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CLUI;

namespace CLViews
{
	public class CLTimeLabelView : CLTextView
	{
		[SerializeField]
		protected string _format;
		public string format
		{
			set
			{
				_format = value;
			}
			get
			{
				return _format;
			}
		}

		protected DateTime _time = DateTime.Now;
		public DateTime time
		{
			set
			{
				_time = value;
			}
			get
			{
				return _time;
			}
		}

		void Awake()
		{
		}

		void Start ()
		{
		}

		void Update ()
		{
		}

		public override CLUIType.UIType GetUiType()
		{
			return CLUIType.UIType.CLTimeLabel;
		}

		public virtual void SetTime(DateTime time)
		{
			_time = time;
			UpdateText();
		}

		public virtual DateTime GetTime()
		{
			return _time;
		}

		public virtual void SetNowTime()
		{
			_time = DateTime.Now;
			UpdateText();
		}

		public virtual void SetFormat(string format)
		{
			_format = format;
			UpdateText();
		}

		public virtual string GetFormat()
		{
			return _format;
		}

		void UpdateText()
		{
			// A null format uses DateTime's default string for the current culture; any other
			// value goes to ToString(format), which throws FormatException for an invalid pattern.
			if (_format == null)
			{
				_text.text = _time.ToString();
			}
			else
			{
				_text.text = _time.ToString(_format);
			}
		}

		public override string GetText()
		{
			return _text.text;
		}
	}
}
