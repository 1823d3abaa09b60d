/*
 * Animates the track list panel and a set of centre flare sprites. The flares are used in turn
 * through m_centerFlareIndex: fade-in targets the flare at the index, while fade-out first
 * advances the index and then fades that flare. Each flare's image is picked from m_flareSprites
 * by the current list type, and the list panel fades by its own TweenAlpha over half a second.
 */
using UnityEngine;

public class ListMainAnimatorViewSpecial : MonoBehaviour {

	[SerializeField]       private GameObject[] m_centerFlare;
	[SerializeField]       private Sprite[]     m_flareSprites;
	[SerializeField]       private GameObject   m_musicListParent;

	[SerializeField]       private AnimationCurve m_fromCurve;
	[SerializeField]       private AnimationCurve m_toCurve;

    /// <summary>
    /// Which flare the next fade-in uses; it wraps over m_centerFlare.
    /// </summary>
    private int m_centerFlareIndex;

    void Start () {
		// Outside the Normal list the first flare is shown on load. The index advances either way,
		// so the next fade-in uses the following flare.
		if (DataManager.listType != DataManager.ListType.Normal) {
			ChangeFlareSprite(m_centerFlare[m_centerFlareIndex]);
			TweenAlpha tAlpha = m_centerFlare[m_centerFlareIndex].GetComponent<TweenAlpha>();
			tAlpha.to = 1.0f;
			tAlpha.enabled = true;
		}
        IncrementCenterFlareIndex ();
	}

	public void FadeOutMusicList(){
		
		float m_musicListValue = m_musicListParent.GetComponent<UIPanel>().alpha;

		float toValue = 0.0f;
		float duration = 0.5f;
		float delay = 0.0f;
		
		TweenAlpha tAlpha = SetupTween(m_musicListParent,m_musicListValue,toValue,duration,delay);
		tAlpha.enabled = true;

	}
	
	/// <summary>
	/// Always starts from 0, unlike the fade-out, which starts from the panel's current alpha.
	/// </summary>
	public void FadeInMusicList(){

		float fromValue = 0.0f;
		float toValue = 1.0f;
		float duration = 0.5f;
		float delay = 0.0f;

		TweenAlpha tAlpha = SetupTween(m_musicListParent,fromValue,toValue,duration,delay);
		tAlpha.enabled = true;
	}
	
	private TweenAlpha SetupTween(GameObject obj, float fromValue, float toValue, float duration, float delay){
		TweenAlpha tweenAlpha = obj.GetComponent<TweenAlpha>();
		tweenAlpha.from = fromValue;
		tweenAlpha.to   = toValue;
		tweenAlpha.duration = duration;
		tweenAlpha.delay = delay;
		tweenAlpha.ResetToBeginning();
		
		return tweenAlpha;
	}
	
	public void FadeInFlareAnimation(){
		ChangeFlareSprite(m_centerFlare[m_centerFlareIndex]);

		float duration   = 0.5f;
		float delay      = 0.0f;
		
		float toValue    = 1.0f;
		float fromValue  = m_centerFlare[m_centerFlareIndex].GetComponent<UI2DSprite>().alpha;
		TweenAlpha tAlpha = SetupTween(m_centerFlare[m_centerFlareIndex],fromValue,toValue,duration,delay);
		tAlpha.animationCurve = m_toCurve;
		
		tAlpha.enabled          = true;
	}
	
	/// <summary>
	/// With two flares, calling FadeIn and then FadeOut cross-fades them. E.g. at index 1 flare 1
	/// fades in, the index moves to 0, and flare 0 fades out, ready to be faded in next time.
	/// </summary>
	public void FadeOutFlareAnimation(){
		float duration   = 0.5f;
		float delay      = 0.0f;

		IncrementCenterFlareIndex();

		float toValue    = 0.0f;
		float fromValue  = m_centerFlare[m_centerFlareIndex].GetComponent<UI2DSprite>().alpha;
		TweenAlpha tAlpha = SetupTween(m_centerFlare[m_centerFlareIndex],fromValue,toValue,duration,delay);
		tAlpha.animationCurve = m_fromCurve;
		
		tAlpha.enabled          = true;
	}

	private void ChangeFlareSprite(GameObject flareObj){
		UI2DSprite sprite = flareObj.GetComponent<UI2DSprite>();
		Sprite newSprite;
		// Event and any other type log a message and use the Normal sprite.
		switch(DataManager.listType){
		case DataManager.ListType.Normal:
			newSprite = m_flareSprites[(int)FlareType.NORML];
			break;
		case DataManager.ListType.Another:
			newSprite = m_flareSprites[(int)FlareType.ANOTHER];
			break;
		default :
			Debug.Log ("<color=red>画像が配列にセットされていない可能性があります。</color>");
			newSprite = m_flareSprites[(int)FlareType.NORML];
			break;
		}
		sprite.sprite2D = newSprite;
		// Resizes the widget to the new sprite's native size.
		sprite.MakePixelPerfect ();
	}

    private void IncrementCenterFlareIndex()
    {
        m_centerFlareIndex++;
        m_centerFlareIndex = NGUIMath.RepeatIndex(m_centerFlareIndex, m_centerFlare.Length);
    }

	/// <summary>
	/// These values index m_flareSprites, so it needs at least two entries.
	/// </summary>
	public enum FlareType{
		NORML,
		ANOTHER
	}
}
