/*
 * Debug toggle that flips the global auto-perfect switch each time ChangeAutoPerfect is called.
 */
using CLViews;
using UnityEngine;

public class STDebugAutoPerfect : MonoBehaviour
{
	private void Start()
	{
		if (AutoPerfectSwitcher.s_isAutoPerfect)
		{
			this.firstFlag = true;
			this._toggle.SetIsOn(AutoPerfectSwitcher.s_isAutoPerfect, null);
		}
	}

	public void ChangeAutoPerfect()
	{
		if (this.firstFlag)
		{
			this.firstFlag = false;
			return;
		}
		AutoPerfectSwitcher.s_isAutoPerfect = !AutoPerfectSwitcher.s_isAutoPerfect;
	}

	[SerializeField]
	private CLToggleView _toggle;

	/// <summary>
	/// Set by Start when auto-perfect is already on, so the next ChangeAutoPerfect call only clears
	/// it and leaves the switch unchanged.
	/// </summary>
	private bool firstFlag;
}
