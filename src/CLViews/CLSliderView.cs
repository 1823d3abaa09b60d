/*
 * Wraps a Unity Slider, passing direction, range, value, whole-number snapping and change
 * listeners straight to it. It also keeps background, fill and handle image views for outside
 * access. Every accessor uses _slider without a check, so it must be assigned first.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CLViews {
	public class CLSliderView : CLUIComponentView {
		[SerializeField] private UnityEngine.UI.Slider _slider;
		[SerializeField] private CLImageView _sliderBgImage;
		[SerializeField] private CLImageView _sliderFillImage;
		[SerializeField] private CLImageView _sliderHandleImage;

		public UnityEngine.UI.Slider slider {
			get {
				return _slider;
			}
			set {
				_slider = value;
			}
		}

		public CLImageView sliderBgImage {
			get {
				return _sliderBgImage;
			}
			set {
				_sliderBgImage = value;
			}
		}

		public CLImageView sliderFillImage {
			get {
				return _sliderFillImage;
			}
			set {
				_sliderFillImage = value;
			}
		}

		public CLImageView sliderHandleImage {
			get {
				return _sliderHandleImage;
			}
			set {
				_sliderHandleImage = value;
			}
		}

		private void Awake()
		{
		}

		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}

		public override CLUIType.UIType GetUiType() {
			return CLUIType.UIType.CLSlider;
		}

		public void SetDirection( UnityEngine.UI.Slider.Direction direction ) {
			_slider.direction = direction;
		}
		
		public UnityEngine.UI.Slider.Direction GetDirection() {
			return _slider.direction;
		}
		
		public void SetMax( float max ) {
			_slider.maxValue = max;
		}
		
		public float GetMax() {
			return _slider.maxValue;
		}
		
		public void SetMin( float min ) {
			_slider.minValue = min;
		}
		
		public float GetMin() {
			return _slider.minValue;
		}
		
		public void SetRange( float min, float max ) {
			_slider.minValue = min;
			_slider.maxValue = max;
		}
		
		public void SetValue( float v ) {
			_slider.value = v;
		}
		
		public float GetValue() {
			return _slider.value;
		}
		
		/// <summary>
		/// Unity maps the value into the 0 to 1 span between min and max: with min 0, max 200 and
		/// value 50, this returns 0.25.
		/// </summary>
		public float GetNormalizedValue() {
			return _slider.normalizedValue;
		}
		
		/// <summary>
		/// When this is on, the slider rounds its value to integers.
		/// </summary>
		public void SetWholeNumbers( bool wholeNumbers ) {
			_slider.wholeNumbers = wholeNumbers;
		}
		
		/// <summary>
		/// Replaces the whole event, which drops listeners added before, including any from
		/// AddOnValueChangedListener. The Add method below instead appends to whatever event is
		/// current.
		/// </summary>
		public void SetOnValueChangedListener( UnityEngine.UI.Slider.SliderEvent listener ) {
			_slider.onValueChanged = listener;
		}
		
		public void AddOnValueChangedListener( UnityEngine.Events.UnityAction<float> listener ) {
			_slider.onValueChanged.AddListener( listener );
		}
	}
}
