using System.IO;
using UnityEngine;

/// <summary>
/// Free storage of the device, read on the drive that holds the app's persistent data.
/// </summary>
public static class CLDeviceStorage
{
	/// <summary>
	/// Free space in megabytes.
	/// </summary>
	public static int storageAvailableMb
	{
		get
		{
			DriveInfo drive = new DriveInfo(Path.GetFullPath(Application.persistentDataPath));
			return (int)(drive.AvailableFreeSpace / (1024 * 1024));
		}
	}
}
