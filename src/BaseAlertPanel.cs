using UnityEngine;

/// <summary>
/// Base alert panel.
/// </summary>
public class BaseAlertPanel : MonoBehaviour
{
	/// <summary>
	/// The Android back key is blocked while any alert is enabled. This is a single shared flag, so
	/// closing one of two open alerts re-enables the key.
	/// </summary>
	void OnEnable()
	{
		InputUtils.canGetAndroidBackKey = false;
	}

	void OnDisable()
	{
		InputUtils.canGetAndroidBackKey = true;
	}
}
