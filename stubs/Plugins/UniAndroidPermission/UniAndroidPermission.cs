// Stand-in for UniAndroidPermission: a permission is missing until it is requested, and a request grants it at once.
using System;
using System.Collections.Generic;

public enum AndroidPermission { WRITE_EXTERNAL_STORAGE, RECORD_AUDIO, CAMERA }

public static class UniAndroidPermission
{
	private static readonly HashSet<AndroidPermission> _granted = new HashSet<AndroidPermission>();

	public static bool IsPermitted(AndroidPermission permission) { return _granted.Contains(permission); }

	public static void RequestPremission(AndroidPermission permission, Action onAllow = null, Action onDeny = null)
	{
		_granted.Add(permission);
		if (onAllow != null) onAllow();
	}
}
