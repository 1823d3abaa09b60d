using UnityEngine;


/// <summary>
/// ゲームシーン専用背景エフェクト管理クラス
/// retry時の初期化もすべてこのシーンでやる<ゲーム中のエフェクトを手動で書いているため>
/// </summary>
public class GameSceneBackgroundEffectManager : MonoBehaviour
{
	/// <summary>
	/// Held per component rather than static, so each instance only ever sees itself.
	/// </summary>
	private GameSceneBackgroundEffectManager _instance;
	public GameSceneBackgroundEffectManager instance{

		get{return this._instance;}
	}
		
	void Awake()
	{
		if (this._instance == null) {
			this._instance = this;
		}
	}

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	// Call at destroy scene
	void OnDestroy()
	{
		// Clears the reference on destroy so a later scene assigns a fresh one in Awake.
		_instance = null;
	}
}
