/*
 * Handles touch judgement for scratch notes. A touch start records the finger and grades the
 * timing as PERFECT or GREAT, or leaves the note unjudged. A move that happens at, or no more than
 * 0.01 seconds before, the target time counts as a hit, and so does the note arriving after a
 * judged touch start. If the note goes past its miss margin, it reports a miss. m_isJudge makes
 * sure each note reports only once, and every report ends in DestroyGameObject.
 */
using UnityEngine;

/// <summary>
/// スクラッチノートのタッチ処理のクラス
/// </summary>
public class ScratchNoteTouchController : BaseNoteTouchController
{
    //virtualメソッド
    //セットアップ
    public override void SetUp()
    {
        base.SetUp();

        return;
    }

    //タッチ初期化処理
    public override void TearDown()
    {
        base.TearDown();

        return;
    }

    //ドキュメント参照
    public override void JudgeActionOnBegan(int fingerId,
        Vector2 beganPos, float tapTime) {
        // Only grades the timing. Nothing is reported until a move or the note's arrival.
        m_fingerId = fingerId;

        SetJudgeValue(tapTime);
        return;
    }

    //ドキュメント参照
    public override void JudgeActionOnMove(int fingerId,
        Vector2 endPos, float tapTime) {
        m_fingerId = fingerId;

        //リンク時間がちょうどのタイミングで反応する
        if (m_noteVariables.noteArriveTime +
            GameSceneConstants.startMusicDelayTime - tapTime
            <= 0.01f)
        {
            SuccessAction();
        }

        return;
    }

    //ドキュメント参照
    public override void JudgeActionOnEnd(int fingerId,
        float tapTime) {
        // Lifting the finger only clears the finger ID. It does not reset the grade saved from the
        // touch start.
        m_fingerId = -1;
    }

    //judgeの値セット
    private void SetJudgeValue(float tapTime) {
        // タップ位置と判定ゾーン中心の差を取得
        judgeInfo.distance = m_noteVariables.noteArriveTime +
            GameSceneConstants.startMusicDelayTime
            - tapTime;
        float timeLag = Mathf.Abs(judgeInfo.distance);

        // タップした時間で判定を分ける
        if (timeLag <= GameSceneConstants.tapNotePerfectMarginTime)
        {
            judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;
        }
        else if (timeLag <= GameSceneConstants.tapNoteGreatMarginTime)
        {
            judgeInfo.judgeType = GameSceneConstants.JudgeType.GREAT;
        }

        else
        {
            // Scratch notes have no MISS band at touch start; taps outside the GREAT margin stay
            // unjudged.
            judgeInfo.judgeType = GameSceneConstants.JudgeType.NOT_JUDGE;
        }

        return;
    }

    //ノートが目的地に着いた際の処理
    public override void NoteArriveAction()
    {
        //判定ミス以上の判定だったらすでにプレイヤーが触ったノートと判定する
        if(judgeInfo.judgeType != GameSceneConstants.JudgeType.NOT_JUDGE)
        {
            // The note is reported as a hit only if the touch start was graded PERFECT or GREAT.
            SuccessAction();
        }
    }

    //ディレイ終了時に判定する
    public void DelayNoteArriveAction()
    {
        // Called by NoteMoveController once the miss margin runs out.
        MissAction();
    }

    //ノートを自動タッチする場合の処理
    public override void PerfectAction()
    {
        //すでにタッチしていた場合
        if (m_isJudge)
        {
            return;
        }

        // The flag is set before reporting, so that repeated calls stop at the guard.
        m_isJudge = true;

        //judgeInfo更新
        judgeInfo.distance = 0.0f;
        judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;

        //成功イベント発火
        AbstractGameSceneManager.s_instance.NoteTouchedAction
               (judgeInfo, m_noteVariables.guidPositionNum,
               gameObject);

        DestroyGameObject();

        return;
    }

    //ノートをタッチした際の処理
    private void SuccessAction()
    {
        if (m_isJudge)
        {
            return;
        }

        m_isJudge = true;

        //judgeInfo更新
        judgeInfo.judgeType = GameSceneConstants.JudgeType.PERFECT;

        //成功イベント発火
        AbstractGameSceneManager.s_instance.NoteTouchedAction
            (judgeInfo, m_noteVariables.guidPositionNum,
            gameObject);

        DestroyGameObject();

        return;
    }

    //ノートをタッチしなかった際の処理
    public void MissAction()
    {
        //ノートをすでにタッチしていたら処理終了
        if (m_isJudge)
        {
            return;
        }

        m_isJudge = true;

        //JudgeInfo更新
        judgeInfo.distance = -1 * GameSceneConstants.tapNoteMissMarginTime;
        judgeInfo.judgeType = GameSceneConstants.JudgeType.MISS;

        //Miss失敗イベント発火
        AbstractGameSceneManager.s_instance.NoteTouchedAction
            (judgeInfo, m_noteVariables.guidPositionNum,
            gameObject);

        DestroyGameObject();

        return;
    }
}
