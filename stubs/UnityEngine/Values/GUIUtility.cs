// Part of the stand-in for the Unity engine: GUIUtility (the clipboard is kept in memory) and GUILayout (immediate-mode GUI draws nothing).
namespace UnityEngine
{
	public class GUIUtility
	{
		public static string systemCopyBuffer { get; set; } = "";
	}

	public sealed class GUILayoutOption { }

	public class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
	}
}
