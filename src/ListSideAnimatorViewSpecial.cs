/*
 * Fades the side panel's score, level, difficulty and rank widgets together and tints the score
 * effect sprite to match the current list type. Each fade drives the TweenAlpha already attached
 * to each widget. The fade-out reports back to ListSceneManager when it ends; the fade-in does
 * not.
 */
using UnityEngine;

public class ListSideAnimatorViewSpecial : MonoBehaviour
{
    [SerializeField]
    GameObject m_scoreLabel;
    [SerializeField]
    GameObject m_levelLabel;
    [SerializeField]
    GameObject m_difficultySprite;
    [SerializeField]
    GameObject m_rankSprite;

    [SerializeField]
    UI2DSprite m_listSideEffectScore;

    /// <summary>
    /// Index 0 is used for the Normal list and index 1 for the Another list, both at alpha 122 of
    /// 255.
    /// </summary>
    Color32[] m_listSidePanelEffectColors = {
        new Color32(155,175,234, 122),
        new Color32(186,137,212, 122)
    };

    void Start(){
        int index = 0;

        // Any list type other than Another falls back to the Normal colour.
        switch (DataManager.listType)
        {
            case DataManager.ListType.Normal:
                index = 0;
                break;
            case DataManager.ListType.Another:
                index = 1;
                break;
            default:
                index = 0;
                break;
        }

        m_listSideEffectScore.color = m_listSidePanelEffectColors[index];
    }

    public void FadeOutSideView()
    {
        // Tweens start from each widget's current alpha, so a fade that reverses midway continues
        // from where it is instead of jumping.
        float scoreFromValue = m_scoreLabel.GetComponent<UILabel>().alpha;
        float levelFromValue = m_levelLabel.GetComponent<UILabel>().alpha;
        float diffFromValue = m_difficultySprite.GetComponent<UISprite>().alpha;
        float rankFromValue = m_rankSprite.GetComponent<UISprite>().alpha;

        float toValue = 0.0f;
        float duration = 0.5f;
        float delay = 0.0f;

        var scoreTween = SetupTween(m_scoreLabel, scoreFromValue, toValue, duration, delay);
        var levelTween = SetupTween(m_levelLabel, levelFromValue, toValue, duration, delay);
        var diffTween = SetupTween(m_difficultySprite, diffFromValue, toValue, duration, delay);
        var rankTween = SetupTween(m_rankSprite, rankFromValue, toValue, duration, delay);

        // The callback is added as one-shot, so it runs once and repeated fade-outs do not stack
        // calls to ListSceneManager.
        EventDelegate.Add(rankTween.onFinished, delegate(){
            CallBackFadeOutAnimation();
        }, true);

        // The tweens are enabled only after all four are reset, so they start on the same frame.
        scoreTween.enabled = true;
        levelTween.enabled = true;
        diffTween.enabled = true;
        rankTween.enabled = true;
    }

    public void FadeInSideView()
    {
        float scoreFromValue = m_scoreLabel.GetComponent<UILabel>().alpha;
        float levelFromValue = m_levelLabel.GetComponent<UILabel>().alpha;
        float diffFromValue = m_difficultySprite.GetComponent<UISprite>().alpha;
        float rankFromValue = m_rankSprite.GetComponent<UISprite>().alpha;

        float toValue = 1.0f;
        float duration = 0.5f;
        float delay = 0.0f;

        var scoreTween = SetupTween(m_scoreLabel, scoreFromValue, toValue, duration, delay);
        var levelTween = SetupTween(m_levelLabel, levelFromValue, toValue, duration, delay);
        var diffTween = SetupTween(m_difficultySprite, diffFromValue, toValue, duration, delay);
        var rankTween = SetupTween(m_rankSprite, rankFromValue, toValue, duration, delay);

        scoreTween.enabled = true;
        levelTween.enabled = true;
        diffTween.enabled = true;
        rankTween.enabled = true;
    }

    /// <summary>
    /// Requires a TweenAlpha on obj. ResetToBeginning moves the tween back to its from value, and
    /// the caller enables it afterwards.
    /// </summary>
    TweenAlpha SetupTween(GameObject obj,float fromValue,float toValue,float duration,float delay)
    {
        TweenAlpha tween = obj.GetComponent<TweenAlpha>();
        tween.from = fromValue;
        tween.to = toValue;
        tween.duration = duration;
        tween.delay = delay;
        tween.ResetToBeginning();
        return tween;
    }

    public void ColorChangeScorePanelEffect()
    {
        var tweenColor = m_listSideEffectScore.GetComponent<TweenColor>();

        int index = 0;

        switch (DataManager.listType)
        {
            case DataManager.ListType.Normal:
                index = 0;
                break;
            case DataManager.ListType.Another:
                index = 1;
                break;
            default:
                index = 0;
                break;
        }

        // Starting from the tween's current value lets a colour change that is interrupted blend
        // smoothly toward the new target over one second.
        tweenColor.from = m_listSideEffectScore.GetComponent<TweenColor>().value;
        tweenColor.to = m_listSidePanelEffectColors[index];
        tweenColor.duration = 1.0f;
        tweenColor.delay = 0.0f;
        tweenColor.ResetToBeginning();
        tweenColor.enabled = true;
    }

    void CallBackFadeOutAnimation()
    {
        ListSceneManager.s_instance.CallBackListChangeFadeOutAnimation();
    }
}
