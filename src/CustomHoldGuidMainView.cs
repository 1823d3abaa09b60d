/*
 * Shows or hides a hold-effect preview through its alpha. Start sets the alpha straight to 1 or 0
 * from DataManager.IsHoldEffectActive. OnUpdateHoldEffectView, called from CustomPanelMainView,
 * instead fades it over half a second with the object's TweenAlpha, which must already be present.
 */
using UnityEngine;

public class CustomHoldGuidMainView : MonoBehaviour
{
    #region UnityInspector
    [SerializeField]
    GameObject _holdEffectObj;
    #endregion
    private float _fadeDelayTime = 0.0f;
    private float _fadeAnimationTime = 0.5f;

    void Start()
    {
        //初期alpha値をセット
        float alphaValue = 1.0f;
        if (!DataManager.IsHoldEffectActive)
            alphaValue = 0.0f;

        _holdEffectObj.GetComponent<UI2DSprite>().alpha = alphaValue;
    }

    public void OnUpdateHoldEffectView(bool holdEffectOn)
    {
        HoldEffectAnimation(holdEffectOn);
    }

    private void HoldEffectAnimation(bool holdEffectOn)
    {
        TweenAlpha tweenAlpha = _holdEffectObj.GetComponent<TweenAlpha>();
        tweenAlpha.from = 0.0f;
        tweenAlpha.to = 1.0f;
        // Turning the effect off fades from 1 to 0 and turning it on fades from 0 to 1; the fade
        // always starts from the full opposite value, whatever the current alpha is.
        if (!holdEffectOn)
        {
            tweenAlpha.from = 1.0f;
            tweenAlpha.to = 0.0f;
        }
        tweenAlpha.delay = _fadeDelayTime;
        tweenAlpha.duration = _fadeAnimationTime;
        // Rewinding before enabling makes a tween that has already run play again from its from
        // value.
        tweenAlpha.ResetToBeginning();
        tweenAlpha.enabled = true;
    }
}
