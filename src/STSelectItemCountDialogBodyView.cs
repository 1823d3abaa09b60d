/*
 * Dialog body where the user picks a count with a selector and sees a parameter's value before and
 * after that count is applied. Setup stores the base value, conversion rate and unit text,
 * configures the counter, subscribes OnCountChange and calls it once so the texts are filled right
 * away. Every count change recomputes value and forwards the count to one optional callback.
 */
using CLViews;
using UnityEngine;

/// <summary>
/// アイテムを消費する使用回数や、
/// 消費アイテムの数を指定して(購入の数量指定)ダイアログ
/// </summary>
public class STSelectItemCountDialogBodyView : MonoBehaviour
{
	[SerializeField] private CLTextView _messageText;
	[SerializeField] private STItemCountSelectorView _counter;

	[SerializeField] private CLTextView _parameterLabel;

	[SerializeField] private CLTextView _beforeText;
	[SerializeField] private CLTextView _afterText;

	private UnityEngine.Events.UnityAction<int> _countChangeAction;

	private int    _baseValue;
	private int    _value;
	private float  _convertRate = 1.0f;
	private string _unitText = string.Empty;

	public int value
	{
		set { _value = value;}
		get { return _value;}
	}

	public int count
	{
		// With no counter assigned the count reads as 0.
		get { 
			if (_counter == null) {
				return 0;
			}
			return _counter.currentCount;
		}
	}


	public CLTextView MessageText
	{
		get { return _messageText; }
	}
	

	public CLTextView ParameterLabel
	{
		get { return _parameterLabel; }
	}

	private void Start()
	{
       
	}

	/// <summary>
	/// データを渡して内容を設定する
	/// </summary>
	/// <param name="message"></param>
	/// <param name="itemId"></param>
	/// <param name="parameterText"></param>
	/// <param name="convertRate"></param>
	/// <param name="baseValue"></param>
	/// <param name="minCount"></param>
	/// <param name="maxCount"></param>
	/// <param name="countStep"></param>
	/// <param name="unitText"></param>
	public void Setup(string message, int itemId, string parameterText, float convertRate, int baseValue = 0, int minCount = -1, int maxCount = -1, int countStep = 1, string unitText = "")
	{
		// The message object is activated only when text is given; otherwise its active state
		// stays as set in the prefab.
		if (!string.IsNullOrEmpty(message)) {
			_messageText.gameObject.SetActive(true);
			_messageText.SetText(message);
		}
		_baseValue = baseValue;
		_convertRate = convertRate;
		_unitText = unitText;

		_parameterLabel.SetText(parameterText);

		_counter.Setup(itemId, minCount, maxCount, countStep);
		_counter.SetOnValueChangedListener(OnCountChange);

		OnCountChange(_counter.currentCount);
	}

	/// <summary>
	/// 数値が変わったときの処理
	/// </summary>
	/// <param name="count"></param>
	private void OnCountChange(int count)
	{
		// The converted amount is truncated toward zero; e.g. base 100, count 3, rate 1.5 gives
		// 100 + (int)4.5 = 104.
		_value = _baseValue + (int)(count * _convertRate);
		_beforeText.SetText(_baseValue.ToString() + _unitText);
		_afterText.SetText(_value.ToString() +_unitText);

		if (_countChangeAction != null) {
			_countChangeAction(count);
		}
	}

	//! 数値変更時のコールバックを登録する
	public void SetOnCountChangeCallBack(UnityEngine.Events.UnityAction<int> callback)
	{
		// Only one callback is held, and a new one replaces the old. Register it before Setup to
		// receive the initial call Setup makes.
		_countChangeAction = callback;
	}
}
