/*
 * Flips its sprite vertically when it sits left of its parent's origin each time it is enabled,
 * and replays by switching its object off and on.
 */
using UnityEngine;

public class GuidTapEffect : MonoBehaviour {
	[SerializeField] private Animator player;
	
	/// アニメーターのハッシュ化されたステート
	private static readonly int stateHash = Animator.StringToHash("GuidTapEffectTop");

	[SerializeField] private SpriteRenderer sprite;
	
	/// ゲームオブジェクトがアクティブになったとき
	void OnEnable () {
		SetUp ();
	}
	
	/// ゲームオブジェクトが非アクティブになったとき
	void Disable () {
		ShutDown ();
	}
	
	/// セットアップ
	void SetUp () {
		
		if (transform.localPosition.x < 0) {
			sprite.flipY = true;
		} else {
			sprite.flipY = false;
		}

	}
	
	/// シャットダウン
	void ShutDown () {
	}
	
	/// エフェクトの再生
	public void PlayEffect () {


		// Deactivating first makes the following SetActive(true) run OnEnable again, even when the
		// object is already shown.
		if (this.gameObject.activeInHierarchy) {
			gameObject.SetActive(false);
		}

		gameObject.SetActive(true);
	}
}
