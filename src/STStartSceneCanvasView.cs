/*
 * Relays the canvas fade-in event to the start scene controller, which stops the opening movie.
 */
using UnityEngine;

public class STStartSceneCanvasView : MonoBehaviour {

	public void OnFadeInAnimationCallBack() {
		STStartSceneController.Instance.OnFadeInCanvasAnimationCallBack();
	}
}
