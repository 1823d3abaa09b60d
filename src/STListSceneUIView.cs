/*
 * Forwards OnChangeAnimationFinish to the controller's ChangeDifficulty.
 */
using UnityEngine;

public class STListSceneUIView : MonoBehaviour
{
    public void OnChangeAnimationFinish()
    {
        SingletonMonoBehaviour<STListSceneController>.Instance.ChangeDifficulty();

    }
}
