/*
 * Other settings panel with buttons that open external pages, the leaderboard UI, and the contact
 * and credit scenes. Guest users get the offline message instead of the contact scene. Both scenes
 * return through OnBack, which shows the main menu again and hides the back button.
 */
using UnityEngine;
using CLViews;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class STOtherSettingView : MonoBehaviour 
{
	[SerializeField]
	CLSimpleButtonView _gameCenterButton;

	void Start () {

	}

	public void OfficialTwitterButtonCallBack()
	{
		Application.OpenURL ("https://twitter.com/example_info?lang=ja");
	}

	public void OfficialFacebookButtonCallBack()
	{
		Application.OpenURL ("https://www.facebook.com/example.official/");
	}


	public void OpenGameCenter()
	{
		GameCenterUtils.ShowLeaderboardUI ();
	}
		
	public void OnContactButtonClick()
	{
		if (STPlayer.instance.isGuestUser) 
		{
			CLDialogController.Instance.ShowOkDialog(" ", "LOCALIZATION_OFFLINE_ERROR_MESSAGE");
		}
		else
		{
			STRootSceneManager.Instance.MoveContactScene (OnBack);
		}
	}

	public void OnCreditButtonClick()
	{
		STRootSceneManager.Instance.MoveCreditScene (OnBack);
	}

	private void OnBack(STIntent intent)
	{
		STRootSceneManager.Instance.SetMainMenuVisible (true);
		STRootSceneManager.Instance.ChangeActiveBackButton (false);
	}

}
