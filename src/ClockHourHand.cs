/*
 * Each frame, turns this object around Z to point at the current local hour, moving a little as
 * the minutes pass.
 */
using UnityEngine;

public class ClockHourHand : MonoBehaviour {

	private float count;


	
	// Update is called once per frame

	void Update(){
		count += 0.1f;
		gameObject.transform.rotation= Quaternion.Euler(0,0, -count);

		string d = System.DateTime.Now.ToString();
		float h = System.DateTime.Now.Hour;
		float m = System.DateTime.Now.Minute;
		float s = System.DateTime.Now.Second;
		// At 15:30, -(15 + 30/60) / 12 * 360 = -465, and % 360 gives -105, the same angle as 3:30.
		gameObject.transform.rotation = Quaternion.Euler(0, 0, -(h+m / 60f) / 12f * 360f % 360f );
	}
}
