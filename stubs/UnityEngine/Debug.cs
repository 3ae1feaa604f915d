// Stand-in for the Unity engine (headless): Debug and LogType (the console, and Application.logMessageReceived).
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}

	public static class Debug
	{
		public static bool isDebugBuild
		{
			get { return true; }
		}

		public static void Log(object message)
		{
			Write(LogType.Log, ToText(message), null);
		}

		public static void Log(object message, Object context)
		{
			Write(LogType.Log, ToText(message), null);
		}

		public static void LogFormat(string format, params object[] args)
		{
			Write(LogType.Log, string.Format(format, args), null);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, ToText(message), null);
		}

		public static void LogWarning(object message, Object context)
		{
			Write(LogType.Warning, ToText(message), null);
		}

		public static void LogWarningFormat(string format, params object[] args)
		{
			Write(LogType.Warning, string.Format(format, args), null);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, ToText(message), Environment.StackTrace);
		}

		public static void LogError(object message, Object context)
		{
			Write(LogType.Error, ToText(message), Environment.StackTrace);
		}

		public static void LogErrorFormat(string format, params object[] args)
		{
			Write(LogType.Error, string.Format(format, args), Environment.StackTrace);
		}

		public static void LogException(Exception exception)
		{
			LogException(exception, null);
		}

		public static void LogException(Exception exception, Object context)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
			{
				Write(LogType.Assert, "Assertion failed", Environment.StackTrace);
			}
		}

		public static void Assert(bool condition, object message)
		{
			if (!condition)
			{
				Write(LogType.Assert, ToText(message), Environment.StackTrace);
			}
		}

		static string ToText(object message)
		{
			return message == null ? "Null" : message.ToString();
		}

		// Prints (warnings and worse with their type and stack trace, on stderr) and raises Application.logMessageReceived.
		static void Write(LogType type, string condition, string stackTrace)
		{
			if (type == LogType.Log)
			{
				Console.Out.WriteLine(condition);
			}
			else if (type == LogType.Warning)
			{
				Console.Out.WriteLine("Warning: " + condition);
			}
			else
			{
				Console.Error.WriteLine(type + ": " + condition + (string.IsNullOrEmpty(stackTrace) ? "" : Environment.NewLine + stackTrace));
			}
			Application.CallLogCallback(condition, stackTrace ?? string.Empty, type);
		}
	}
}
