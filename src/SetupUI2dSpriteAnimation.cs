/*
 * Loads a Resources sprite sheet into a UI2DSpriteAnimation's frames. It runs on enable or when
 * another class calls SetupSpriteAnimation. After assigning the frames the component disables
 * itself, so the load happens once unless something enables it again.
 */
using UnityEngine;

public class SetupUI2dSpriteAnimation : MonoBehaviour {

	[SerializeField]
	private UI2DSpriteAnimation _spriteAnimationComponent;

	[SerializeField]
	private string _filePath = string.Empty;

	[SerializeField]
	private string _prefix = string.Empty;

	[SerializeField]
	private bool _isSetOnEnable = true;//OnEnableで呼び出して良いか否か

	private void OnEnable()
	{
		if(_isSetOnEnable)
			SetupSpriteAnimation();
	}

	//他クラスからセットを行いたいときの処理
	public void SetupSpriteAnimation()
	{
		// These early returns leave the component enabled, so setup is tried again on the next
		// enable.
		if (_filePath.Equals (string.Empty)) 
		{
            Debug.Log("SetupUI2dSpriteAnimationでセットする画像のPathが設定されておりません : " + name, this.gameObject);
            return;
		}
		if (_spriteAnimationComponent == null) {
		   // If no component was assigned in the Inspector, falls back to a UI2DSpriteAnimation on
		   // the same GameObject.
		   _spriteAnimationComponent = this.GetComponent <UI2DSpriteAnimation> ();
		   if(_spriteAnimationComponent == null) {
					Debug.Log ("SetupUI2dSpriteAnimationがアタッチされていますが、UI2DSpriteAnimationがアタッチされていません：" + name, this.gameObject);
					return;
		   }
		}
			
		Sprite[] sprites;
		if (_prefix.Equals (string.Empty)) {
			sprites = SpriteLoader.LoadSpriteSheet (_filePath);
		} else {
			sprites = SpriteLoader.LoadSpriteSheet (_filePath, _prefix);
		}


		// An empty result is only logged. The empty array is still assigned, and the component
		// still disables itself.
		if (sprites.Length == 0) 
		{
			Debug.Log ("SetupUI2dSpriteAnimationで設定したFilePath先に画像がない可能性があります。正しくアニメーションが再生されない可能性があります", this.gameObject);
		}

		_spriteAnimationComponent.frames = sprites;

		//一回だけセットを行うので、UI2dSpriteAnimationへのセットが終わったらこのコンポーネントは無効にしておく
		this.enabled = false;
	}
}
