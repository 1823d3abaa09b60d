/*
 * Counts down once per second from 10 on a text label and activates the webview object when the
 * count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

#pragma warning disable 0618

public class TopSceneManager : MonoBehaviour {

	public GameObject webview;

	public Text countDownText;

	private int countDown = 10;

	// Use this for initialization
	void Start () {
		// The first tick comes after one second and shows 9, so the view appears on the tenth
		// tick.
		InvokeRepeating("Show",1,1);
	}

	void Show () {
		countDown--;

		countDownText.text = "Show web view in " + countDown + "s";
		if(countDown == 0){
			webview.SetActive(true);
			CancelInvoke();
		}
	}
}
