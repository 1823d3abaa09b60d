using System;
using UnityEngine;

/// <summary>
/// Opens the old-generation NGUI alert panels. Each call makes a new panel from its prefab under
/// "UI Root"; the panel fades in, runs the chosen callback on a button and destroys itself.
/// </summary>
public static class AlertController
{
	public static readonly string CONSENT_ALERT_PATH = "Prefabs/Utility/ConsentAlertPanel";
	public static readonly string SELECTION_ALERT_PATH = "Prefabs/Utility/SelectionAlertPanel";
	public static readonly string WHICH_PLAY_ALERT_PATH = "Prefabs/Utility/WhichPlayAlertPanel";

	/// <summary>
	/// Placeholder in a localized text that ReplaceText fills in.
	/// </summary>
	public static readonly string REPLACE_MARK = "{0}";

	/// <summary>
	/// An alert with one OK button; okAction runs when it is pressed. With allowDestroy false the
	/// panel stays open after OK.
	/// </summary>
	public static GameObject CreateConsentAlert(string text, Action okAction = null, bool allowDestroy = true)
	{
		GameObject alert = CreatePanel(CONSENT_ALERT_PATH);
		alert.GetComponent<ConsentAlertPanel>().SetUp(text, okAction, allowDestroy);
		return alert;
	}

	/// <summary>
	/// An alert with yes and no buttons.
	/// </summary>
	public static GameObject CreateSelectionAlert(string text, Action yesAction, Action noAction = null)
	{
		GameObject alert = CreatePanel(SELECTION_ALERT_PATH);
		alert.GetComponent<SelectionAlertPanel>().SetUp(text, yesAction, noAction);
		return alert;
	}

	/// <summary>
	/// An alert with a header and two choices plus a back button that calls neither.
	/// </summary>
	public static GameObject CreateWhichPlayAlert(string header, string text, Action leftAction, Action rightAction)
	{
		GameObject alert = CreatePanel(WHICH_PLAY_ALERT_PATH);
		alert.GetComponent<WhichPlayAlertPanel>().SetUp(header, text, leftAction, rightAction);
		return alert;
	}

	/// <summary>
	/// Puts value where the text has the {0} mark.
	/// </summary>
	public static string ReplaceText(string text, string value)
	{
		return text.Replace(REPLACE_MARK, value);
	}

	private static GameObject CreatePanel(string path)
	{
		GameObject prefab = Resources.Load(path) as GameObject;
		return NGUITools.AddChild(GameObject.Find("UI Root"), prefab);
	}
}
