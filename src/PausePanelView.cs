/*
 * Makes the pause buttons usable again each time a pause panel starts, by setting the shared
 * static flag they all check.
 */
using UnityEngine;

public class PausePanelView : MonoBehaviour
{
	public static bool s_canPushPauseButtons;

	public PausePanelView()
	{
	}

	private void Start()
	{
		PausePanelView.s_canPushPauseButtons = true;
	}
}
