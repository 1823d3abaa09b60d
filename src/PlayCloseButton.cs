/*
 * Closes the play panel. It plays a back sound, fades the enclosing panel out and destroys it when
 * the fade ends, and resets the list-scene particles. For a daily challenge it also restores the
 * difficulty and list type saved before the challenge.
 */
using UnityEngine;

public class PlayCloseButton : MonoBehaviour
{
	public void OnClickPlayCloseButtonCallBack()
	{
	　　MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHBACKBUTTON);
	  var panel = UIPanel.Find(transform);

    var fadeUI = panel.GetComponent<TweenAlpha>();
    
    // Set replaces any existing finish callbacks, so only the destroy step runs.
    EventDelegate.Set(fadeUI.onFinished, OnFinishedTween);
    
    fadeUI.Play(false);

    ListSceneParticleManager.s_instance.PlayBackGroundParticle(true);
    ListSceneParticleManager.s_instance.PlayPlayPanelParticle(false);
    ListSceneParticleManager.s_instance.PlayAllPerfectParticle();


    if (DataManager.GetInstance().playData.isDailyChallenge)
    {
      DataManager.difficultyType = ChallengeDayMainView.beforeDifficultyType;
      DataManager.listType = ChallengeDayMainView.beforeListType;
    }
	}

	private void OnFinishedTween()
	{
    var panel = UIPanel.Find(transform);
    Destroy(panel.gameObject);
	}
}
