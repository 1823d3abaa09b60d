/*
 * Starts this object at a random whole-hour angle, then sets its TweenRotation to turn one full
 * circle back from there.
 */
using UnityEngine;



public class RandomRotation : MonoBehaviour {

	public bool m_playOnAwake = false;

	// Use this for initialization
	void Start () {
		// The int overload excludes 13, so the hour is 1 to 12 and the angle is 30 to 360.
		var ramdomHour = Random.Range(1,13);
		var rotateValue = 360 / 12 * ramdomHour;
		
		gameObject.transform.localRotation= Quaternion.Euler(0,0, rotateValue);
		
		var tweenR = GetComponent<TweenRotation>();
		tweenR.from = new Vector3(0, 0, rotateValue);
		tweenR.to = new Vector3(0, 0, rotateValue - 360);
		
		if(m_playOnAwake){
			tweenR.enabled = true;
		}
	}
	

}
