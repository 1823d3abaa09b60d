using UnityEngine;

/// <summary>
/// Connection alert panel.
/// </summary>
public class ConnectionAlertPanel : BaseAlertPanel
{
	/// <summary>
	/// Adds no behaviour of its own beyond BaseAlertPanel.
	/// </summary>
	void Start () {
	
	}
}
