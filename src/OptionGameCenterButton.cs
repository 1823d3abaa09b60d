/*
 * Hides its own GameObject in Start, so the button is inactive once Start has run. The click
 * callback logs analytics and shows the leaderboard UI.
 */
using UnityEngine;

public class OptionGameCenterButton : MonoBehaviour
{
	public void OnClickGameCenterButtonCallBack ()
	{
		Debug.Log ("OnClickGameCenterButtonCallBack");
		DataUtility.GoogleAnalyticsLogEvent (SceneNameConstants.LIST_SCENE, "OnClickButton", "GameCenter", 1);
		GameCenterUtils.ShowLeaderboardUI ();
	}

	void Start ()
	{
		gameObject.SetActive (false);
	}
}
