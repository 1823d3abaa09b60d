/*
 * Starts the Adbrix plugin through Setup and forwards first-time-experience keys to it. Every
 * event sent before Setup has run is dropped.
 */
using IgaworksUnityAOS;

using UnityEngine;

public class STAdBrixUtility {
	public static bool isReady = false;

	public static void Setup() {
		Debug.Log("[ANALYTICS - ADBLIX] Setup.");
		IgaworksUnityPluginAOS.InitPlugin();
		isReady = true;
	}

	// First Time Experience
	public static void SendFirstTimeExperience(string key) {
		if (!isReady) {
			return;
		}
		Debug.Log("[ANALYTICS - ADBLIX] SendFirstTimeExperience : " + key);
		IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(key);
	}
}
