/*
 * Replays a scale, alpha and sprite-animation effect after a delay of waitTime seconds, restarting
 * each from its beginning. The isAnimation flag ignores further calls while a run is pending, and
 * ResetToBeginning stops the pending run and starts a fresh one.
 */
using System.Collections;
using UnityEngine;

public class AllPerfectAnimation : MonoBehaviour
{
    [SerializeField] TweenScale tweenScale;
    [SerializeField] TweenAlpha tweenAlpha;
    [SerializeField] UI2DSpriteAnimation spriteAnimation;

    public float waitTime = 2;

    private bool isAnimation = false;

    public void ResetToBeginning()
    {
        StopCoroutine("CallPerfectAnimationCoroutine");
        isAnimation = false;
        CallAllPerfectAnimation();
    }

    public void CallAllPerfectAnimation()
    {
        if (isAnimation)
        {
            return;
        }

        StartCoroutine("CallPerfectAnimationCoroutine");
    }

    IEnumerator CallPerfectAnimationCoroutine()
    {
        isAnimation = true;
        yield return new WaitForSeconds(waitTime);

        tweenScale.ResetToBeginning();
        tweenScale.enabled = true;

        tweenAlpha.ResetToBeginning();
        tweenAlpha.enabled = true;

        spriteAnimation.ResetToBeginning();
        spriteAnimation.enabled = true;

        isAnimation = false;
    }
}
