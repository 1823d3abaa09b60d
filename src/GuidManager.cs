/*
 * Routes touch begin, move and end events to the note under the finger by raycasting from the
 * touch point into the scene. Each handler fills the shared hit field through IsHitRaycast, then
 * calls the matching JudgeAction method on the hit object's BaseNoteTouchController. Every object
 * on layerMask must therefore carry that component.
 */
using UnityEngine;

public class GuidManager : MonoBehaviour 
{
    public static GuidManager s_instance;
    
    // 全部のEdgeリスト
	private GameObject[]    touchObjs = new GameObject[10];
	
    RaycastHit              hit;
    
    [SerializeField]
    LayerMask               layerMask;
    
    // スクリーン手前からガイドのエッジ迄の距離
    float                   maxDistance = 101f;
    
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
    }
    
    // 触れた瞬間に
    public void TouchBeganAction(TouchInfo touch)
    {
        if(!IsHitRaycast(touch.beganPosition))
        {
            return;
        }
        
        if(hit.collider == null)
        {
            return;
        }
        
        var touchObj = hit.collider.gameObject;
        
        touchObjs[touch.id] = touchObj;
        
        touchObj.GetComponent<BaseNoteTouchController>().JudgeActionOnBegan(touch.id, touch.beganPosition, touch.beganTime);
    }
    
    // 触れながら移動
	public void TouchMoveAction(TouchInfo touch)
	{
	    if(!IsHitRaycast(touch.endPosition))
	    {
	        return;
	    }
	    
	    if(hit.collider == null)
	    {
	        return;
	    }
	    
	    var touchObj = hit.collider.gameObject;
	    
        touchObjs[touch.id] = touchObj;
        
	    touchObj.GetComponent<BaseNoteTouchController>().JudgeActionOnMove(touch.id, touch.endPosition, touch.endTime);
	}
	
	// 指が離れるとき
	public void TouchEndAction(TouchInfo touch)
	{
	    if(!IsHitRaycast(touch.endPosition))
	    {
	        return;
	    }
	    
	    if(hit.collider == null)
	    {
	        return;
	    }
	    
	    var touchObj = hit.collider.gameObject;
        
	    touchObjs[touch.id] = null;
	
	    touchObj.GetComponent<BaseNoteTouchController>().JudgeActionOnEnd(touch.id, touch.endTime);
	}

    private bool IsHitRaycast(Vector2 touchPos)
    {
        Vector3 guidPos = Camera.main.ScreenToViewportPoint(touchPos);
        // Depth is set to the camera's negated z. That is the distance to the z = 0 plane when the
        // camera sits on negative z looking along +z.
        guidPos.z = Camera.main.transform.position.z * -1;
        Vector3 worldPos = Camera.main.ViewportToWorldPoint(guidPos);
        // Raycast判定できるために、手前にZ軸を動かす
        worldPos.z = -10f;
        
        // Casts along +z from z -10 for up to 101 units, and only against layerMask.
        if (!Physics.Raycast(worldPos, Vector3.forward, out hit, maxDistance, layerMask))
        {
	        return false;
	    }
	    
	    return true;
    }
}
