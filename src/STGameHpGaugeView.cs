using CLViews;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ゲーム中のHPゲージViewです。
/// </summary>
public class STGameHpGaugeView : MonoBehaviour
{
    /// <summary>
    /// HPゲージの種類
    /// </summary>
    private enum GaugeType
    {
        /// <summary>
        /// 通常HPゲージ
        /// </summary>
        NORMAL,

        /// <summary>
        /// Hp危険状態ゲージ
        /// </summary>
        DANGER,

        /// <summary>
        /// ノーダメージモードゲージ
        /// </summary>
        NO_DAMAGE,

        /// <summary>
        /// 全ゲージ種類数
        /// </summary>
        MAX_GAUGE_TYPE
    }

    [SerializeField]
    /// <summary>
    /// HP表示ゲージ
    /// </summary>
    private CLGaugeView _hpGauge = null;

    [SerializeField]
    /// <summary>
    /// HP表示ゲージアニメーター
    /// </summary>
    private STGaugeAnimator _gaugeAnimator = null;

    [SerializeField]
    /// <summary>
    /// HP数値Viewのテキスト
    /// </summary>
    private CLTextView _valueText = null;

    [SerializeField]
    /// <summary>
    /// HP表示ゲージの画像
    /// </summary>
    private CLImageView _gaugeImage = null;

    [SerializeField]
    /// <summary>
    /// アニメーター
    /// </summary>
    private Animator _animator = null;

    [SerializeField]
    /// <summary>
    /// ゲージ画像
    /// </summary>
    private Sprite[] _gaugeSprites = null;

    [SerializeField]
    /// <summary>
    /// ノーダメージ時に表示するパーティクル
    /// </summary>
    private GameObject _noDamageParticle = null;

    /// <summary>
    /// 現在のゲージの種類
    /// </summary>
    private GaugeType _gaugeType = GaugeType.NORMAL;

    /// <summary>
    /// 最大HP
    /// </summary>
    private int _maxHp;

    /// <summary>
    /// Hpが危険条件値かどうか
    /// </summary>
    private int LOW_HP_VALUE = 30;

    private void Start()
    {
    }

    /// <summary>
    /// HPゲージを設定します。
    /// </summary>
    /// <param name="maxHp">最大HP</param>
    public void Setup(int maxHp)
    {
        // Caches the maximum before SetHp so the "hp / max" label built there uses the new value,
        // not the previous one.
        _maxHp = maxHp;
        // The gauge limit must be set before the first value is animated against it.
        _hpGauge.SetMax(maxHp);
        // Starts full, so the first label reads "max / max" and the gauge begins in the normal
        // sprite.
        SetHp(maxHp);
    }

    /// <summary>
    /// HPを変更します。
    /// </summary>
    /// <param name="hp">HPの量</param>
    public void SetHp(int hp)
    {
        _gaugeAnimator.SetValueWithAnimation(hp);
        // The threshold is an absolute 30, not a share of the maximum: with a max of 300, 30 HP is
        // 10% and turns red, while with a max of 30 a full bar already counts as danger.
        if (hp <= LOW_HP_VALUE)
        {
            // At 0 HP the flag is false, so the danger sprite and blinking are not started, but
            // the number is still drawn in red.
            SetHpColorDanger(hp > 0);
            _valueText.SetText("<color=red>" + hp.ToString() + "</color>" + " / " + _maxHp.ToString());
        }
        else
        {
            SetHpColorNormal();
            _valueText.SetText(hp.ToString() + " / " + _maxHp.ToString());
        }
    }

    /// <summary>
    /// 体力を警告状態の色に変更する
    /// </summary>
    /// <param name="isLowHpEffectShow">エフェクトのフラグ</param>
    public void SetHpColorDanger(bool isLowHpEffectShow)
    {
        if (isLowHpEffectShow)
        {
            SetGaugeType(GaugeType.DANGER);
            _animator.SetBool("isLowHp", true);
            // Restarts the blinking clip on layer 3 from its start each time HP changes while in
            // danger.
            _animator.Play("LowHpEffectShow", 3, 0);
        }
    }

    /// <summary>
    /// 体力を通常状態の色に変更する
    /// </summary>
    public void SetHpColorNormal()
    {
        SetGaugeType(GaugeType.NORMAL);
        _animator.SetBool("isLowHp", false);
    }

    /// <summary>
    /// ゲージの種類を変更します。
    /// </summary>
    /// <param name="type">ゲージの種類</param>
    private void SetGaugeType(GaugeType type)
    {
        _gaugeType = type;
        // The enum value is used directly as the sprite index, so _gaugeSprites must list sprites
        // in enum order NORMAL, DANGER, NO_DAMAGE.
        _gaugeImage.SetSprite(_gaugeSprites[(int)_gaugeType]);
    }

    /// <summary>
    /// ゲームオーバー表示時HPゲージの点滅エフェクトを無くします。
    /// </summary>
    public void OnGameOver()
    {
        // Only stops the blinking; the danger sprite set earlier stays on the gauge.
        _animator.SetBool("isLowHp", false);
    }

    /// <summary>
    /// ノーダメージフラグを変更します。
    /// </summary>
    /// <param name="isNoDamage">ノーダメージフラグ</param>
    public void SetIsNoDamage(bool isNoDamage)
    {
        // Turning no-damage off always returns to the normal sprite, even if HP is at or below 30;
        // the danger look comes back on the next SetHp.
        _gaugeType = isNoDamage ? GaugeType.NO_DAMAGE : GaugeType.NORMAL;
        SetGaugeType(_gaugeType);
        _noDamageParticle.SetActive(isNoDamage);
    }
}
