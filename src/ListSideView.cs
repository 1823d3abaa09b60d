/*
 * Fills the list scene's side panel for a music entry at the current difficulty: difficulty
 * sprite, rank or clear badge, hi score and level. SetUp writes everything at once.
 * SetUpWithAnimation counts the score up, pops the level label, and fades the rank sprite out and
 * back in. Fades and the score-panel tint are handed to ListSideAnimatorViewSpecial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(ListSideAnimatorViewSpecial))]
public class ListSideView : MonoBehaviour
{
    [SerializeField]UISprite _rankSprite;
    [SerializeField]UISprite _difficultySprite;
    [SerializeField]UILabel _scoreLabel;
    [SerializeField]UILabel _levelLabel;
    [SerializeField]UILabel _animationLevelLabel;
    [SerializeField]GameObject _allPerfectEffect;
    [SerializeField]GameObject _fullComboEffect;

    /// <summary>
    /// These tween references are looked up and configured on first use, then reused.
    /// </summary>
    private TweenAlpha _rankTweenAlpha;
    private TweenScale _levelTweenScale;
    private TweenAlpha _levelTweenAlpha;

    bool _isCountUpAnimation;

    [SerializeField]ListSideAnimatorViewSpecial _sideAnimatorView;

    public void CacheRankEffectSprites()
    {
        _allPerfectEffect.SetActive(false);
        _fullComboEffect.SetActive(false);
    }

    public void SetUp(Music data)
    {
        // Score data is chosen by the current DataManager.difficultyType, and the user's record is
        // then looked up by that score's id.
        var score = data.GetScoreData(DataManager.difficultyType);
        var userScore = UserScore.GetDataWithScoreId(score.id);

        SetUpDifficultySprite(score.difficulty);
        SetUpRankLabel(userScore);
        // "D7" pads to seven digits, so 12345 shows as "0012345".
        _scoreLabel.text = userScore.hiScore.ToString("D7");
        _levelLabel.text = score.level.ToString();
        _animationLevelLabel.text = score.level.ToString();
    }

    public void SetUpWithAnimation(Music data)
    {
        var score = data.GetScoreData(DataManager.difficultyType);
        var userScore = UserScore.GetDataWithScoreId(score.id);

        SetUpDifficultySprite(score.difficulty);
        StartCoroutine(SetUpScoreLabelWithAnimation(userScore.hiScore));
        SetUpLevelLabelWithAnimation(score.level);
        SetUpRankSpriteWithAnimation(userScore);
    }

    /// <summary>
    /// Counts the label from its current number to toScore over about 0.4 seconds, updating once
    /// per frame.
    /// </summary>
    IEnumerator SetUpScoreLabelWithAnimation(int toScore){
        _isCountUpAnimation = true;

        // The start value is parsed from the label, so the label must already hold an integer,
        // which SetUp or an earlier count-up provides.
        var fromScore = int.Parse(_scoreLabel.text);
        float deltaTime = 0.0f;
        float _countUpAnimationRate = 0.0f;

        // The rate is elapsed time divided by 0.4. For example, from 1000 to 5000 at 0.2 s the
        // rate is 0.5 and the label shows "0003000".
        while(_countUpAnimationRate <= 1.0f){
            _scoreLabel.text = ((int)Mathf.Lerp((float)fromScore,(float)toScore,_countUpAnimationRate)).ToString("D7");
            _countUpAnimationRate = deltaTime / 0.4f;
            deltaTime += Time.deltaTime;
            yield return null;
        }

        _countUpAnimationRate = 0.0f;
        // The last frame inside the loop can stop short of the target, so the exact value is
        // written once the loop ends.
        _scoreLabel.text = toScore.ToString("D7");
        _isCountUpAnimation = false;
    }

    /// <summary>
    /// The overlay label scales and fades from 1 to 0 over 0.4 seconds, while the base label shows
    /// the new level at once.
    /// </summary>
    void SetUpLevelLabelWithAnimation(int level)
    {
        if(_levelTweenScale == null)
        {
            _levelTweenScale = _animationLevelLabel.GetComponent<TweenScale>();
            _levelTweenScale.delay = 0.0f;
            _levelTweenScale.duration = 0.4f;
        }

        _levelTweenScale.enabled = true;
        _levelTweenScale.ResetToBeginning();

        if(_levelTweenAlpha == null)
        {
            _levelTweenAlpha = _animationLevelLabel.GetComponent<TweenAlpha>();
            _levelTweenAlpha.ResetToBeginning();
            _levelTweenAlpha.from = 1.0f;
            _levelTweenAlpha.to = 0.0f;
            _levelTweenAlpha.delay = 0.0f;
            _levelTweenAlpha.duration = 0.4f;
        }

        _levelLabel.text = level.ToString();
        _animationLevelLabel.text = level.ToString();

        _levelTweenAlpha.enabled = true;
        _levelTweenAlpha.ResetToBeginning();
    }

    void SetUpRankSpriteWithAnimation(UserScore userScore){

        // The rank tween fades the sprite out over 0.2 seconds and is configured only on the first
        // call.
        if(_rankTweenAlpha == null){
            _rankTweenAlpha = _rankSprite.GetComponent<TweenAlpha>();
            _levelTweenAlpha.ResetToBeginning();
            _rankTweenAlpha.from = 1.0f;
            _rankTweenAlpha.to = 0.0f;

            _rankTweenAlpha.delay = 0.0f;
            _rankTweenAlpha.duration = 0.2f;
        }

        // When the fade-out ends, the new rank is applied and the same tween is played in reverse
        // to fade the sprite back in. Because the callback is one-shot, the reverse play does not
        // trigger it again.
        EventDelegate.Add(_rankTweenAlpha.onFinished,delegate {
            SetUpRankLabel(userScore);
            ListSceneParticleManager.s_instance.PlayAllPerfectParticle();
            _rankTweenAlpha.Play(false);
        },true);
        _rankTweenAlpha.Play(true);
    }

    /// <summary>
    /// Maps the codes E, N, H and EH to sprite names. Any other code leaves the name empty.
    /// </summary>
    void SetUpDifficultySprite(string difficulty){
        string spriteName = string.Empty;
        bool hideSprite = false;

        switch (difficulty) {
            case "E":
                spriteName = "list_side_img_easy";
                break;
            case "N":
                spriteName = "list_side_img_normal";
                break;
            case "H":
                spriteName = "list_side_img_hard";
                break;
            case "EH":
                spriteName = "list_side_img_extrahard";
                break;
        }

        // In the Another list the difficulty sprite is always hidden, whatever the code.
        if (DataManager.listType == DataManager.ListType.Another) {
            spriteName = string.Empty;
            hideSprite = true;
        }

        if (hideSprite) {
            _difficultySprite.enabled = false;
        } else {
            _difficultySprite.enabled = true;
        }

        _difficultySprite.spriteName = spriteName;
        // MakePixelPerfect resizes the sprite to the native size of the newly assigned image.
        _difficultySprite.MakePixelPerfect();
    }

    void SetUpRankLabel(UserScore userScore){
        // Clearing the particle and both effects first keeps a previous entry's badge effects from
        // carrying over.
        ListSceneParticleManager.s_instance.PlayAllPerfectParticle(false);
        _allPerfectEffect.SetActive(false);
        _fullComboEffect.SetActive(false);

        float scale = 0.7f;
        var hiRank = userScore.hiRank;

        string sprName = string.Empty;

        switch (hiRank) {
            case "S":
                sprName = SpriteNameConstants.utility_ranks;
                _rankSprite.enabled = true;
                break;
            case "A":
                sprName = SpriteNameConstants.utility_ranka;
                _rankSprite.enabled = true;
                break;
            case "B":
                sprName = SpriteNameConstants.utility_rankb;
                _rankSprite.enabled = true;
                break;
            case "C":
                sprName = SpriteNameConstants.utility_rankc;
                _rankSprite.enabled = true;
                break;
            case "D":
                sprName = SpriteNameConstants.utility_rankfail;
                _rankSprite.enabled = true;
                break;
            // An empty or null rank hides the sprite. D stays visible but uses the fail image.
            case "":
                sprName = SpriteNameConstants.utility_rankfail;
                _rankSprite.enabled = false;
                break;
            case null:
                sprName = SpriteNameConstants.utility_rankfail;
                _rankSprite.enabled = false;
                break;
        }

        // All perfect outranks full combo, and both replace the letter rank. These badges draw at
        // full size, while letters are scaled to 0.7.
        if (userScore.isAllPerfect) {
            sprName = SpriteNameConstants.utility_allperfect;
            _allPerfectEffect.SetActive(true);
            _allPerfectEffect.GetComponent<AllPerfectAnimation>().ResetToBeginning();
            scale = 1.0f;
        } else if (userScore.isFullCombo) {
            sprName = SpriteNameConstants.utility_fullcombo;
            _fullComboEffect.SetActive (true);
            scale = 1.0f;
        }

        _rankSprite.spriteName = sprName;
        _rankSprite.MakePixelPerfect ();
        // Scales from the native size. A letter that is 100 by 80 becomes 70 by 56.
        _rankSprite.SetDimensions ((int)(_rankSprite.localSize.x * scale), (int)(_rankSprite.localSize.y * scale));
    }

    public void FadeOutSideView()
    {
        _sideAnimatorView.FadeOutSideView();
    }

    public void FadeInSideView()
    {
        _sideAnimatorView.FadeInSideView();
    }

    public void ColorChangeScorePanel()
    {
        _sideAnimatorView.ColorChangeScorePanelEffect();
    }
}
