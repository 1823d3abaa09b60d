/*
 * Bridges to native restore and alert functions linked into iOS or tvOS builds; on other platforms
 * the calls do nothing. initRestoreCallback stores a managed Action and hands native code a static
 * callback that invokes it when a restore finishes.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;
using AOT;

public class PurchaseNative : MonoBehaviour {

	private delegate void RestoreCallback();

	[DllImport("__Internal")]
	private static extern void _initRestoreCallback(RestoreCallback callback);

	[DllImport("__Internal")]
	private static extern void _showRestoreAlertView(string title, string body);

	[DllImport("__Internal")]
	private static extern void _showNetworkAlertView(string title, string body, string leftBt);

	private static Action pushButtonEvent;

	public static void initRestoreCallback(Action completionHandler)
	{
		pushButtonEvent = completionHandler;
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS) {
			_initRestoreCallback(restoreFinshedEvent);
		}
	}

	/// <summary>
	/// The attribute lets native code call this static method in AOT builds. It relies on
	/// pushButtonEvent having been set by initRestoreCallback first.
	/// </summary>
	[MonoPInvokeCallback(typeof(RestoreCallback))]
	private static void restoreFinshedEvent()
	{
		pushButtonEvent.Invoke();
	}

	public static void showRestoreAlertView(string title, string body)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS) {
			_showRestoreAlertView(title, body);
		}
	}

	public static void showNetworkAlertView(string title, string body, string leftBt)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.tvOS) {
			_showNetworkAlertView(title, body, leftBt);
		}
	}
}
