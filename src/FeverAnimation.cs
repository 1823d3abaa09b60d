/*
 * Plays a fever effect after a delay. CallFeverAnimation starts a coroutine that waits waitTime
 * seconds, then rewinds and enables a scale tween, an alpha tween and a sprite animation, so all
 * three start together from their beginnings.
 */
using UnityEngine;
using System.Collections;

public class FeverAnimation : MonoBehaviour {

	//スケール用変数
	[SerializeField]
	private TweenScale tweenScale;

	//Aルファ用変数
	[SerializeField]
	private TweenAlpha tweenAlpha;

	//変なアニメーション用変数
	[SerializeField]
	private UI2DSpriteAnimation	spriteAnimation;
	
	public float waitTime = 1.0f;

	//外部から呼び出す用メソッド
	public void CallFeverAnimation() {
		StartCoroutine ("CallFeverAnimationCoroutine");
	}

	//アニメーションとまとめるためのコルーチン
	private IEnumerator CallFeverAnimationCoroutine() {
		yield return new WaitForSeconds(waitTime);

		//0にして再生
		tweenScale.ResetToBeginning ();
		tweenScale.enabled = true;

		//Alphaアニメーション
		tweenAlpha.ResetToBeginning ();
		tweenAlpha.enabled = true;

		//Rotationアニメーション
		spriteAnimation.ResetToBeginning ();
		spriteAnimation.enabled = true;
	}
}
