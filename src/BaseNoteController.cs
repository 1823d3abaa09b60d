/*
 * Drives one pooled note through its lifetime. SetUp parks the note at the note centre with zero
 * scale and passes the data to the touch controller. Update then polls the shared TimerManager
 * clock until noteStartTime plus startMusicDelayTime is reached, and Move fires once to start
 * movement, collision and the child fade-in. TearDown reverses all of this so the object can be
 * set up again.
 */
using UnityEngine;

public class BaseNoteController : MonoBehaviour 
{
    private bool    isStart;
    
    private Vector3 vectoZero = new Vector3(0f, 0f, 0f);
    public NoteVariables m_noteVariables;
    
    public virtual void SetUp(NoteVariables data)
    {
        m_noteVariables = data;
        GetComponent<BaseNoteTouchController>().SetUp(data);
        
        transform.localPosition = GameSceneConstants.noteCenterPos; // どの場所から移動するか決める
        transform.localScale = vectoZero;
        gameObject.SetActive(true);
        enabled = true;
    }
    
    void Update()
    {
        // This latch lets Move run only once per SetUp, and TearDown clears it.
        if(isStart){ return; }
        
        if(TimerManager.timer >= m_noteVariables.noteStartTime + GameSceneConstants.startMusicDelayTime)
        {
            isStart = true;
            Move();
        }
    }
    
    protected virtual void Move()
    {
        GetComponent<BaseNoteTouchController>().SetUp();
        GetComponent<NoteMoveController>().SetUp();
        // GuidManager's raycast only hits colliders, so the note can't be touched before this
        // line.
        GetComponent<BoxCollider>().enabled = true;
        
        var childNoteTween = transform.GetChild(0).gameObject.GetComponent<TweenAlpha>();
        childNoteTween.to = 1f;
        childNoteTween.from = 0f;
        childNoteTween.ResetToBeginning();
        childNoteTween.enabled = true;
    }
    
    // 子のゲームオブジェクトを返す、移動先を指定する
    protected GameObject GetChildNote()
    {
        var note = transform.GetChild(0).gameObject;
        note.transform.parent = this.transform;
        note.transform.localPosition = vectoZero;
        note.transform.localEulerAngles = GameSceneConstants.noteRotations[m_noteVariables.guidPositionNum];
        
        return note;
    }

    public virtual void TearDown()
    {
        isStart = false;
        GetComponent<NoteMoveController>().enabled = false;
        GetComponent<BaseNoteTouchController>().TearDown();
        GetComponent<BoxCollider>().enabled = false;
        transform.GetChild(0).gameObject.SetActive(false);
        gameObject.SetActive(false);
        
        enabled = false;
    }
}
