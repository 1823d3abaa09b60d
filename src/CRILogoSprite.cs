/*
 * Keeps the logo's alpha tween off at start, then plays it forward once, after 7.5 seconds or on
 * an earlier HideLogoSprite call.
 */
using UnityEngine;

public class CRILogoSprite : MonoBehaviour 
{
	[SerializeField]
	private TweenAlpha tweenAlpha;
	
	private bool isStartTween = false;
	
	// Use this for initialization
	void Start () 
	{
		tweenAlpha.enabled = false;
		Invoke("HideLogoSprite", 7.5f);
	}

	public void HideLogoSprite()
	{
		if(isStartTween) return;
		isStartTween = true;
		tweenAlpha.PlayForward();
	}
}
