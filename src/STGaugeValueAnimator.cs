/*
 * Gauge animator that also writes each animated value, truncated to an integer, to one text view
 * and the gauge's fill as a percentage to another, each only when assigned.
 */
using System;
using UnityEngine;
using CLViews;

/// <summary>
/// ゲージの数値をアニメーションで表示するスクリプト
/// </summary>
public class STGaugeValueAnimator : STGaugeAnimator {


	/// <summary>
	/// アニメーション中に値が変更されると数値を変更するテキストビュー
	/// </summary>
	[SerializeField]
	private CLViews.CLTextView _valueText;


	/// <summary>
	/// アニメーション中に値が変更されたらパーセントの数値を変更するテキストビュー。
	/// nullの場合はパーセントを表示しない
	/// </summary>
	[SerializeField]
	private CLViews.CLTextView _percentText;


	/// <summary>
	/// PercentTextに表示するフォーマットを指定する
	/// </summary>
	[SerializeField]
	private String _percentFormat = "";


	protected override void OnValueChanged(float value)
	{
		base.OnValueChanged(value);
		if (_valueText) {
			_valueText.SetText(((int)value).ToString());
		}
		if (_percentText) {
			// An empty format shows the percentage truncated, e.g. 0.537 gives "53%"; a format
			// such as "F1" gives "53.7%".
			if (_percentFormat.Length > 0) {
				_percentText.SetText((_gauge.GetNormalizedValue() * 100).ToString(_percentFormat) + "%");
			}
			else {
				_percentText.SetText(((int)(_gauge.GetNormalizedValue() * 100)).ToString() + "%");
			}
		}
	}

}
