/*
 * Destroys the parent GameObject, and with it this object and all its siblings.
 */
using System;
using UnityEngine;

public class CallOnFinishedResumeAnimation : MonoBehaviour
{
	public CallOnFinishedResumeAnimation()
	{
	}

	public void CallOnFinishedAnimation()
	{
		UnityEngine.Object.Destroy(base.transform.parent.gameObject);
	}
}
