/*
 * Runs the network connection screen. On Start it hides the main menu and back button and plays
 * the background particle. After a 0.5 second delay it reads the scene loader's intent, and in
 * restore mode saves the backup username and cloud phrase to PlayerPrefs and sets the restore flag
 * before starting user setup. When setup finishes, OnSetupUserFinished moves to the tutorial on
 * the first run and to home otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class STNetworkConnectionSceneManager : STSceneController<STNetworkConnectionSceneManager>
{
	public override void Awake()
	{
		if (this != Instance)
		{
			GameObject.Destroy(this);
			return;
		}

		base.Awake();
	}

	// Use this for initialization
	void Start()
	{
		STRootSceneManager rsm = SingletonMonoBehaviour<STRootSceneManager>.Instance;
		rsm.SetMainMenuVisible(false);
		rsm.ChangeActiveBackButton(false);
		rsm.PlayMainBgParticle();

		StartCoroutine(StartDelay());
	}

	IEnumerator StartDelay()
	{
		yield return new WaitForSeconds(0.5f);

		// Restore mode comes with the intent of MoveNetWorkConnectionSceneWithRestore.
		STIntent intent = SingletonMonoBehaviour<STSceneLoader>.Instance.intent;
		// A null intent or a false restore flag skips the PlayerPrefs writes, and setup starts in
		// its current mode.
		if (intent != null && intent.GetBool(IntentConstants.IS_RESTORE_MODE))
		{
			PlayerPrefs.SetString(NetworkConstants.BACKUP_USERNAME, intent.GetString(IntentConstants.USER_NAME));
			PlayerPrefs.SetString(NetworkConstants.CLOUD_PHRASE, intent.GetString(IntentConstants.CLOUD_PHRASE));
			SetUpUserController.isRestoreMode = true;
		}
		SetUpUserController.GetInstance().StartSetup();
	}

	public void OnSetupUserFinished()
	{
		if (DataManager.IsFirstTutorial)
		{
			SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveTutorialScene();
		}
		else
		{
			SingletonMonoBehaviour<STRootSceneManager>.Instance.MoveHomeScene(false);
		}

	}
}
