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
		public static void Log(object message)
		{
			// Log and Warning pass an empty stack trace to logMessageReceived, unlike Unity, which
			// by default passes the script stack trace for these types too.
			Write(LogType.Log, ToText(message), null);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, ToText(message), null);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, ToText(message), Environment.StackTrace);
		}

		public static void LogException(Exception exception)
		{
			LogException(exception, null);
		}

		public static void LogException(Exception exception, Object context)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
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
