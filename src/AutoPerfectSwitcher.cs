/*
 * Copies the per-scene inspector flag into the game-wide static flag on Awake and whenever the
 * inspector value changes, logging each copy.
 */
using UnityEngine;

/// <summary>オートパーフェクトの状態を切り替える</summary>
public class AutoPerfectSwitcher : MonoBehaviour {

    //ゲーム全体でオートパーフェクトを操作する
	public static bool s_isAutoPerfect = false;

    //シーン単位でオートパーフェクトを操作する
	public bool _isAutoPerfect = true;
	
	void Awake () {
		Switch();
	}

	void OnValidate(){
		Switch();
	}

	private void Switch(){
		s_isAutoPerfect = _isAutoPerfect;
        Debug.Log("s_isAutoPerfect : " + s_isAutoPerfect);
	}

}
