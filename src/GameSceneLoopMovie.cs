/*
 * Prepares looping movie playback: lowers the resolution to at most 1136 pixels wide and never
 * raises it, fits the camera to a 1136:640 aspect with bars, then starts the MediaPlayerCtrl on
 * this object.
 */
using UnityEngine;

public class GameSceneLoopMovie : MonoBehaviour
{
	public Camera _mainCamera;

	private float _width = 1136f;

	private float _height = 640f;

	public GameSceneLoopMovie()
	{
	}

	private void Start()
	{
		float scale = this._width / (float)Screen.width;
		if (scale > 1f)
		{
			scale = 1f;
		}
		int width = (int)(scale * (float)Screen.width);
		int height = (int)(scale * (float)Screen.height);
		Screen.SetResolution(width, height, true, 15);
		float targetAspect = this._width / this._height;
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float ratio = screenAspect / targetAspect;
		// Example: a 1024×768 screen has aspect 1.333 against 1.775, a ratio of 0.751, so the view
		// keeps full width and 75.1% of the height with bars of 12.45% above and below.
		if (1f > ratio)
		{
			this._mainCamera.rect = new UnityEngine.Rect(0f, (1f - ratio) / 2f, 1f, ratio);
		}
		else
		{
			ratio = 1f / ratio;
			this._mainCamera.rect = new UnityEngine.Rect((1f - ratio) / 2f, 0f, ratio, 1f);
		}
		base.GetComponent<MediaPlayerCtrl>().Play();
	}
}
