/*
 * Shows the points gained for each hit as a text that flies out over the lane that was pressed. It
 * reuses a fixed set of text views in turn, picks a font from fever state and judgement, moves the
 * text's parent from the note's world position to UI space, and brings it to the front of its
 * siblings.
 */
using UnityEngine;
using CLViews;

/// <summary>
/// ゲーム中の加算ポイントの表示を受け持ちます。
/// </summary>
public class STTapScoreEffectController : MonoBehaviour
{
    /// <summary>
    /// 加算点数の加算エフェクト
    /// </summary>
    [SerializeField]
    private CLTextView[] _tapScoreTextArray = null;

    /// <summary>
    /// パーフェクト時のフォント
    /// </summary>
    [SerializeField]
    private Font _perfectFont = null;

    /// <summary>
    /// グレート時のフォント
    /// </summary>
    [SerializeField]
    private Font _greateFont = null;

    /// <summary>
    /// バッド時のフォント
    /// </summary>
    [SerializeField]
    private Font _badFont = null;

    /// <summary>
    /// フィーバー時のフォント
    /// </summary>
    [SerializeField]
    private Font _feverFont = null;

    /// <summary>
    /// 背面に来る前面に出すエフェクトの制御（フレーム描画の早い方が後ろに来るのを防ぐ）
    /// </summary>
    private int _count = 1;

    /// <summary>
    /// 加算点数の加算エフェクトを表示します
    /// </summary>
    /// <param name="guidPos">プレスを行なった位置</param>
    /// <param name="judgeType">判定の種類</param>
    /// <param name="score">スコア</param>
    /// <param name="isFever">フィーバー中かどうか</param>
    public void Show(int guidPos, int judgeType, int score, bool isFever)
    {
        // 加算点数が0以下の場合何もしない
        if (score <= 0) { return; }

        // 表示フォントを選択
        var tapScoreText = _tapScoreTextArray[_count % _tapScoreTextArray.Length];
        // Fever overrides the judgement font. A judgement type other than PERFECT, GREAT or MISS
        // keeps whatever font that text used last time.
        if (isFever)
        {
            tapScoreText.SetFont(_feverFont);
        }
        else
        {
            switch ((JudgeType)judgeType)
            {
                case JudgeType.PERFECT:
                    tapScoreText.SetFont(_perfectFont);
                    break;
                case JudgeType.GREAT:
                    tapScoreText.SetFont(_greateFont);
                    break;
                case JudgeType.MISS:
                    tapScoreText.SetFont(_badFont);
                    break;
            }
        }
        // guidPos indexes GameSceneConstants.notePositions, which are world positions. They are
        // converted to UI screen space using the camera named "GameSceneCamera".
        var effectPos = GameSceneConstants.notePositions[guidPos];
        var effectRectTransform = tapScoreText.transform.parent.GetComponent<RectTransform>();
        effectPos = DataUtility.WorldToUIScreenPos(effectPos, effectRectTransform, "GameSceneCamera");
        // z is zeroed so the effect lies flat on the UI plane.
        effectPos.z = 0.0f;
        effectRectTransform.position = effectPos;
        // An index at least as large as the array length moves this effect after the other
        // effects, so the newest one is drawn in front.
        tapScoreText.transform.parent.SetSiblingIndex(_tapScoreTextArray.Length);
        // _count starts at 1 and only advances for scores above 0. With three texts, the counts 1,
        // 2, 3, 4 pick the texts at indices 1, 2, 0, 1.
        _count++;

        // スコア文字列の設定
        tapScoreText.SetText(score.ToString());

        // エフェクト飛ばす
        var animator = tapScoreText.GetComponent<Animator>();
        // The "Hide" animation is looked up by its hash and played on this text's own Animator.
        var hashCode = Animator.StringToHash("Hide");
        tapScoreText.PlayAnimation(animator, hashCode);
    }
}
