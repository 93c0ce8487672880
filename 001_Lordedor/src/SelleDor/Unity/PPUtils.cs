using UnityEngine;

namespace SelleDor.Unity
{
	/// <summary>
	/// The SDK's log helpers over Debug. Log and LogWarning print only at the DEBUG log level of
	/// SelleDorSettings; errors and failed assertions always print.
	/// </summary>
	public static class PPUtils
	{
		private const string TAG = "[SelleDor] ";

		/// <summary>
		/// The parts are joined with nothing between them: Log("a:", "b") prints "a:b".
		/// </summary>
		public static void Log(params object[] messages)
		{
			if (SelleDorSettings.LogLevel != Constants.LogLevel.DEBUG)
				return;
			Debug.Log(TAG + string.Concat(messages));
		}

		public static void LogWarning(params object[] messages)
		{
			if (SelleDorSettings.LogLevel != Constants.LogLevel.DEBUG)
				return;
			Debug.LogWarning(TAG + string.Concat(messages));
		}

		public static void LogError(params object[] messages)
		{
			Debug.LogError(TAG + string.Concat(messages));
		}

		public static void Assert(bool condition, string message)
		{
			if (!condition)
				Debug.LogError(TAG + "Assertion failed: " + message);
		}

		/// <summary>
		/// Asserts that a Unity object is there; a destroyed object counts as missing.
		/// </summary>
		public static void Assert(Object obj, string message)
		{
			Assert(obj != null, message);
		}
	}
}
