/*
 * Animation callback that has the game-scene menu manager release the background resource objects.
 */
using UnityEngine;

public class OnFinishedUIContainerAnimation : MonoBehaviour
{
	public OnFinishedUIContainerAnimation()
	{
	}

	public void CalllReleaseUnUsedObject()
	{
		GameSceneMenuManager.s_instance.ReleaseBGResource();
	}
}
