/*
 * Fills the play panel header for the chosen song. Title, composer, length and BPM are set
 * directly, and the best score counts up from its shown value to the stored high score. The level
 * and rank badge fade and slide out, are swapped while hidden, then fade back in. The fade-in
 * reuses the tween components set up by the fade-out, so their duration and delay carry over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayHeaderView : MonoBehaviour
{
	
	[SerializeField] private UILabel _musciTitleLabel;
	[SerializeField] private UILabel _composerLabel;
	[SerializeField] private UILabel _bestScoreLabel;
	[SerializeField] private UILabel _levelLabel;
	[SerializeField] private UISprite _rankSprite;
	[SerializeField] private UILabel _lengthLabel;
	[SerializeField] private UILabel _BPMLabel;
	[SerializeField] private GameObject _allPerfectEffect;
	[SerializeField] private GameObject _fullComboEffect;


    private bool _isCountUpAnimation;
    private float _countUpAnimationRate;


    public void SetUp( Music data )
    {
        _musciTitleLabel.text = data.name;
        _composerLabel.text = Author.GetDataWithId( data.author ).name;

        // Looks up the chart for the globally selected difficulty, then the player's record for
        // that chart; its high score drives the count-up.
        var score = data.GetScoreData(DataManager.difficultyType);
        var userScore = UserScore.GetDataWithScoreId( score.id );

        StartCoroutine("CountUpAnimation", userScore.hiScore);

        AnimationFadeOutLavelAndRank(score);
        
        _lengthLabel.text = "Length " + data.GetMusicLength();
        _BPMLabel.text = "BPM " + data.bpm;
    }

    private IEnumerator CountUpAnimation( int toScore )
    {
        _isCountUpAnimation = true;

        // The label must already hold an integer, such as a previously shown seven-digit score, or
        // Parse throws.
        int fromScore = int.Parse( _bestScoreLabel.text );

        float deltaTime = 0f;

        const float COUNT_UP_ANIMATION_TIME = 0.4f;

        // The label is drawn before the rate is updated, so the first frame shows the start value.
        // The loop exits once elapsed time passes 0.4 seconds and the rate exceeds 1.
        while( _countUpAnimationRate <= 1f )
        {
            // Example: from 1000 to 5000 at rate 0.5 gives 3000, shown as "0003000" by the
            // seven-digit pad.
            _bestScoreLabel.text = ( (int)Mathf.Lerp( (float)fromScore, (float)toScore, _countUpAnimationRate ) ).ToString( "D7" );

            _countUpAnimationRate = deltaTime / COUNT_UP_ANIMATION_TIME;

            deltaTime += Time.deltaTime;

            yield return null;
        }

        // Sets the exact target, since the last loop frame can stop short of it, and resets the
        // rate so the next run starts at zero.
        _bestScoreLabel.text = toScore.ToString( "D7" );
        _countUpAnimationRate = 0f;
        _isCountUpAnimation = false;

    }
    
    
    private void AnimationFadeOutLavelAndRank(Score score)
    {
      var tweenPos = _levelLabel.GetComponent<TweenPosition>();
      tweenPos.from = _levelLabel.transform.localPosition;
      // Slides the level label down to y -114 while it fades out over 0.2 seconds.
      tweenPos.to = new Vector3(_levelLabel.transform.localPosition.x, -114f, _levelLabel.transform.localPosition.z);
      tweenPos.delay = 0;
      tweenPos.duration = 0.2f;
      tweenPos.ResetToBeginning();
      tweenPos.enabled = true;

      var tweenAlpha = _levelLabel.GetComponent<TweenAlpha>();
      tweenAlpha.from = 1f;
      tweenAlpha.to = 0f;
      tweenAlpha.delay = 0f;
      tweenAlpha.duration = 0.2f;
      tweenAlpha.ResetToBeginning();
      tweenAlpha.enabled = true;
      
      var rankTweenAlpha = _rankSprite.GetComponent<TweenAlpha>();
      rankTweenAlpha.from = 1f;
      rankTweenAlpha.to = 0f;
      rankTweenAlpha.delay = 0f;
      rankTweenAlpha.duration = 0.2f;
      rankTweenAlpha.ResetToBeginning();
      rankTweenAlpha.enabled = true;    

      StartCoroutine("AnimationFadeInLabelAndRank", score);
    }
    
    private IEnumerator AnimationFadeInLabelAndRank(Score score)
    {
      // Waits out the 0.2-second fade-out, so the new level and rank are swapped in while they are
      // invisible.
      yield return new WaitForSeconds(0.2f);
      
      _levelLabel.text = score.level.ToString();
      SetUpRankLabel( UserScore.GetDataWithScoreId(score.id) );
      
      var tweenAlpha = _levelLabel.GetComponent<TweenAlpha>();
      tweenAlpha.from = 0f;
      tweenAlpha.to = 1f;
      tweenAlpha.ResetToBeginning();
      tweenAlpha.enabled = true;

      var tweenPos = _levelLabel.GetComponent<TweenPosition>();
      // Moves from y -94 down to -104, using the duration and zero delay left by the fade-out.
      tweenPos.from = new Vector3(_levelLabel.transform.localPosition.x, -94, _levelLabel.transform.localPosition.z);
      tweenPos.to = new Vector3(_levelLabel.transform.localPosition.x, -104, _levelLabel.transform.localPosition.z);
      tweenPos.enabled = true;
      tweenPos.ResetToBeginning();
      
      
      var rankTweenAlpha = _rankSprite.GetComponent<TweenAlpha>();
      rankTweenAlpha.from = 0f;
      rankTweenAlpha.to = 1f;
      rankTweenAlpha.ResetToBeginning();
      rankTweenAlpha.enabled = true;   
      
    }
    
    
    /**
   * 上位タブでのRank、FC、APを設定する
   **/
  private void SetUpRankLabel( UserScore userScore )
  {
    // Both effects are hidden first, so only the one matching the current record is shown below.
    _fullComboEffect.SetActive(false);
    _allPerfectEffect.SetActive(false);
    
    var rankSprite = _rankSprite.GetComponent<UISprite>();
    rankSprite.enabled = true;
    
    var hiRank = userScore.hiRank;
    var spriteName = string.Empty;
    var upOffsetYAssignedSpriteScale = 0.4f;

    // Ranks S to C use their own sprites at scale 0.4, and D uses the fail sprite at 0.5. An empty
    // or null rank hides the sprite, and any other string leaves the name empty at scale 0.4.
    switch (hiRank)
    {
      case "S" : spriteName = SpriteNameConstants.utility_ranks;
        break;
      case "A" : spriteName = SpriteNameConstants.utility_ranka;
        break;
      case "B" : spriteName = SpriteNameConstants.utility_rankb;
        break;
      case "C" : spriteName = SpriteNameConstants.utility_rankc;
        break;
      case "D" : spriteName = SpriteNameConstants.utility_rankfail;
        upOffsetYAssignedSpriteScale = 0.5f;
        break;
      case ""  : spriteName = SpriteNameConstants.utility_rankfail;
        rankSprite.enabled = false;
        upOffsetYAssignedSpriteScale = 0.5f;
        break;
      case null: spriteName = SpriteNameConstants.utility_rankfail;
        rankSprite.enabled = false;
        upOffsetYAssignedSpriteScale = 0.5f;
        break;
    }
    
    //フルコンもしくはオールパーフェクト情報を随時更新する
    if( userScore.isAllPerfect ) {
      // All perfect wins over full combo and replaces the rank sprite; both use scale 0.55.
      spriteName = SpriteNameConstants.utility_allperfect;
      _allPerfectEffect.SetActive(true);
      _allPerfectEffect.GetComponent<AllPerfectAnimation>().ResetToBeginning();
      upOffsetYAssignedSpriteScale = 0.55f;
    }
    else if( userScore.isFullCombo ) {
      spriteName = SpriteNameConstants.utility_fullcombo;
      _fullComboEffect.SetActive(true);
      upOffsetYAssignedSpriteScale = 0.55f;
    }
    
    _rankSprite.spriteName = spriteName;
    // Sizes the widget to the sprite's pixel size; scale and position are set afterwards so they
    // are not overridden.
    _rankSprite.MakePixelPerfect();
    
    _rankSprite.transform.localScale = new Vector3( upOffsetYAssignedSpriteScale, upOffsetYAssignedSpriteScale, upOffsetYAssignedSpriteScale ); //特殊な画像サイズを補正する処理
    _rankSprite.transform.localPosition = new Vector3(252f, -10f, 0f);
    // The D badge sits 4.5 units lower than the others.
    if (hiRank == "D"){_rankSprite.transform.localPosition = new Vector3(252f, -14.5f, 0f);}

  }

  void OnDestroy()
  {
    _musciTitleLabel = null;
    _composerLabel = null;
    _bestScoreLabel = null;
    _levelLabel = null;
    _rankSprite = null;
    _lengthLabel = null;
    _BPMLabel = null;
  }

}
