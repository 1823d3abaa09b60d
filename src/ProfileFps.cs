/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class ProfileFps : MonoBehaviour
{
	public ProfileFps()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
