/*
 * Pulses a white sprite from opaque to clear on every beat while the song plays, then fades it out
 * over half a second and disables itself once the song time has passed.
 */
using UnityEngine;

/// <summary>ライブ開始時のフラッシュエフェクトを管理する</summary>
public class FlashEffect : MonoBehaviour {

	//ビートのタイミング
	SpriteRenderer m_flashEffect;
	float m_fourBeatTiming;
	float m_deltaTime;

	void Start(){
		m_flashEffect = GetComponent<SpriteRenderer> ();
		
		var BPM = DataManager.GetInstance ().playData.music.displayBpm;
		if(BPM == 0f){
			Debug.Log("<color=red>displayBpmが入力されていない可能性があります。 BPM = </color>" + BPM, this.gameObject);
		}


		// Seconds per beat; for example, 120 BPM gives 0.5.
		m_fourBeatTiming = 60/BPM;
	}
	void Update () {
		
		//全体の時間
		if(Time.timeSinceLevelLoad > (DataManager.GetInstance().playData.music.length + GameSceneConstants.startMusicDelayTime))
		{
			TweenAlpha.Begin(m_flashEffect.gameObject, 0.5f, 0.0f);
			
			this.enabled = false;
		}
		//１拍のビート
		else if(Time.timeSinceLevelLoad > GameSceneConstants.startMusicDelayTime)
		{
			m_deltaTime += Time.deltaTime;
			// Phase within the current beat; for example, 0.125 s into a 0.5 s beat gives alpha
			// 0.75.
			var a = Mathf.Lerp (1f, 0.0f, (m_deltaTime % m_fourBeatTiming) / m_fourBeatTiming);
			m_flashEffect.color = new Color (1f, 1f, 1f, a);
		}
		
	}

}
