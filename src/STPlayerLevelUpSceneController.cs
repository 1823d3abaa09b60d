/*
 * Level-up overlay scene that shows the level from the static intent, falling back to 1, and plays
 * the level-up sound. A coroutine unloads the scene itself two seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using CLViews;
using uPools;

public class STPlayerLevelUpSceneController : STSceneController<STPlayerLevelUpSceneController> 
{
	/// <summary>
	/// Start reads the player level key from this shared static intent, so whatever it holds when
	/// the scene starts is the level shown.
	/// </summary>
	public static STIntent intent = new STIntent (string.Empty, true);

	[SerializeField]
	private CLNumberLabelView _rankText;

	public override void Awake()
	{
		STPlayerLevelUpSceneController stPlayerLevelUpSceneController = SingletonMonoBehaviour<STPlayerLevelUpSceneController>.Instance;
		if (this != stPlayerLevelUpSceneController)
		{
			UnityEngine.Object.Destroy (this);
		}
		else
		{
			base.Awake();
		}
	}

	void Start () 
	{
		_rankText.SetValue(intent.GetInt(IntentConstants.PLAYER_LEVEL, 1), null);
		StartCoroutine(RemoveDelay());
		PlaySE ();
	}

	private IEnumerator RemoveDelay()
	{
		yield return new WaitForSeconds(2f);
		SceneManager.UnloadSceneAsync(STSceneNameConstants.STPLAYER_LEVEL_UP_SCENE);
	}

	public void PlaySE()
	{
		//レベルアップ音
		STMusicPlayer.Instance.PlaySe(ResourceNameConstants.SE_PLAYER_LEVEL_UP2);
	}
}
