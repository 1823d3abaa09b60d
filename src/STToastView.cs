using UnityEngine;

/// <summary>
/// トーストボタンのSE再生を制御するコンポーネント
/// </summary>
public class STToastView : MonoBehaviour {
	
	/// <summary>
	/// SE再生
	/// </summary>
	public void PlaySE() {
		// Plays the toast sound effect; meant to be hooked to the toast button in the scene.
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.SE_TOAST);
	}
}
