/*
 * One difficulty button. Selecting it whitens its label and plays the scale tween forward, and
 * deselecting dims the label to half opacity and plays it back. A click sets the global difficulty
 * and refreshes the list and play views.
 */
using UnityEngine;

public class PlayMainDifficultyButton : MonoBehaviour
{
	public string difficulty;
	[SerializeField] private UI2DSprite _difficultLabelSprite;
	private TweenScale _tweenScale;

	
	private Color _unSelectColor = new Color(255f / 255f, 255f / 255f, 255f / 255f, 0.5f);
  private readonly float _tweenTime = 0.3f;
	
	
	
	public void SetUpUnSelectedButton()
	{
	　　_difficultLabelSprite.color = _unSelectColor;
	　　PlaySelectedTween(false);
	}
	
	public void SetUpSelectedButton()
	{
	　　_difficultLabelSprite.color = Color.white;
	　　PlaySelectedTween(true);
	}

  private void PlaySelectedTween(bool forward)
  {
    if (_tweenScale == null)
    {
      // Fetched on first use and given its 0.3-second duration once.
      _tweenScale = GetComponent<TweenScale>();
      _tweenScale.duration = _tweenTime;
    }

    _tweenScale.Play(forward);
  }
		
  public void OnClickDifficultyButtonCallBack()
  {
    // Clicks are ignored during a daily challenge or after Play has been pressed on the enclosing
    // panel, which must carry a PlayPanelView.
    if (DataManager.GetInstance().playData.isDailyChallenge)
    {
      return;
    }
    
    var playPanel = UIPanel.Find(transform).GetComponent<PlayPanelView>();
    if (playPanel.GetIsOnClickPlayButton)
    {
      return;
    }

    DataManager.difficultyType = difficulty;
    MusicPlayer.Instance.PlaySe(ResourceNameConstants.PUSHCHANGEDIFFICULTYBUTTON);
    ListSceneManager.s_instance.OnUpdateListViewExcepetAllPerfectParticle();
    playPanel.OnUpdatePlayView();
  }
}
