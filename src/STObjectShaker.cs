/*
 * Shakes this object by 0.3 on x and y for half a second.
 */
using UnityEngine;

public class STObjectShaker : MonoBehaviour
{
	public void Shake()
	{
		iTween.ShakePosition(this.gameObject, 
			iTween.Hash("x", 0.3f, 
				"y", 0.3f,
				"time", 0.5f)
		);
	}
}
