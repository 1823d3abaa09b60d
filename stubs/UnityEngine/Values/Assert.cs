// Part of the stand-in for the Unity engine: UnityEngine.Assertions (Assert throws AssertionException).
using System;
using System.Collections.Generic;

namespace UnityEngine.Assertions
{
	public class AssertionException : Exception
	{
		public AssertionException(string message, string userMessage) : base(userMessage == null ? message : message + "\n" + userMessage) { }
	}

	public static class Assert
	{
		public static bool raiseExceptions = true;
		/// <summary>
		/// Unity marks its Assert methods Conditional on UNITY_ASSERTIONS, so their calls drop out
		/// of builds without that symbol; here every call is checked.
		/// </summary>
		static void Fail(string message, string userMessage)
		{
			if (raiseExceptions) throw new AssertionException(message, userMessage);
			Debug.LogError(userMessage == null ? message : message + "\n" + userMessage);
		}
		public static void IsTrue(bool condition) => IsTrue(condition, null);
		public static void IsTrue(bool condition, string message) { if (!condition) Fail("Value was False", message); }
		public static void IsFalse(bool condition) => IsFalse(condition, null);
		public static void IsFalse(bool condition, string message) { if (condition) Fail("Value was True", message); }
		public static void IsNull<T>(T value) where T : class => IsNull(value, null);
		public static void IsNull<T>(T value, string message) where T : class { if (!IsNullLike(value)) Fail("Value was not Null", message); }
		public static void IsNotNull<T>(T value) where T : class => IsNotNull(value, null);
		public static void IsNotNull<T>(T value, string message) where T : class { if (IsNullLike(value)) Fail("Value was Null", message); }
		public static void AreEqual<T>(T expected, T actual) => AreEqual(expected, actual, null);
		public static void AreEqual<T>(T expected, T actual, string message) { if (!EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are not equal.\nExpected: " + expected + " == " + actual, message); }
		public static void AreNotEqual<T>(T expected, T actual) => AreNotEqual(expected, actual, null);
		public static void AreNotEqual<T>(T expected, T actual, string message) { if (EqualityComparer<T>.Default.Equals(expected, actual)) Fail("Values are equal.\nExpected: " + expected + " != " + actual, message); }
		// A destroyed engine object compares equal to null through its own == operator.
		static bool IsNullLike(object value) => value == null || value.Equals(null);
	}
}
