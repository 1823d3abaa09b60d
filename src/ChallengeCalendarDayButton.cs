/*
 * Represents one calendar day cell. Each SetUp method first hides every state sprite through
 * DisableSprites, then shows one state: not played, plain day number, top-three medal, top-100
 * flare or outside-100 back, labelled from dailyChallengeResultModel. A click passes that model to
 * the shared static ranking view, which must be assigned before any click.
 */
using UnityEngine;

public class ChallengeCalendarDayButton : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite _flareSpriteWithin3rd;

    [SerializeField]
    private UI2DSprite _rankingSpriteWithin3rd;

    [SerializeField]
    private UI2DSprite _flareSpriteWithin100th;

    [SerializeField]
    private UILabel _rankingLabelWithin100th;

    [SerializeField]
    private UI2DSprite _backSpriteOutSide100th;

    [SerializeField]
    private UILabel _rankingLabelOutSide100th;

    [SerializeField]
    private UI2DSprite _backSpriteNotPlay;

    [SerializeField]
    private GameObject _rankAnimation;


    /// <summary>
    /// Shared by all cells and assigned by ChallengeCalendarMainView.Start;
    /// OnClickChallengeCalendarDayButtonCallBack dereferences it.
    /// </summary>
    public static ChallengeRankingView s_challengeRankingView;

    // Initialize Memebers
    [System.NonSerialized]
    public DailyChallengeResultModel dailyChallengeResultModel = new DailyChallengeResultModel();

    public void SetUpShowedSprite()
    {
        DisableSprites();
        _backSpriteNotPlay.gameObject.SetActive(true);
    }

    public void SetUpNotShowedSprite(int day)
    {
        DisableSprites();
        _backSpriteOutSide100th.gameObject.SetActive(true);
        // Shows the day number in the outside-100 label; for example, day 5 gives "Day5".
        _rankingLabelOutSide100th.text = "Day" + day.ToString("");
    }

    public void SetUpWithin3rd(Sprite flareSprite, Sprite rankingSprite)
    {
        DisableSprites();
        _flareSpriteWithin3rd.gameObject.SetActive(true);
        _flareSpriteWithin3rd.sprite2D = flareSprite;
        _flareSpriteWithin3rd.MakePixelPerfect();
        _rankingSpriteWithin3rd.sprite2D = rankingSprite;
        _rankingSpriteWithin3rd.MakePixelPerfect();
    }

    public void SetUpWithin100th(Sprite sprite)
    {
        DisableSprites();
        _flareSpriteWithin100th.gameObject.SetActive(true);
        _flareSpriteWithin100th.sprite2D = sprite;
        _flareSpriteWithin100th.MakePixelPerfect();
        // Reads userRanking from the model, so the model must be assigned before this call, as
        // SetUpShowedDate does.
        _rankingLabelWithin100th.text = ToRanking(dailyChallengeResultModel.userRanking);
    }

    public void SetUpOutSide100th(Sprite sprite)
    {
        DisableSprites();
        _backSpriteOutSide100th.gameObject.SetActive(true);
        _backSpriteOutSide100th.sprite2D = sprite;
        _backSpriteOutSide100th.MakePixelPerfect();
        _rankingLabelOutSide100th.text = ToRanking(dailyChallengeResultModel.userRanking);
    }

    private void DisableSprites()
    {
        _flareSpriteWithin3rd.gameObject.SetActive(false);
        _flareSpriteWithin100th.gameObject.SetActive(false);
        _backSpriteOutSide100th.gameObject.SetActive(false);
        _backSpriteNotPlay.gameObject.SetActive(false);
        // Also hides the rank animation, so every re-setup starts with it hidden.
        _rankAnimation.SetActive(false);
    }

    public void PlayRankAnimation()
    {
        // Invoke finds the method by its name, so this string must match PlayRankAnimationInvoke;
        // the animation appears 0.8 seconds later.
        Invoke("PlayRankAnimationInvoke", 0.8f);
    }

    private void PlayRankAnimationInvoke()
    {
        _rankAnimation.SetActive(true);
    }

    public void OnClickChallengeCalendarDayButtonCallBack()
    {
        s_challengeRankingView.SetUp(dailyChallengeResultModel);
    }

    private string ToRanking(int ranking)
    {
        // Ranking 0 shows the localized aggregate text instead of a number. Any other value gets
        // "th"; for example, 42 gives "42th " with a trailing space.
        switch (ranking)
        {
            case 0:       
                return Localization.Get("LOCALIZATION_CHALLENGE_RANKING_AGGREGATE");     
            default:  
                return ranking + "th ";
        }

    }
}
