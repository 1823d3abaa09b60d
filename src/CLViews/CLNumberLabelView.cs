/*
 * Shows a number in a Text, either at once or counting toward a target over several frames.
 * SetValue stores the target and, when animating, derives a per-frame step; Update then moves the
 * current value by that step, clamped so it lands exactly on the target, and UpdateValue rewrites
 * the text after each change.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CLUI;
namespace CLViews
{
	[RequireComponent(typeof(Text))]
    public class CLNumberLabelView : CLUIComponentView
    {
        [SerializeField]
		private Text _text;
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
		private bool _useWholeNumber = true;
		public bool useWholeNumber
		{
			set
			{
				_useWholeNumber = value;
			}
			get
			{
				return _useWholeNumber;
			}
		}

		[SerializeField]
		private bool _useAnimation = false;
		public bool useAnimation
		{
			set
			{
				_useAnimation = value;
			}
			get
			{
				return _useAnimation;
			}
		}

		private float _value;

		private float _fixedValue;

		private string _format;

		[SerializeField]
		[Range(0.1f, 10f)]
		private float _duration = 1f;
		public float duration
		{
			set
			{
				_duration = value;
			}
			get
			{
				return _duration;
			}
		}

		private float _add = 0;

		public override CLUIType.UIType GetUiType()
		{
			return CLUIType.UIType.CLNumberLabel;
		}

        void Update()
        {
			if (!_useAnimation)
			{
				return;
			}

			// _add is zero until an animated SetValue computes a step, and the equality test stops
			// stepping once the clamp has landed on the target.
			if (_add == 0 || _value == _fixedValue)
			{
				return;
			}

			var delta = _fixedValue - _value;
			if (delta > 0)
			{
				_value += (_add < delta) ? _add : delta;
			}
			else
			{
				_value += (delta < _add) ? _add : delta;
			}

			UpdateValue();
        }

		public void SetValue(float value, string format = null)
		{
			_fixedValue = value;
			_format = format;
			if (_useAnimation)
			{
				// For example, duration 1 and a fixed timestep of 0.02 give count 50, so going
				// from 0 to 100 sets _add to 2 and reaches 100 after 50 Update calls.
				var count = (int)(_duration / Time.fixedDeltaTime);
				_add = (_fixedValue - _value) / count;
			}
			else
			{
				_value = value;
			}
			UpdateValue();
		}

		public float GetCurrentValue()
		{
			return _value;
		}

		public float GetFixedValue()
		{
			return _fixedValue;
		}

		public void FinishAnimation()
		{
			StopCoroutine("AnimateCoroutine");
			// Setting the current value to the target also makes Update return early, since it
			// stops stepping once the two values are equal.
			_value = _fixedValue;
			UpdateValue();
		}

		private IEnumerator AnimateCoroutine(float add)
		{
			while (true)
			{
				if (_value == _fixedValue)
				{
					break;
				}

				var delta = _fixedValue - _value;
				if (delta > 0)
				{
					_value += (add < delta) ? add : delta;
				}
				else
				{
					_value += (delta < add) ? add : delta;
				}
				UpdateValue();

				yield return new WaitForFixedUpdate();
			}
		}

		private void UpdateValue()
		{
			if (_text)
			{
				if (_useWholeNumber)
				{
					// The int cast truncates toward zero, so 2.7 shows as 2 and -2.7 as -2;
					// _format is ignored in this mode.
					_text.text = ((int)_value).ToString();
				}
				else
				{
					_text.text = (_format != null) ? _value.ToString(_format) : _value.ToString();
				}
			}
		}
    }
}
