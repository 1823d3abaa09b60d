/*
 * On enable, moves this object and reshapes its UIPanel clipping to fit the UI camera's aspect
 * ratio. It applies one of four stored sets of position, clip offset, clip centre and clip size.
 * Reset captures only the 16:9 set from the current state; the other sets are entered by hand.
 */
using UnityEngine;

public class MultiResolutionScrollView : MonoBehaviour {

	public Vector3 positon16_9;
	public Vector2 offset16_9;
	public Vector2 center16_9;
	public Vector2 size16_9;

	public Vector3 position16_10;
	public Vector2 offset16_10;
	public Vector2 center16_10;
	public Vector2 size16_10;


	public Vector3 positon4_3;
	public Vector2 offset4_3;
	public Vector2 center4_3;
	public Vector2 size4_3;

	public Vector3 positon3_2;
	public Vector2 offset3_2;
	public Vector2 center3_2;
	public Vector2 size3_2;

	private UIPanel _p;
	
	public UIPanel p
	{
		get
		{
			if (_p == null) _p = GetComponent<UIPanel>();
			return _p;
		}
		set
		{
			_p = value;
		}
	}

	[ContextMenu("Reset")]
	void Reset() {
		// 16:9の値をセットする
		positon16_9 = transform.localPosition;
		offset16_9 = p.clipOffset;
		// baseClipRegion packs the centre in x and y and the size in z and w. It is split into two
		// Vector2s here and rebuilt the same way in OnEnable.
		center16_9 = new Vector2(p.baseClipRegion.x, p.baseClipRegion.y);
		size16_9 = new Vector2(p.baseClipRegion.z, p.baseClipRegion.w);
	}

	void OnEnable() {

		float sceenAspect = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("UI")).aspect;

		if (sceenAspect >= 1.7f) {
			transform.localPosition = positon16_9;
			p.clipOffset = offset16_9;
			p.baseClipRegion = new Vector4(center16_9.x, center16_9.y, size16_9.x, size16_9.y);
			
		} else if (sceenAspect >= 1.6f) {
			transform.localPosition = position16_10;
			p.clipOffset = offset16_10;
			p.baseClipRegion = new Vector4(center16_10.x, center16_10.y, size16_10.x, size16_10.y);
		}
		else if (sceenAspect >= 1.5f) {
			transform.localPosition = positon3_2;
			p.clipOffset = offset3_2;
			p.baseClipRegion = new Vector4(center3_2.x, center3_2.y, size3_2.x, size3_2.y);
		}
		else {
			transform.localPosition = positon4_3;
			p.clipOffset = offset4_3;
			p.baseClipRegion = new Vector4(center4_3.x, center4_3.y, size4_3.x, size4_3.y);
		}
		
	}
}
