using UnityEngine;
using CLViews;

/// <summary>
/// 判定時に表示する判定の種類を示す画像を表示を制御します。
/// </summary>
public class STJudgeImageView : MonoBehaviour
{
    [SerializeField]
    /// <summary>
    /// 判定表示画像
    /// </summary>
    private CLImageView _judgeImage = null;

    [SerializeField]
    /// <summary>
    /// 判定表示画像のスプライト
    /// </summary>
    private Sprite[] _judgeSprites = null;

    [SerializeField]
    /// <summary>
    /// 判定画像表示アニメーション
    /// </summary>
    private Animator _animator;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// 判定画像表示アニメーションを再生します
    /// </summary>
    /// <param name="judgeType">判定の種類</param>
    public void PlayJudgeTextAnimation(int judgeType)
    {
        // FAIL shows no image; every other type indexes _judgeSprites by its enum value.
        if (judgeType == (int)JudgeType.FAIL)
        {
            return;
        }

        _judgeImage.SetSprite(_judgeSprites[judgeType]);
		_animator.Play("JudgeImageShow", 2, 0f);
    }
}
