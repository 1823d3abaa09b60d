/*
 * Turns device touches into TouchInfo records each frame and forwards them to the guide and effect
 * managers, unless the pause container is shown. Each touch's fingerId indexes touchList. A began
 * touch stores its start position and clock time, while moved, stationary and ended touches update
 * the end position and time before the handler is called. Handlers receive a copy of the record,
 * because TouchInfo is a struct.
 */
using UnityEngine;

public struct TouchInfo
{
    public int id;
    public Vector2 beganPosition;
    public Vector2 endPosition;
    /// <summary>
    /// Times come from TimerManager.timer, the same clock notes use for their start times.
    /// </summary>
    public float beganTime;
    public float endTime;
    
    public void SetStartInfo(int id, Vector2 pos, float time)
    {
        this.id = id;
        beganPosition = pos;
        beganTime = time;
    }
    
    public void SetEndInfo(Vector2 pos, float time)
    {
        endPosition = pos;
        endTime = time;
    }
}

public class TouchManager : MonoBehaviour 
{
    public static TouchManager s_instance;
    
    //　タッチを最大10つまでに設定 touchListの配列0 ~ 9
    public TouchInfo[] touchList = new TouchInfo[10];
    
    private TouchInfo touchInfo;
    private Touch touch;
    private Touch[] touches;
    
    private void Awake()
    {
        if(s_instance == null)
        {
            s_instance = this;
        }
    }
    
    void OnDestroy()
    {
        s_instance = null;
        
        touchList = null;
        touches = null;
    }
    
    // ゲームコンテナーがポーズしている時に電話画面に触れても、Noteにかかっているゲームオブジェクトが反応しないため
    void Update()
    {
        if(GameSceneConstants.isDisplayedPauseContainer)
        {
            return;
        }
        
        // 今触れてる全部のTouchを把握する
        TouchAction();
    }
    
    private void TouchAction()
    {
        if(Input.touchCount > 0) 
        {
           // 全部のTouchをいったん切る 
           touches = Input.touches;
           
           // fingerId is used directly as the index, so valid ids are 0 to 9.
           for(int i = 0; i < touches.Length; i++)
           {
               // 演算に使うfingerIdを自身の配列の添え字に使う
               touch = touches[i];
               
               // Canceled touches have no case here, so their slot keeps its last data.
               switch(touch.phase)
	           {
	               case TouchPhase.Began :
	                   touchInfo.SetStartInfo(touch.fingerId, touch.position, TimerManager.timer);
	                   // touchInfo is a reused field, and copying it into the array gives each
	                   // finger its own record.
	                   touchList[touch.fingerId] = touchInfo;
	                   OnTouchBegan(touchList[touch.fingerId]);
	                   break;
	               case TouchPhase.Moved :
	               case TouchPhase.Stationary:
	                   // Indexing the array element calls SetEndInfo on the stored struct itself,
	                   // not on a copy.
	                   touchList[touch.fingerId].SetEndInfo(touch.position, TimerManager.timer);
	                   OnTouchMove(touchList[touch.fingerId]);
	                   break;
	               case TouchPhase.Ended:
	                   touchList[touch.fingerId].SetEndInfo(touch.position, TimerManager.timer);
	                   OnTouchEnd(touchList[touch.fingerId]);
	                   break;
	           }
           }
        }
    }
    
    private void MouseAction()
    {
        // マウスのボタンを押している時
        if(Input.GetMouseButtonDown(0))
        {
            touchInfo.SetStartInfo(0, Input.mousePosition, TimerManager.timer);
            touchList[0] = touchInfo;
            OnTouchBegan(touchList[0]);
        }
        
        if(Input.GetMouseButton(0))
        {
            touchList[0].SetEndInfo(Input.mousePosition, TimerManager.timer);
            OnTouchMove(touchList[0]);
        }
        
        if(Input.GetMouseButtonUp(0))
        {
            touchList[0].SetEndInfo(Input.mousePosition, TimerManager.timer);
            OnTouchEnd(touchList[0]);
        }
    }
    
    // Arriveアクションのセル表示
    private void OnTouchBegan(TouchInfo touch)
    {
        // タッチを押された瞬間　アナイメーションを出す
        GuidManager.s_instance.TouchBeganAction(touch);
        
        // GuidManager always gets the touch, but the effect manager gets it only when guide
        // effects are enabled in settings.
        if(DataManager.IsGuidEffectActive)
        {
            GuidEffectManager.s_instance.TouchBeganAction(touch);
        }
    }

    private void OnTouchMove(TouchInfo touch)
    {
        GuidManager.s_instance.TouchMoveAction(touch);
    }
    
    private void OnTouchEnd(TouchInfo touch)
    {
        // 指が離れた時
        GuidManager.s_instance.TouchEndAction(touch);
    }
}
