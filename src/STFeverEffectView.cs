/*
 * Plays the fever entry animation, but only for the LOW fever type. Other types play nothing here.
 */
using CLViews;
using UnityEngine;

/// <summary>
/// フィーバー中の演出を行います。
/// </summary>
public class STFeverEffectView : MonoBehaviour
{

    /// <summary>
    /// フィーバー演出のアニメーション
    /// </summary>
    [SerializeField]
    private Animator _animator = null;

    /// <summary>
    /// フィーバー演出を再生します
    /// </summary>
    public void PlayFeverEnterAnimation()
    {
        if (DataManager.fevertype == DataManager.FeverType.LOW)
        {
            _animator.Play("FeverEnterLow");

        }
    }

}
