/*
 * In Awake, resizes this object's UIWidget to one of four stored sizes, chosen by the UI camera's
 * aspect ratio. Reset copies the widget's current size into all four, and each SetSize context
 * menu overwrites one of them.
 */
using UnityEngine;

public class MultiResolutionSize : MonoBehaviour {

	public Vector2 aspect16_9;
	public Vector2 aspect16_10;
	public Vector2 aspect4_3;
	public Vector2 aspect3_2;

	private static readonly Vector2 iPhoneSize   = new Vector2(1136f, 640f);
	private static readonly Vector2 Android16_10Size   = new Vector2(1280f, 800f);
	private static readonly Vector2 iPadSize	 = new Vector2(1136f, 852f);
	private static readonly Vector2 iPhone4Size	 = new Vector2(1136f, 757f);

	private UIWidget _w;

	public UIWidget w
	{
		get
		{
			// Looked up once and cached; a widget can also be assigned through the setter.
			if (_w == null) _w = GetComponent<UIWidget>();
			return _w;
		}
		set
		{
			_w = value;
		}
	}

	[ContextMenu("Reset")]
	void Reset() {
		SetSize16_9();
		SetSize16_10();
		SetSize3_2();
		SetSize4_3();
	}

	void Awake() {

		float sceenAspect = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UI")).aspect;

		if (sceenAspect >= 1.7f) {
			// Widget dimensions are integers, so the stored floats are truncated: 100.9 becomes
			// 100.
			w.width = (int)aspect16_9.x;
			w.height = (int)aspect16_9.y;
			
		} else if (sceenAspect >= 1.6f) {
			w.width = (int)aspect16_10.x;
			w.height = (int)aspect16_10.y;
		}
		else if (sceenAspect >= 1.5f) {
			w.width = (int)aspect3_2.x;
			w.height = (int)aspect3_2.y;
		}
		else {
			w.width = (int)aspect4_3.x;
			w.height = (int)aspect4_3.y;
		}
	}

	[ContextMenu("SetSize 16:9")]
	public void SetSize16_9() {
		aspect16_9 = w.localSize;
	}
	
	[ContextMenu("SetSize 16:10")]
	public void SetSize16_10() {
		aspect16_10 = w.localSize;
	}

	[ContextMenu("SetSize 4:3")]
	public void SetSize4_3() {
		aspect4_3 = w.localSize;
	}

	[ContextMenu("SetSize 3:2")]
	public void SetSize3_2() {
		aspect3_2 = w.localSize;
	}
}
