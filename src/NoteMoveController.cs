/*
 * Moves a note from the screen centre to its lane's target position over the time left until its
 * arrive time, and scales it up as it goes. SetUp reads the note's data from BaseNoteController
 * and turns the component on. Update then interpolates position and scale each frame. When the
 * note arrives, it either reports a perfect hit for auto play or lets a scratch note check an
 * earlier touch. If the note goes past the miss margin, Update gives the note's touch controller
 * its late handling and turns itself off.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ノートの移動処理
/// </summary>
public class NoteMoveController : MonoBehaviour
{
    //プロパティ
    protected Vector3 m_startPosition;
    /// <summary>
    /// Lane target taken from GameSceneConstants.notePositions with z set to 0; m_startPosition is
    /// always the centre position.
    /// </summary>
    protected Vector3 m_targetPosition;
    /// <summary>
    /// Makes the arrival snap and the arrival handling run only once per SetUp.
    /// </summary>
    protected bool isArrive;

    //ノート移動計算用変数
    protected float startTime;
    /// <summary>
    /// moveTime is the time left until the target, measured from when SetUp ran. diff is the time
    /// elapsed since then, and rate is diff divided by moveTime.
    /// </summary>
    protected float moveTime;
    protected float diff;
    protected float rate;

    //各アタッチコンポーネント取得
    private TweenPosition _tweenPosition;
    private TweenScale _tweenScale;

    private DataManager.NoteSkinType _notesSkinType;

    //行動用変数
    Vector3 vectorOne = Vector3.one;

    static Dictionary<string, int> ml;
    static Dictionary<string, int> mm;

    //virtualメソッド
    //ノートセットアップ
    public virtual void SetUp()
    {
        NoteVariables noteVariables = GetComponent<BaseNoteController>().m_noteVariables;

        isArrive = false;
        m_startPosition = GameSceneConstants.noteCenterPos;
        m_targetPosition = GameSceneConstants.notePositions[noteVariables.guidPositionNum];
        m_targetPosition.z = 0;

        _notesSkinType = DataManager.noteSkinType;

        startTime = TimerManager.timer;
        //ノートがターゲット地点にたどり着くまでの時間
        moveTime = (noteVariables.noteArriveTime + GameSceneConstants.startMusicDelayTime) - startTime;
        diff = 0;

        enabled = true;
    }

    //Unityメソッド
    private void Update()
    {
        //現在到達地点から見た到達までの経過時間計算
        diff = TimerManager.timer - startTime;
        // Taking the absolute value keeps rate from going negative if the timer reads earlier than
        // startTime.
        diff = Mathf.Abs(diff);

        //経過時間を何%経過したかを割合に直す
        rate = diff / moveTime;

        if (diff < moveTime) {
            transform.localPosition = Vector3.Lerp(m_startPosition, m_targetPosition, rate);

            float scale;

            if (_notesSkinType == 
                DataManager.NoteSkinType.SQUARE)
            {
                // The square skin grows along a square-root curve, so it looks full size sooner: a
                // rate of 0.25 gives a scale of 0.5. Other skins scale linearly with rate.
                scale = Mathf.Sqrt(rate);
            }

            else
            {
                scale = rate;
            }

            scale = Mathf.Clamp01(scale);

            transform.localScale = new Vector3(scale, scale, 1.0f);
        }

        //判定ミス外のところでは到達判定をチェックする
        else if (diff >= moveTime +
            GameSceneConstants.tapNoteMissMarginTime)
        {
            // Once the miss margin past arrival has run out, the note's touch controller gets its
            // late handling, and these branches turn the component off for the note tags they
            // handle.
            DelayNoteArriveAction();
            return;
        }

        else if (isArrive)
        {
            return;
        }

        else
        {
            // Between arrival and the end of the miss margin, the note is snapped to its exact
            // target and full size once.
            isArrive = true;

            transform.localPosition = m_targetPosition;
            transform.localScale = new Vector3(1f, 1f, 1f);

            //オートパーフェクト有効の場合
            if (AutoPerfectSwitcher.s_isAutoPerfect)
            {
                // With auto perfect on, any touch controller is told to score a perfect, and
                // movement stops.
                AutoPerfectAction();
            }
            else
            {
                NoteArriveAction();
            }
        }
    }

    //メソッド
    private void AutoPerfectAction()
    {
        GetComponent<BaseNoteTouchController>().PerfectAction();
        this.enabled = false;

        return;
    }

    private void NoteArriveAction()
    {
        // Only scratch notes act at the moment of arrival. The other tags wait for the miss margin
        // to run out in DelayNoteArriveAction.
        switch (gameObject.tag)
        {
            case "ScratchNote":
                GetComponent<BaseNoteTouchController>().NoteArriveAction();
                break;

            default:
                break;
        }

        return;
    }
    
    /// <summary>
    /// Scratch notes take their own late path, which reports a miss; the other listed tags use the
    /// base controller's NoteArriveAction.
    /// </summary>
    private void DelayNoteArriveAction()
    {
        switch (gameObject.tag)
        {
            case "SingleNote":
            case "DoubleNote":
            case "FlickNote":
            case "HoldNote":
                GetComponent<BaseNoteTouchController>().NoteArriveAction();
                enabled = false;
                break;

            case "ScratchNote":
                GetComponent<ScratchNoteTouchController>().DelayNoteArriveAction();
                enabled = false;
                break;

            default:
                break;
        }

        return;
    }
}
