/*
 * In Awake, places this transform at one of four stored local positions, chosen by the UI camera's
 * aspect ratio. The SetPos context menus fill one position at a time from the current one. Reset
 * treats the current position as the 16:9 layout and scales it to derive the other three.
 */
using UnityEngine;

public class MultiResolutionPosition : MonoBehaviour {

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

	[ContextMenu("Reset")]
	void Reset() {
		CalcPosY();
	}

	void Awake() {

		float sceenAspect = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UI")).aspect;

		if (sceenAspect >= 1.7f) {
			t.localPosition = aspect16_9;
			
		} else if (sceenAspect >= 1.6f) {
			t.localPosition = aspect16_10;
		}
		else if (sceenAspect >= 1.5f) {
			t.localPosition = aspect3_2;
		}
		else {
			t.localPosition = aspect4_3;
		}
	}

	void CalcPosY() {

		float ratioX= 0.0f;
		float ratioY= 0.0f;

		// iPadオリジナルのポジションを求める
		Vector3 pos4_3 = transform.localPosition;
		// Scales y by the ratio of half-heights, 852/640. For example, y = 100 gives ratio 100/320
		// = 0.3125, and a 4:3 y of 426 * 0.3125 = 133.125, with the sign restored.
		ratioY = Mathf.Abs( pos4_3.y ) / (iPhoneSize.y / 2f);
		pos4_3.y = (iPadSize.y / 2f)  * ratioY * Mathf.Sign( pos4_3.y );

		Vector3 pos3_2 = transform.localPosition;
		ratioX = Mathf.Abs( pos3_2.x ) / (iPhoneSize.x / 2f);
		ratioY = Mathf.Abs( pos3_2.y ) / (iPhoneSize.y / 2f);
		// x is unchanged because both widths are 1136; y is scaled by 757/640, about 1.18.
		pos3_2.x = (iPhone4Size.x / 2f) * ratioX * Mathf.Sign( pos3_2.x );
		pos3_2.y = (iPhone4Size.y / 2f) * ratioY * Mathf.Sign( pos3_2.y );

		// iPad16:10オリジナルのポジションを求める
		Vector3 pos16_10 = transform.localPosition;
		ratioY = 10f / 9f;
		Debug.Log("ratioY == " + ratioY);
		// The 16:10 y is the 16:9 y times 10/9, so 90 becomes 100.
		pos16_10.y = transform.localPosition.y * ratioY;

		aspect16_9 = transform.localPosition;
		aspect16_10 = pos16_10;
		aspect4_3 = pos4_3;
		aspect3_2 = pos3_2;
	}

	[ContextMenu("SetPos 16:9")]
	public void SetPos16_9() {
		aspect16_9 = t.localPosition;
	}
	
	[ContextMenu("SetPos 16:10")]
	public void SetPos16_10() {
		aspect16_10 = t.localPosition;
	}

	[ContextMenu("SetPos 4:3")]
	public void SetPos4_3() {
		aspect4_3 = t.localPosition;
	}

	[ContextMenu("SetPos 3:2")]
	public void SetPos3_2() {
		aspect3_2 = t.localPosition;
	}
}
