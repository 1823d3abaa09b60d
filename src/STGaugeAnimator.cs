/*
 * Animates a CLGaugeView toward a target value one step per frame and raises events on every
 * change and on arrival. SetValueWithAnimation clamps the target to the gauge range and starts the
 * animation. Update then moves the current value by a fraction of the remaining distance, with a
 * minimum step, until it equals the target. OnValueChanged is the single place where listeners and
 * the gauge are updated, and subclasses override it to add display.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class OnValueChanged : UnityEvent<float>
{
}

/*! ゲージアニメーションを設定する
 */
[RequireComponent(typeof(CLViews.CLGaugeView))]
public class STGaugeAnimator : MonoBehaviour {


	protected CLViews.CLGaugeView _gauge;


	/// <summary>
	/// ＊目標のゲージ値
	/// </summary>
	private float _value;


	/// <summary>
	/// ＊ゲージを動かす速度
	/// </summary>
	[SerializeField,Range(1,99)]
	protected int _speed = 50;


	public int speed
	{
		set { _speed = value;}
		get { return _speed; }
	}


	public CLViews.CLGaugeView gauge
	{
		get { return _gauge; }
	}


	/// <summary>
	/// ＊目標のゲージ値が変化するとき呼び出されるリスナー
	/// </summary>
	[SerializeField]
	private OnValueChanged _onValueChanged = new OnValueChanged();


	/// <summary>
	/// アニメーションが終了したときに呼び出されるリスナー
	/// </summary>
	[SerializeField] UnityEvent _onAnimationFinished = new UnityEvent();


	/// <summary>
	/// ゲージアニメーションを完了しているかどうか
	/// </summary>
	private bool _animationFinish = true;


    void Awake() {
		_gauge = GetComponent<CLViews.CLGaugeView>();
		if (_gauge == null) {
			return;
		}
		// Starting the target at the gauge's current value means nothing moves until a new target
		// is set.
		_value = _gauge.GetValue();
	}


	void Start()
	{

	}

	/// <summary>
	/// ゲージ値をアニメーションにより変化させる
	/// </summary>
	void Update() {

		if (_gauge == null) {
			return;
		}

		if (_animationFinish) {
			return;
		}

		float animaValue = _gauge.GetValue();
		// The step is the remaining distance times _speed percent; e.g. current 20, target 80,
		// speed 50 gives a step of 30, so the gauge reads 50 after this frame.
		float difValue = (_value - animaValue) * _speed * 0.01f;
		float minDifValue;

		if (_gauge.slider.wholeNumbers) {
			minDifValue = 1;
		}
		else {
			minDifValue = _gauge.GetMax() * 0.01f;
		}
		// Steps below one unit (whole-number slider) or 1% of the max are raised to that size so
		// the easing does not creep toward the target forever; e.g. max 200 gives a minimum step
		// of 2.
		if (Mathf.Abs(difValue) < minDifValue) {
			difValue = (difValue < 0.0f) ? (-1.0f * minDifValue) : minDifValue;
		}
		animaValue += difValue;
		if (animaValue > _gauge.GetMax()) {
			animaValue = _gauge.GetMax();
		}
		else if (animaValue < _gauge.GetMin()) {
			animaValue = _gauge.GetMin();
		}

		// The minimum step can overshoot, so the value is clamped to the target; e.g. 79.5 toward
		// 80 with step 2 gives 81.5, clamped to 80. This exact assignment is what lets the
		// equality test below end the animation.
		if (difValue > 0) {
			animaValue = (animaValue > _value) ? _value : animaValue;
		}
		else {
			animaValue = (animaValue < _value) ? _value : animaValue;
		}

		OnValueChanged(animaValue);

		if (animaValue == _value) {
			_onAnimationFinished.Invoke();
			_animationFinish = true;
		}
	}


    /// <summary>
    /// ゲージを指定した値に変化させる
	/// アニメーション終了時にListonerに指定したイベントを実行する
    /// </summary>
	/// <param name="value">目標値</param>
	/// <param name="listener">アニメーションが終了したときに呼び出すメソッド</param>
	public void SetValueWithAnimation(float value, UnityAction listener=null)
	{
		_animationFinish = false;
		_value = value;
		if (_value > _gauge.GetMax()) {
			_value = _gauge.GetMax();
		}
		else if (_value < _gauge.GetMin()) {
			_value = _gauge.GetMin();
		}

		if (listener != null) {
			// A non-null listener replaces every finish listener, including those added with
			// AddOnAnimationFinishedListener; passing null keeps them.
			_onAnimationFinished.RemoveAllListeners();
			_onAnimationFinished.AddListener(listener);
		}

		// Already at the target: the finish event fires at once and Update has nothing to do.
		if (_value == _gauge.GetValue()) {
			_onAnimationFinished.Invoke();
			_animationFinish = true;
		}
	}


	/// <summary>
	/// ゲージ値が変化するイベントを追加する
	/// </summary>
	/// <param name="listener"></param>
	public void AddOnValueChangedListener(UnityAction<float> listener)
	{
		_onValueChanged.AddListener(listener);
	}


	/// <summary>
	/// ゲージ値が変化したときのイベント
	/// </summary>
	/// <param name="value"></param>
	protected virtual void OnValueChanged(float value)
	{
		_onValueChanged.Invoke(value);
		_gauge.SetValue(value);
	}


	/// <summary>
	/// ゲージを目標値まで即時に変化させる
	/// </summary>
	public virtual void FinishAnimation()
	{
		// Only the value is set here; _animationFinish is left as it is.
		OnValueChanged(_value);
	}


	/// <summary>
	/// アニメーションをフレーム途中で止める
	/// </summary>
	public virtual void StopAnimation()
	{
		// Leaves the gauge at its current value and raises no finish event.
		_animationFinish = true;
	}


    public void AddOnAnimationFinishedListener(UnityAction listener) 
    {
       _onAnimationFinished.AddListener(listener);
    }

    public void RemoveOnAnimationFinishedListener(UnityAction listener) 
    {
       _onAnimationFinished.RemoveListener(listener);
    }

    public void ClearOnAnimationFinishedListener() 
    {
        _onAnimationFinished.RemoveAllListeners();
    }
}
