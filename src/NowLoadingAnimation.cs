/*
 * Animates the UILabel on this object as the prefix followed by zero to three dots, advancing one
 * step each time more than half a second has built up.
 */
using UnityEngine;
using System.Text;

public class NowLoadingAnimation : MonoBehaviour {

	private float m_animationDelayTime = 0.5f;

	private string m_textPrefix = "Now Loading";

	private UILabel m_label;
	private StringBuilder m_dotBuilder; 

	private float deltaTime = 0;
	private int m_count = 0;
	private StringBuilder strBuilder;

	void Start () {
		m_label = GetComponent<UILabel>();
		m_dotBuilder = new StringBuilder();
		strBuilder = new StringBuilder();
		strBuilder.Append(m_textPrefix);
	}
	
	// Update is called once per frame
	void Update () {
		deltaTime += Time.deltaTime ;
		// Because of <=, a step needs strictly more than 0.5 s; the reset below then drops any
		// time beyond it.
		if(deltaTime <= m_animationDelayTime){
			return;
		}
		
		deltaTime = 0;
		strBuilder.Append(".");
		// This reset runs on every fourth step, so the label cycles through 0, 1, 2 and 3 dots; it
		// stays blank until the first step.
		if(m_count % 4 == 0){
			strBuilder = new StringBuilder();
			strBuilder.Append(m_textPrefix);
			m_count = 0;
		}
		m_label.text = strBuilder.ToString();
		m_count++;
	}
}
