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

	/// <summary>
	/// Setup starts half a second after the scene starts.
	/// </summary>
	IEnumerator StartDelay()
	{
		yield return new WaitForSeconds(0.5f);

		SetUpUserController.GetInstance().StartSetup();
	}

	public void OnSetupUserFinished()
	{
		// Moves to the tutorial on the first run and to home otherwise.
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
