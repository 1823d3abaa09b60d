/*
 * Animates a loading bar. Update advances a dotted label every intervalTime seconds, and
 * LateUpdate shows that label, fills the bar from progress and moves the flare between minRange
 * and maxRange to match.
 */
using UnityEngine;

public class LoadingSliderBar : MonoBehaviour 
{
	[HideInInspector]
	public float progress = 0;
	[SerializeField]
	private float intervalTime = 0.5f;
	[SerializeField]
	private UILabel loadingLabel;
	[SerializeField]
	private float minRange = -100;
	[SerializeField]
	private float maxRange = 100;
	[SerializeField]
	private UISprite _progressBar;
	[SerializeField]
	private Transform _progressFlare;

	private string[] loadingLabelText = new string[]{"Now Loading", "Now Loading.", "Now Loading..", "Now Loading..."};
	private float deltaTime = 0;
	private int index;
	
	// Update is called once per frame
	void Update () 
	{
		deltaTime += Time.deltaTime;
		if(deltaTime <= intervalTime) return;
			
		deltaTime = 0;
		// RepeatIndex wraps the index, cycling through the four texts.
		index = NGUIMath.RepeatIndex(++index, loadingLabelText.Length);
	}

	void LateUpdate()
	{
		loadingLabel.text = loadingLabelText[index];
		// A progress of 0.8 fills the bar; at 0.4 the fill is 0.5, and with the default range the
		// flare sits at 0.
		_progressBar.fillAmount = progress / 0.8f;
		
		Vector3 pos = _progressFlare.transform.localPosition;
		pos.x = NGUIMath.Lerp(minRange, maxRange, _progressBar.fillAmount);
		_progressFlare.transform.localPosition = pos;
	}
}
