// Part of the stand-in for the Unity engine: Debug, writing to the console and raising Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		// Hook for the start/tests: every message passes here; set Quiet to silence the console.
		public static event Action<string, LogType> MessageLogged;
		public static bool Quiet;
		/// <summary>
		/// Fixed at true here, while Unity gives true only in the Editor and in development builds.
		/// </summary>
		public static bool isDebugBuild => true;
		public static bool developerConsoleVisible { get; set; }

		internal static void Write(LogType type, object message, string stack = "")
		{
			string text = message == null ? "Null" : message.ToString();
			MessageLogged?.Invoke(text, type);
			Application.RaiseLog(text, stack, type);
			if (Quiet) return;
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "[Warning] " : "[" + type + "] ";
			Console.WriteLine(prefix + text + (type == LogType.Exception && stack.Length > 0 ? "\n" + stack : ""));
		}

		public static void Log(object message) => Write(LogType.Log, message);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		/// <summary>
		/// The context object is ignored in each overload that takes one, while Unity uses it to
		/// highlight that object in the Editor.
		/// </summary>
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
		public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception == null ? "Null" : exception.GetType().Name + ": " + exception.Message, exception?.StackTrace ?? "");
		public static void LogException(Exception exception, Object context) => LogException(exception);
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
		/// <summary>
		/// Does nothing here, while in the Unity Editor it pauses play mode.
		/// </summary>
		public static void Break() { }
		/// <summary>
		/// DrawLine and DrawRay draw nothing here, while Unity draws them in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
	}
}
