/*
 * On enable, sets this camera's field of view from one of four stored values, chosen by the
 * UI-layer camera's aspect ratio. Each context-menu method copies the camera's current field of
 * view into the matching field, so every value is tuned in the editor.
 */
using UnityEngine;

public class MultiResolutionCameraFieldOfView : MonoBehaviour {

	public float aspect16_9 = 35.4f;
	public float aspect16_10 = 20.4f;
	public float aspect4_3 = 45.3f;
	public float aspect3_2 = 36f;

	private static readonly Vector2 iPhoneSize   = new Vector2(1136f, 640f);
	private static readonly Vector2 Android16_10Size   = new Vector2(1280f, 800f);
	private static readonly Vector2 iPadSize	 = new Vector2(1136f, 852f);


	void OnEnable () {
		float sceenAspect = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UI")).aspect;

		// Checks run from widest down: 16:9 is about 1.78, 16:10 is 1.6, 3:2 is 1.5, and 4:3
		// (about 1.33) reaches the else branch.
		if (sceenAspect >= 1.7f) {
			GetComponent<Camera>().fieldOfView = aspect16_9;

		} else if (sceenAspect >= 1.6f) {
			GetComponent<Camera>().fieldOfView = aspect16_10;
		}
		else if (sceenAspect >= 1.5f) {
			GetComponent<Camera>().fieldOfView = aspect3_2;
		}
		else {
			GetComponent<Camera>().fieldOfView = aspect4_3;
		}
	}

	[ContextMenu("SetFieldOfView 16:9")]
	public void SetPos16_9() {
		aspect16_9 = GetComponent<Camera>().fieldOfView;
	}

	[ContextMenu("SetFieldOfView 4:3")]
	public void SetPos4_3() {
		aspect4_3 = GetComponent<Camera>().fieldOfView;
	}

	[ContextMenu("SetFieldOfView 3:2")]
	public void SetPos3_2() {
		aspect3_2 = GetComponent<Camera>().fieldOfView;
	}

	[ContextMenu("SetFieldOfView 16:10")]
	public void SetPos16_10() {
		aspect16_10 = GetComponent<Camera>().fieldOfView;
	}
}
