public class CLUIConstants
{
	/// <summary>
	/// Project-relative path, so it only works where asset paths are resolved through the editor;
	/// Resources.Load paths are relative to the Resources folder instead.
	/// </summary>
	public static readonly string CLUI_BASE_PATH = "Assets/Resources/CLUI/";
}
