// Stand-in for the Google Play OBB downloader: the expansion folder is under persistentDataPath; a fetch downloads nothing and leaves an empty main file, so the wait on it ends.
using System.IO;
using UnityEngine;

public static class GooglePlayDownloader
{
	public static string GetExpansionFilePath()
	{
		string path = Path.Combine(Application.persistentDataPath, "obb");
		Directory.CreateDirectory(path);
		return path;
	}

	public static string GetMainOBBPath(string expansionFilePath) { return Existing(expansionFilePath, "main.obb"); }
	public static string GetPatchOBBPath(string expansionFilePath) { return Existing(expansionFilePath, "patch.obb"); }

	public static void FetchOBB()
	{
		string main = Path.Combine(GetExpansionFilePath(), "main.obb");
		if (!File.Exists(main)) File.WriteAllBytes(main, new byte[0]);
	}

	private static string Existing(string folder, string name)
	{
		if (folder == null) return null;
		string path = Path.Combine(folder, name);
		return File.Exists(path) ? path : null;
	}
}
