/*
 * Cycles the attached SpriteRenderer's color forever through red, green and blue at 170/255
 * intensity, fading to each one over 0.5 seconds. Start launches the endless loop, and ChangeColor
 * performs one linear fade from the current color.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class FeverBackground : MonoBehaviour
{
	void Start ()
	{
		StartCoroutine("ChangeBackgroundColor");
	}
		
	private IEnumerator ChangeBackgroundColor()
	{
		while(true)
		{
			yield return StartCoroutine(ChangeColor(new Color(170/255.0f, 0.0f/255.0f, 0.0f/255.0f, 255/255.0f), 0.5f));
			yield return StartCoroutine(ChangeColor(new Color(0.0f/255.0f, 170/255.0f, 0.0f/255.0f, 255/255.0f), 0.5f));
			yield return StartCoroutine(ChangeColor(new Color(0.0f/255.0f, 0.0f/255.0f, 170/255.0f, 255/255.0f), 0.5f));
		}
	}
	private IEnumerator ChangeColor(Color toColor, float duration)
	{		
		Color fromColor = this.GetComponent<SpriteRenderer>().color;
		float startTime = Time.time;
		float endTime = Time.time + duration;
		float marginR = toColor.r-fromColor.r;
		float marginG = toColor.g-fromColor.g;
		float marginB = toColor.b-fromColor.b;

		// Each frame adds deltaTime/duration of the total difference, so the fade is linear in
		// time; alpha is never touched. From red (0.667,0,0) to green over 0.5 s, a 0.1 s frame
		// lowers r by 0.133 and raises g by 0.133. Frame steps rarely land exactly on the target,
		// so the loop ends by assigning toColor outright.
		while(Time.time < endTime)
		{
			fromColor.r = fromColor.r+Time.deltaTime/duration*marginR;
			fromColor.g = fromColor.g+Time.deltaTime/duration*marginG;
			fromColor.b = fromColor.b+Time.deltaTime/duration*marginB;
			this.GetComponent<SpriteRenderer>().color = fromColor;
			yield return 0;
		}
		this.GetComponent<SpriteRenderer>().color = toColor;
	}
}
