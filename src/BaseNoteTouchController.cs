/*
 * Base touch-judgement component for a note. Subclasses override the empty JudgeAction and arrival
 * hooks, which GuidManager calls with a finger id, a position and the timer time. SetUp(data)
 * stores the note data when the note is placed, and the parameterless SetUp resets the judgement
 * state when the note starts moving.
 */
using UnityEngine;

public class BaseNoteTouchController : MonoBehaviour
{
    protected JudgeInfo judgeInfo;
    protected NoteVariables m_noteVariables;
    // 判定したことがあるかどうか
    protected bool m_isJudge;
    //　タッチした指のfingerId 初期化　-1
    protected int m_fingerId = -1;
    
    // ノートの判定を計算する
    public virtual void SetUp(NoteVariables data)
    {
        m_noteVariables = data;
    }
    
    public virtual void SetUp()
    {
        // -1 means no finger owns this note yet. TearDown leaves it unchanged, so this reset is
        // what clears it before each run.
        m_fingerId = -1;
        
        judgeInfo.distance = 0f;
        judgeInfo.judgeType = GameSceneConstants.JudgeType.NOT_JUDGE;
        m_isJudge = false;
        
        enabled = true;
    }
    
    public virtual void TearDown()
    {
        judgeInfo.distance = 0f;
        judgeInfo.judgeType = GameSceneConstants.JudgeType.NOT_JUDGE;        
        
        enabled = false;
    }
    
    // Note などの子クラスの中でオーバーライドして使われてるメソッドです
    public virtual void JudgeActionOnBegan(int fingerId, Vector2 beganPos, float tapTime)
    {
    }
    
    public virtual void JudgeActionOnMove(int fingerId, Vector2 endPos, float tapTime)
    {
    }
    
    public virtual void JudgeActionOnEnd(int fingerId, float releaseTime)
    {
    }
    
    public virtual void JudgeActionExit(int fingerId, Vector2 endPos, float tapTime)
    {
    }
    
    public virtual void NoteArriveAction()
    {
    }
    
    // Perfect判定のNoteで使われる
    public virtual void PerfectAction()
    {
    }

    public virtual void DestroyGameObject()
    {
        NoteCreator.ReturnNote(AbstractGameSceneManager.s_instance.rootParent, gameObject);
    }
}
