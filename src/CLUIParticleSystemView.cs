using UnityEngine;

/// <summary>
/// CL view over a UI particle effect. Enabling shows the effect object and disabling hides it, so
/// its particles start again each time it is shown.
/// </summary>
public class CLUIParticleSystemView : CLViews.CLUIComponentView
{
	public override void SetEnable(bool enable)
	{
		this.gameObject.SetActive(enable);
	}

	public override bool IsEnable()
	{
		return this.gameObject.activeSelf;
	}
}
