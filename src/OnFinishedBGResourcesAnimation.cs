/*
 * Callbacks for the background-resource animation: they play the clock sound, tell the scene
 * manager to start the UI animation, start the nebula move, and free the background objects when
 * the animation is done.
 */
using System;
using System.Linq;
using UnityEngine;

public class OnFinishedBGResourcesAnimation : MonoBehaviour
{
	[SerializeField]
	private TweenPosition m_tweenNebula;

	[SerializeField]
	private GameObject[] m_releaseOnFinishedAnimation;

	[SerializeField]
	private ClockAnimation _clockAnimation;

	public OnFinishedBGResourcesAnimation()
	{
	}

	public void CallClockSe()
	{
		this._clockAnimation.PlayClockSe();
	}

	public void CallUIAnimation()
	{
		AbstractGameSceneManager.s_instance.CallUIAnimation();
	}

	public void StartBGResourceMove()
	{
		// The move starts from the local origin but keeps the nebula's current depth; the tween's
		// target stays as configured.
		this.m_tweenNebula.from = new Vector3(0f, 0f, this.m_tweenNebula.gameObject.transform.localPosition.z);
		this.m_tweenNebula.enabled = true;
	}

	public void UnloadSprites()
	{
		for (int i = 0; i < this.m_releaseOnFinishedAnimation.Length; i++)
		{
			UnityEngine.Object.Destroy(this.m_releaseOnFinishedAnimation[i]);
		}
		// Destroying the listed objects first drops their references, so UnloadUnusedAssets can
		// free the sprites they used.
		Resources.UnloadUnusedAssets();
	}
}
