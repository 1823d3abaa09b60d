/*
 * In Awake, sets this transform's local scale to one of four stored scales, chosen by the UI
 * camera's aspect ratio. Each SetPos context menu captures the current scale into one slot, so
 * every aspect is tuned by adjusting the scale and capturing it.
 */
using UnityEngine;

public class MultiResolutionScale : MonoBehaviour {

	public Vector3 aspect16_9;
	public Vector3 aspect16_10;
	public Vector3 aspect4_3;
	public Vector3 aspect3_2;

	private static readonly Vector2 iPhoneSize   = new Vector2(1136f, 640f);
	private static readonly Vector2 Android16_10Size   = new Vector2(1280f, 800f);
	private static readonly Vector2 iPadSize	 = new Vector2(1136f, 852f);
	private static readonly Vector2 iPhone4Size	 = new Vector2(1136f, 757f);

	private Transform _t;

	public Transform t
	{
		get
		{
			if (_t == null) _t = transform;
			return _t;
		}
		set
		{
			_t = value;
		}
	}

	void Awake() {

		float sceenAspect = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UI")).aspect;

		if (sceenAspect >= 1.7f) {
			t.localScale = aspect16_9;

		} else if (sceenAspect >= 1.6f) {
			t.localScale = aspect16_10;
		}
		else if (sceenAspect >= 1.5f) {
			t.localScale = aspect3_2;
		}
		else {
			t.localScale = aspect4_3;
		}
	}

	[ContextMenu("Reset")]
	void Reset() {
		CalcScale();
	}

	/// <summary>
	/// Seeds all four slots with the same current scale; they differ only after individual SetPos
	/// captures.
	/// </summary>
	void CalcScale() {
		SetPos16_9();
		SetPos4_3();
		SetPos3_2();
		SetPos16_10();
	}

	[ContextMenu("SetPos 16:9")]
	public void SetPos16_9() {
		aspect16_9 = t.localScale;
	}
	
	[ContextMenu("SetPos 16:10")]
	public void SetPos16_10() {
		aspect16_10 = t.localScale;
	}

	[ContextMenu("SetPos 4:3")]
	public void SetPos4_3() {
		aspect4_3 = t.localScale;
	}

	[ContextMenu("SetPos 3:2")]
	public void SetPos3_2() {
		aspect3_2 = t.localScale;
	}
}
