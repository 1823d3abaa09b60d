/*
 * On Awake, registers this canvas with the scene loader under its scene name and starts the
 * fade-in.
 */
using UnityEngine;

public class STNewsSceneCanvasView : STSceneCanvasView
{
	void Awake()
	{
		STSceneLoader sceneLoader = SingletonMonoBehaviour<STSceneLoader>.Instance;
		sceneLoader.SetSceneCanvasViewToIntent(GetSceneName(), this);

		sceneLoader.OnStartFadeIn();
	}
}
