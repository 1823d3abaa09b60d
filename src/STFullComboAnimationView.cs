using CLViews;
using UnityEngine;

/// <summary>
/// フルコンボ、オールパーフェクト時に表示する
/// アニメーション演出の挙動を管理します。
/// </summary>
public class STFullComboAnimationView : MonoBehaviour
{
    /// <summary>
    /// 各演出に必要なスプライト
    /// </summary>
    private enum SpriteIndex
    {
        /// <summary>
        /// メインのラベルスプライト
        /// </summary>
        LABEL,

        /// <summary>
        /// 背景1
        /// </summary>
        LABEL_EFFECT1,

        /// <summary>
        /// 背景2
        /// </summary>
        LABEL_EFFECT2,

        /// <summary>
        /// 中央フレア
        /// </summary>
        CENTER_FLARE,

        /// <summary>
        /// フレア1
        /// </summary>
        FLARE1,

        /// <summary>
        /// フレア2
        /// </summary>
        FLARE2,

        /// <summary>
        /// スプライトの個数
        /// </summary>
        MAX_SPRITE_INDEX
    }

    /// <summary>
    /// 表示に使用するアニメーション
    /// </summary>
    [SerializeField]
    private Animator _animator = null;

    /// <summary>
    /// APアニメーション用のスプライトリスト
    /// </summary>
    [SerializeField]
    private Sprite[] _apSprites = null;

    /// <summary>
    /// AP、FCアニメーションで使用する画像リスト
    /// </summary>
    [SerializeField]
    private CLImageView[] _animationImages = null;

    /// <summary>
    /// APで使用するパーティクル
    /// </summary>
    [SerializeField]
    private GameObject _apParticle = null;

    /// <summary>
    /// FCで使用するパーティクル
    /// </summary>
    [SerializeField]
    private GameObject _fcParticle = null;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// フルコンボ、オールパーフェクト時の演出に必要な画像をセットアップします。
    /// </summary>
    /// <param name="isAllPerfect">オールパーフェクトかどうか</param>
    public void Setup(bool isAllPerfect)
    {
        if (isAllPerfect)
        {
            // Replaces the first MAX_SPRITE_INDEX images with AP sprites in SpriteIndex order;
            // both arrays need at least that many entries.
            for (int i = 0; i < (int)SpriteIndex.MAX_SPRITE_INDEX; i++)
            {
                _animationImages[i].SetSprite(_apSprites[i]);
            }
            _fcParticle.SetActive(false);
            _apParticle.SetActive(true);
        }
        else
        {
            // Full combo does not reset the sprites, so after an AP setup on the same view the AP
            // images remain.
            _fcParticle.SetActive(true);
            _apParticle.SetActive(false);
        }
    }

    /// <summary>
    /// フルコンボ、オールパーフェクト演出を開始します。
    /// </summary>
    public void PlayFullComboAnimation()
    {
        // Call Setup first so the correct images and particles are in place before this plays.
        _animator.Play("FullComboAnimation", 0, 0f);
    }
}
