/*
 * Exposes Title-scene progress messages as properties that call Localization.Get on every read, so
 * the text follows the current language.
 */
using UnityEngine;

public static class LocalizationKey
{

	// Titleシーン
	public static string PROGRESS_MAINTENANCE { get { return Localization.Get("Progress_Maintenance"); }}
	public static string PROGRESS_GETCSRFTOKEN { get { return Localization.Get("Progress_GetCsrfToken"); }}
	public static string PROGRESS_CHECKCLIENTVERSION { get { return Localization.Get("Progress_CheckClientVersion"); }}

}
