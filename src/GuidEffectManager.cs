/*
 * Spawns one tap-effect instance per guide position at start, then plays the matching one when a
 * touch begins near a guide edge. Effects stay off until OnFinishedGuidEffectAnimation, after
 * OnFinishedGame, and while the effect type setting is None. A touch is mapped to a guide index by
 * its side of the screen and the nearest vertical distance.
 */
using UnityEngine;

// ゲーム開始後に押されたガイドEdgeにパーティクルシステムを出す
public class GuidEffectManager : MonoBehaviour 
{
    public static GuidEffectManager s_instance;
    
    // Guidエフェクトのパーティクルシステム
    [SerializeField]
    private GameObject  _guidEffectPrefab;
    
    private bool        _canPlayEffect = false;
    
    // Guid edgeにアサインされているパーティクルシステム
    private GuidTapEffect[] _guidEffects = new GuidTapEffect[GameSceneConstants.guidPositions.Length];
    
    private int _touchIndex = -1;
    
    private void Awake()
    {
        if(s_instance == null)
        {
            s_instance = this;
        }
    }
    
    // Use this for initialization
    void Start () 
    {
        InitializeEffect();
    }
    
    private void InitializeEffect()
    {
        for(int i = 0; i < GameSceneConstants.guidPositions.Length; i++)
        {
            GameObject effect = Instantiate(_guidEffectPrefab) as GameObject;
            effect.transform.parent = transform;
            Vector3 pos = GameSceneConstants.notePositions[i];
            // Depth is dropped, so every effect sits at local z 0.
            pos.z = 0;
            effect.transform.localPosition = pos;
            Vector3 angle = GameSceneConstants.noteRotations[i];
            effect.transform.localEulerAngles = angle;
            _guidEffects[i] = effect.GetComponent<GuidTapEffect>();
        }
    }
    
    void OnDestroy()
    {
        _guidEffectPrefab = null;
        _guidEffects = null;
        
        s_instance = null;
    }
    
    // ゲーム開始後にGuidラインを出すアニメーションが終わった後にEffect表示を演算を始まる
    public void OnFinishedGuidEffectAnimation()
    {
        _canPlayEffect = true;
    }
    
    public void OnFinishedGame()
    {
        _canPlayEffect = false;
    }
    
    // タッチした瞬間にパーティクルエフェクトを出す
    public void TouchBeganAction(TouchInfo touch)
    {
        if(DataManager.effectType == DataManager.EffectType.None)
        {
            return;
        }
        
        if(!_canPlayEffect)
        {
            return;
        }
        
        _touchIndex = CalcPosIndex(touch.beganPosition);
        
        if(_touchIndex < 0)
        {
            return;
        }
        
        if(_guidEffects[_touchIndex] != null)
        {
            _guidEffects[_touchIndex].PlayEffect();
        }
    }
    
    // タッチポジションが押されたガイドEdgeのIndexを計算する
    // 押されたガイドがない場合は -1 を返す
    private int CalcPosIndex(Vector2 touchPos)
    {
        int noteIndex = -1;
        
        // Starting best distance, so a guide more than 100 units away vertically is never chosen.
        float dist = 100f;
        // Touches within 1.4 world units of the vertical centre line map to no guide.
        float threshold = 1.4f;
        
        var worldPos = DataUtility.ScreenToWorldPos(touchPos);
        
        if(Mathf.Abs(worldPos.x) < threshold)
        {
            return -1;
        }
        
        for(int index = 0; index < GameSceneConstants.guidPositions.Length; index++)
        {
            var notePos =  DataUtility.UIScreenToWorldPos(GameSceneConstants.guidPositions[index]);
            // Only guides on the same side as the touch are compared. For example, a touch at x 3,
            // y 1 against right-side guides at y 0.5 and y 2 picks the first, at distance 0.5. On
            // a tie, the lower index wins because the comparison is strict.
            if(worldPos.x > 0f && notePos.x > 0f)
            {
               var d =  Mathf.Abs(worldPos.y - notePos.y);
               
               if(dist > d)
               {
                   dist = d;
                   noteIndex = index;
               }
            }
            else if(worldPos.x < 0f && notePos.x < 0f)
            {
                var d =  Mathf.Abs(worldPos.y - notePos.y);
                
                if(dist > d)
                {
                   dist = d;
                   noteIndex = index;
                }
            }
        }
        
        return noteIndex;
    }
}
