/*
 * Each frame, turns this object around Z to point at the current minute.
 */
using UnityEngine;

public class ClockMinuteHand : MonoBehaviour {

	private float count;



	
	// Update is called once per frame

	void Update(){

		count += 0.1f;
		gameObject.transform.rotation= Quaternion.Euler(0,0, -count);

		string d = System.DateTime.Now.ToString();
		float h = System.DateTime.Now.Hour;
		float m = System.DateTime.Now.Minute;

		// At minute 45, -45 / 60 * 360 = -270; seconds are not used, so the hand jumps once a
		// minute.
		gameObject.transform.rotation = Quaternion.Euler(0, 0, -m / 60f * 360f);
	}
}
