/*
 * Holds the working latency value for the adjustment footer. Fast and late buttons step it by
 * changeAmount within ±0.5 s, and the label is updated after each step. The update and finish
 * buttons pass the current value to JudgeAdjustManager, which also writes an accepted auto-adjust
 * average back through SetLatencySecondNum and SetLatencySecondLabel.
 */
using UnityEngine;

public class TouchAdjustFooter : MonoBehaviour {
	[SerializeField]
	private UILabel latencySecondLabel;
	[SerializeField]
	private float changeAmount = 0.01f;
	readonly private float maxLatencySecond = 0.5f;
	readonly private float minLatencySecond = -0.5f;

	private float latencySecondNum;


	void Start()
	{
		latencySecondNum = DataManager.MusicLatencySecond;
		Debug.Log ("startLatencySecondNum = " + latencySecondNum);
		SetLatencySecondLabel (latencySecondNum);
	}

	public void SetLatencySecondNum(float num)
	{
		latencySecondNum = num;
	}

	/// <summary>
	/// Formats to three decimals with "+" only for positive values and no rounding step here; 0.12
	/// shows "+0.120".
	/// </summary>
	public void SetLatencySecondLabel(float distance)
	{
		if(distance > 0) {
			latencySecondLabel.text = "+" + distance.ToString("F3");
		} else {
			latencySecondLabel.text = distance.ToString("F3");
		}
	}

	public void UpdateLatencySecondNum(float num)
	{
		latencySecondNum = num;
	}

	public void OnClickFastButton ()
	{
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
		latencySecondNum += changeAmount;
		// Clamped after each step; 0.495 + 0.01 gives 0.5, and any further press stays at 0.5.
		latencySecondNum = Mathf.Clamp (latencySecondNum, minLatencySecond, maxLatencySecond);
		SetLatencySecondLabel (latencySecondNum);
	}

	public void OnClickLateButton ()
	{
		MusicPlayer.Instance.PlaySe(ResourceNameConstants.CHANGESETTINGS);
		latencySecondNum -= changeAmount;
		latencySecondNum = Mathf.Clamp (latencySecondNum, minLatencySecond, maxLatencySecond);
		SetLatencySecondLabel (latencySecondNum);
	}

	public void OnClickFinishButtonCallBack ()
	{
		JudgeAdjustManager.Instance.OnClickFinishButtonCallBack (latencySecondNum);
		Debug.Log ("finish.LatencySecondNum = " + latencySecondNum);
	}

	public void OnClickUpdateButtonCallBack ()
	{
		JudgeAdjustManager.Instance.OnClickUpdateButtonCallBack (latencySecondNum);
		Debug.Log ("update.LatencySecondNum = " + latencySecondNum);
	}
}
