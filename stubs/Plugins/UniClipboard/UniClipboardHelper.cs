// Stand-in for UniClipboard's platform helper: the clipboard is a string kept in the process.
public static class UniClipboardHelper
{
	public static class PC
	{
		public static string clipBoard { get; set; } = "";
	}
}
