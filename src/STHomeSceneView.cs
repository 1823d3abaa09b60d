/*
 * Forwards the reward button animation's finish to the home scene manager's
 * RewardAnimationCallBack.
 */
using UnityEngine;

public class STHomeSceneView : MonoBehaviour
{
    public void OnRewardButtonAnimationFinish()
    {
        SingletonMonoBehaviour<STHomeSceneManager>.Instance.RewardAnimationCallBack();
    }
}
