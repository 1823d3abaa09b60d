/*
 * Handles touch judgement for single notes, and PlayEffect also plays double note effects. A touch
 * start grades the timing as PERFECT, GREAT, MISS or unjudged, and reports it once. PERFECT plays
 * an effect and removes the note. GREAT plays an effect and then a fade out, while MISS plays only
 * the fade out; when the fade's scale tween finishes, the note is removed. If the note goes past
 * its miss margin without a touch, it reports a late miss. Auto play scores a perfect instead.
 */
using UnityEngine;

/// <summary>
/// シングルノートのタッチ処理
/// </summary>
public class SingleNoteTouchController : BaseNoteTouchController
{
    //各コンポーネント
    private TweenScale fastEffectTweenScale;
    private TweenAlpha fastEffectTweenAlpha;

    //Startメソッド
    private void Start()
    {
        //コンポーネント取得
        fastEffectTweenScale = transform.GetChild(0).GetComponent<TweenScale>();
        // Both tweens belong to the first child and start turned off; FastAction starts them.
        fastEffectTweenScale.enabled = false;
        fastEffectTweenAlpha = transform.GetChild(0).GetComponent<TweenAlpha>();
        fastEffectTweenAlpha.enabled = false;

        //アニメーション終了時に呼ばれるメソッドの追加
        EventDelegate.Set(
            fastEffectTweenScale.onFinished,
            new EventDelegate.Callback(DestroyGameObject)
            );
    }

    private void OnDestroy()
    {
        fastEffectTweenScale = null;
        fastEffectTweenAlpha = null;
    }

    public override void SetUp()
    {
        base.SetUp();

        return;
    }

    //ドキュメント参照
    public override void TearDown()
    {
        base.TearDown();

        return;
    }

    //ドキュメント参照
    public override void JudgeActionOnBegan(int fingerId, Vector2 beganPos, float tapTime)
    {

        m_fingerId = fingerId;

        SetJudgeValue(tapTime);

        //判定範囲外のタップなら処理しない
        if (judgeInfo.judgeType == GameSceneConstants.JudgeType.NOT_JUDGE)
        {
            // A tap outside every band does not set m_isJudge, so a later tap on the same note can
            // still count.
            return;
        }
        //タッチ判定の値がすでに設定されていたら、二重出力を防ぐ処理
        if (m_isJudge)
        {
            return;
        }
        else
        {
            m_isJudge = true;
        }

        //判定イベント発火
        AbstractGameSceneManager.s_instance.NoteTouchedAction(judgeInfo, m_noteVariables.guidPositionNum, gameObject);

        // The enum value is cast to int for the effect manager. A MISS plays no effect and only
        // fades out.
        switch (judgeInfo.judgeType)
        {
            case GameSceneConstants.JudgeType.PERFECT:
                PlayEffect((int)judgeInfo.judgeType);
                DestroyGameObject();
                break;

            case GameSceneConstants.JudgeType.GREAT:
                PlayEffect((int)judgeInfo.judgeType);
                FastAction();
                break;

            case GameSceneConstants.JudgeType.MISS:
                FastAction();
                break;

            default:

                break;
        }

        return;
    }

    //judgeの値への設定
    private void SetJudgeValue(float tapTime)
    {
        // タップ位置と判定ゾーン中心の差を取得
        judgeInfo.distance = m_noteVariables.noteArriveTime +
            GameSceneConstants.startMusicDelayTime
            - tapTime;
        float timeLag = Mathf.Abs(judgeInfo.distance);

        // タップした時間で判定を分ける
        if (timeLag <= GameSceneConstants.tapNotePerfectMarginTime)
        {
            // The bands are checked from narrowest to widest, so a time lag within the PERFECT
            // margin never reaches the GREAT or MISS checks.
            judgeInfo.judgeType =
                GameSceneConstants.JudgeType.PERFECT;
        }
        else if (timeLag <= GameSceneConstants.tapNoteGreatMarginTime)
        {
            judgeInfo.judgeType =
                GameSceneConstants.JudgeType.GREAT;
        }
        else if (timeLag <= GameSceneConstants.tapNoteMissMarginTime)
        {
            judgeInfo.judgeType =
                GameSceneConstants.JudgeType.MISS;
        }
        else
        {
            judgeInfo.judgeType =
                GameSceneConstants.JudgeType.NOT_JUDGE;
        }
    }

    //ドキュメント参照
    public override void NoteArriveAction()
    {
        // Called when the miss margin runs out. A note that has already been judged is left alone.
        if (m_isJudge)
        {
            return;
        }
        DelayMissAction();
    }

    //ドキュメント参照
    public override void PerfectAction()
    {
        if (m_isJudge)
        {
            return;
        }

        //judgeの値をオバーライド
        judgeInfo.distance = 0.0f;
        // Sets distance to 0 and the grade to PERFECT regardless of any earlier touch, then
        // reports it. m_isJudge is set only at the end of this method.
        judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;

        AbstractGameSceneManager.s_instance.NoteTouchedAction
               (judgeInfo, m_noteVariables.guidPositionNum,
               gameObject);

        PlayEffect((int)judgeInfo.judgeType);

        DestroyGameObject();

        m_isJudge = true;

        return;
    }

    //Fastノートエフェクト表示
    private void FastAction()
    {
        // The scale tween is restarted from the beginning, and the alpha tween is set to go from 1
        // to 0 and restarted.
        fastEffectTweenScale.enabled = true;
        fastEffectTweenScale.ResetToBeginning();

        fastEffectTweenAlpha.from = 1f;
        fastEffectTweenAlpha.to = 0f;
        fastEffectTweenAlpha.ResetToBeginning();
        fastEffectTweenAlpha.enabled = true;

        // Turning off NoteMoveController and this component keeps the note where it is while it
        // fades, and stops further judging.
        GetComponent<NoteMoveController>().enabled = false;
        enabled = false;
        return;
    }

    //ディレイMiss判定
    public void DelayMissAction()
    {
        //judgeの値をオーバーライド
        judgeInfo.distance = -1 * GameSceneConstants.tapNoteMissMarginTime;
        judgeInfo.judgeType = GameSceneConstants.JudgeType.MISS;

        AbstractGameSceneManager.s_instance.NoteTouchedAction(judgeInfo,
            m_noteVariables.guidPositionNum, gameObject);


        PlayEffect((int)judgeInfo.judgeType);

        DestroyGameObject();

        enabled = false;

        return;
    }

    //judgeの値によって異なるエフェクト再生
    private void PlayEffect(int judgeValue)
    {
        //ノートの種類によって、呼ぶエフェクトを変える
        switch (m_noteVariables.noteType)
        {
            // Only SINGLE and DOUBLE notes get an effect; any other note type using this
            // controller plays nothing.
            case NoteVariables.NoteType.SINGLE:
                GameSceneEffectManager.s_instance.PlaySingleEffect(judgeValue, m_noteVariables.guidPositionNum);
                break;
            case NoteVariables.NoteType.DOUBLE:
                GameSceneEffectManager.s_instance.PlayDoubleNoteEffect(judgeValue, m_noteVariables.guidPositionNum);
                break;
        }
    }
}
