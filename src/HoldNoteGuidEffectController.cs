/*
 * Shows a line-renderer guide for hold notes. It hides itself on Start, and
 * StartPlayHoldGuidEffect places both child points at the start position, shows the object and
 * replays the start point's alpha tween.
 */
using UnityEngine;

public class HoldNoteGuidEffectController : MonoBehaviour {

	LineRenderer m_lineRenderer;
	Transform m_startPoint;
	Transform m_endPoint;

	void Start(){
		this.gameObject.SetActive(false);
		m_lineRenderer = GetComponent<LineRenderer>();
		m_startPoint = transform.FindChild("HoldStartPoint");
		m_endPoint = transform.FindChild("HoldEndPoint");
		transform.localPosition = new Vector3(0, 0, 0);
	}

	

	public void StartPlayHoldGuidEffect (Vector3 startPos, Vector3 endPos, float distanceTime) {

		m_startPoint.localPosition = new Vector3(startPos.x, startPos.y, 0);
		// The end point is also placed at startPos, so the line starts with zero length.
		m_endPoint.localPosition = new Vector3(startPos.x, startPos.y, 0);
		
		m_lineRenderer.enabled = true;
		this.gameObject.SetActive(true);

		// 開始位置の処理
		var _tweenAlpha = m_startPoint.GetComponent<TweenAlpha>();
		_tweenAlpha.enabled = true;
		_tweenAlpha.ResetToBeginning();
	}

	private void Finish(){
		this.gameObject.SetActive(false);
	}
}
