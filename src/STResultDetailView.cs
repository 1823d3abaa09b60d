/*
 * Displays the judgement counts of one play result and fades them in one after another. The
 * STPlayData overload unpacks combo, perfect, great, bad and miss into the int overload, which
 * writes each field. StartAnimation then starts one delayed fade coroutine per text field.
 */
using UnityEngine;
using System.Collections;
using CLViews;

public class STResultDetailView : MonoBehaviour 
{
	// ComboValueの取得, 設定
	public CLTextView ComboValue
	{
		get{ return _ComboValue; }
		set{ _ComboValue = value; }
	}
	[SerializeField] private CLTextView _ComboValue;

	// PerfectValueの取得, 設定
	public CLTextView PerfectValue
	{
		get{ return _PerfectValue; }
		set{ _PerfectValue = value; }
	}
	[SerializeField] private CLTextView _PerfectValue;

	// GreateValueの取得, 設定
	public CLTextView GreateValue
	{
		get{ return _GreateValue; }
		set{ _GreateValue = value; }
	}
	[SerializeField] private CLTextView _GreateValue;

	// BadValueの取得, 設定
	public CLTextView BadValue
	{
		get{ return _BadValue; }
		set{ _BadValue = value; }
	}
	[SerializeField] private CLTextView _BadValue;

	// MissValueの取得, 設定
	public CLTextView MissValue
	{
		get{ return _MissValue; }
		set{ _MissValue = value; }
	}
	[SerializeField] private CLTextView _MissValue;
    /// <summary>
    /// プレイ結果をセットする
    /// </summary>
    /// <param name="data">プレイ結果データ</param>
    public void Setup(STPlayData data)
	{
		// The int overload formats each count with D4, which pads with leading zeros to at least
		// four digits: 7 becomes 0007, while 12345 keeps all five digits.
		Setup(
			data.comboCount,
			data.perfectCount,
			data.greatCount,
			data.badCount,
			data.missCount
		);
	}

	/// <summary>
	/// プレイ結果をセットする
	/// </summary>
	/// <param name="combo">コンボ数</param>
	/// <param name="perfect">Perfect数</param>
	/// <param name="greate">Greate数</param>
	/// <param name="bad">Bad数</param>
	/// <param name="miss">Miss数</param>
	public void Setup(int combo, int perfect, int greate, int bad, int miss)
	{
		// 設定
		_ComboValue.SetText( combo.ToString("D4") );
		_PerfectValue.SetText( perfect.ToString("D4") );
        _GreateValue.SetText( greate.ToString("D4") );
		_BadValue.SetText( bad.ToString("D4") );
		_MissValue.SetText( miss.ToString("D4") );
	}

	/// <summary>
	/// アニメーションの開始をする
	/// </summary>
	public void StartAnimation()
	{
		// Each field waits 0.1 s longer than the one before, so combo fades in 1.0 s after this
		// call and miss after 1.4 s. The five coroutines run independently on this MonoBehaviour.
		StartCoroutine(PlayAnimationDelay(1.0f,_ComboValue));
		StartCoroutine(PlayAnimationDelay(1.1f,_PerfectValue));
		StartCoroutine(PlayAnimationDelay(1.2f,_GreateValue));
		StartCoroutine(PlayAnimationDelay(1.3f,_BadValue));
		StartCoroutine(PlayAnimationDelay(1.4f,_MissValue));
	}
	
	private IEnumerator PlayAnimationDelay(float seconds, CLUIComponentView ui)
	{
		// After the wait the field plays its "FadeIn" animation; any CLUIComponentView can be
		// passed, which is how the CLTextView fields are accepted.
		yield return new WaitForSeconds(seconds);
		ui.PlayAnimation("FadeIn");
	}
}
