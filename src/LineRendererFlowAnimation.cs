/*
 * Scrolls the LineRenderer material's texture along x each frame so the line appears to flow, and
 * halts while the pause container is shown.
 */
using UnityEngine;

public class LineRendererFlowAnimation : MonoBehaviour
{

	[SerializeField]
	private Vector2 m_currentTiling;

	[SerializeField]
	private float m_animationSpeed = 0.1f;

	private LineRenderer line;

	// Use this for initialization
	void Start ()
	{
		line = GetComponent ("LineRenderer") as LineRenderer;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (GameSceneConstants.isDisplayedPauseContainer) {
			return;
		}
		// The step is added once per frame, not scaled by time.
		m_currentTiling.x += m_animationSpeed;

		line.material.mainTextureOffset = m_currentTiling;
	}

	void OnDestroy() {
		line = null;
	}
}
