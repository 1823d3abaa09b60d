// Part of the stand-in for the Unity engine: the Android Java bridge (no Java side here: calls answer empty values).
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		readonly string className;
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		protected AndroidJavaObject() { }
		// A reference-type answer is an empty stand-in object (or "" for a string), so chained calls keep going.
		internal static T Empty<T>()
		{
			if (typeof(T) == typeof(string)) return (T)(object)"";
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("java.lang.Object");
			if (typeof(T) == typeof(AndroidJavaClass)) return (T)(object)new AndroidJavaClass("java.lang.Class");
			return default(T);
		}
		// Runnables handed to Java (runOnUiThread and the like) are run at once.
		static void RunRunnables(object[] args)
		{
			if (args == null) return;
			foreach (object a in args) if (a is AndroidJavaRunnable r) r();
		}
		public void Call(string methodName, params object[] args) => RunRunnables(args);
		/// <summary>
		/// No Java method runs here. Where Unity returns what the Java method gave back, this
		/// returns Empty&lt;T&gt;, so a number or bool comes back as zero or false.
		/// </summary>
		public T Call<T>(string methodName, params object[] args) { RunRunnables(args); return Empty<T>(); }
		public void CallStatic(string methodName, params object[] args) => RunRunnables(args);
		public T CallStatic<T>(string methodName, params object[] args) { RunRunnables(args); return Empty<T>(); }
		public T Get<T>(string fieldName) => Empty<T>();
		public void Set<T>(string fieldName, T val) { }
		public T GetStatic<T>(string fieldName) => Empty<T>();
		public void SetStatic<T>(string fieldName, T val) { }
		/// <summary>
		/// Unity hands back the JNI reference behind the object, but this stub always gives
		/// IntPtr.Zero, and Dispose below frees nothing.
		/// </summary>
		public IntPtr GetRawObject() => IntPtr.Zero;
		public IntPtr GetRawClass() => IntPtr.Zero;
		public void Dispose() { }
		public override string ToString() => className ?? base.ToString();
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		public readonly AndroidJavaClass javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = new AndroidJavaClass(javaInterface); }
		public AndroidJavaProxy(AndroidJavaClass javaInterface) { this.javaInterface = javaInterface; }
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			var m = GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
			return m?.Invoke(this, args) as AndroidJavaObject;
		}
	}

	public static class AndroidJNI
	{
		public static int AttachCurrentThread() => 0;
		public static int DetachCurrentThread() => 0;
		public static int PushLocalFrame(int capacity) => 0;
		public static IntPtr PopLocalFrame(IntPtr ptr) => IntPtr.Zero;
		public static IntPtr FindClass(string name) => IntPtr.Zero;
		public static void ExceptionClear() { }
		public static IntPtr ExceptionOccurred() => IntPtr.Zero;
	}

	public static class AndroidJNIHelper
	{
		public static bool debug { get; set; }
	}
}
