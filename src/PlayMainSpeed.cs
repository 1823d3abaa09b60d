/*
 * Note speed setting that loads the stored speed. Each arrow click plays a sound, steps the speed
 * by 0.5 within 1 to 10, shows and saves it, and pulses the label larger and back.
 */
using UnityEngine;
using System.Collections;

public class PlayMainSpeed : MonoBehaviour
{
	
	[SerializeField] private UILabel _speedLabel;
	
	[SerializeField] private BoxCollider _leftButtonCollider;
	[SerializeField] private BoxCollider _rightButtonCollider;
	
	
	private float _speed;
	
	public void SetUp()
	{
		_speed = DataManager.HiSpeed;
		_speedLabel.text = _speed.ToString();
	}
	
	public void OnClickSpeedPlusButtonCallBack()
	{
		MusicPlayer.Instance.PlaySe( ResourceNameConstants.CHANGESETTINGS );
		
		_speed += 0.5f;
		// Example: at 10, a plus click gives 10.5, which is clamped back to 10, so the value stays
		// the same but the sound and pulse still play.
		_speed = Mathf.Clamp(_speed, 1f, 10f);
		_speedLabel.text = _speed.ToString();
		TweenScaleTobig();
		
		DataManager.HiSpeed = _speed;
	}
	
	public void OnClickSpeedMinusButtonCallBack()
	{
		MusicPlayer.Instance.PlaySe( ResourceNameConstants.CHANGESETTINGS );
		
		_speed -= 0.5f;
		_speed = Mathf.Clamp(_speed, 1f, 10f);
		_speedLabel.text = _speed.ToString();
		TweenScaleTobig();
		
		DataManager.HiSpeed = _speed;
	}
	
	private void TweenScaleTobig()
	{
		var tweenScale = _speedLabel.GetComponent<TweenScale>();
		// Starts from the current scale, so a click during a pulse grows from wherever the label
		// is.
		tweenScale.from = _speedLabel.transform.localScale;
		tweenScale.to = new Vector3(1.1f, 1.1f, 1.1f);
		tweenScale.duration = 0.1f;
		tweenScale.delay = 0;
		tweenScale.ResetToBeginning();
		tweenScale.enabled = true;
		
		StartCoroutine("TweenScaleToSmall");
	}
	
	private IEnumerator TweenScaleToSmall()
	{
		// Waits out the 0.1-second grow, then shrinks using the duration and delay set above.
		yield return new WaitForSeconds(0.1f);
		
		var tweenScale = _speedLabel.GetComponent<TweenScale>();
		tweenScale.from = new Vector3(1.1f, 1.1f, 1.1f);
		tweenScale.to = new Vector3(1f, 1f, 1f);
		tweenScale.ResetToBeginning();
		tweenScale.enabled = true;
	}

  /// <summary>
  /// Disabling the colliders stops both arrows from receiving clicks.
  /// </summary>
  public void ArrowButtonsEnableFalse()
  {
    _leftButtonCollider.enabled = false;
    _rightButtonCollider.enabled = false;
  }
}
