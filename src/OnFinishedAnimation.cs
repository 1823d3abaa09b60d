/*
 * Three end-of-animation hooks that stop this object's Animator, deactivate the object, or destroy
 * it.
 */
using System;
using UnityEngine;

public class OnFinishedAnimation : MonoBehaviour
{
	public OnFinishedAnimation()
	{
	}

	public void ActiveFalseAnimation()
	{
		base.GetComponent<Animator>().enabled = false;
	}

	public void ActiveFalseObject()
	{
		base.gameObject.SetActive(false);
	}

	public void DestroyObject()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
