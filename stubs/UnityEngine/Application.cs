// Stand-in for the Unity engine (headless): Application (the Android phone the game was built for), RuntimePlatform, SystemLanguage.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum SystemLanguage
	{
		English,
		Korean
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		static bool s_InLogCallback;

		public static int targetFrameRate = -1;

		// The last URL given to OpenURL (null when none since the last Engine.Reset).
		public static string lastOpenedURL { get; private set; }

		// From UNITY_PERSISTENT_DATA_PATH (read on each access), else ~/.config/unity3d/quavovel/ginsengking; created on use.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", companyName, productName);
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string streamingAssetsPath
		{
			get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets", "StreamingAssets"); }
		}

		public static string version
		{
			get { return "1.0.0"; }
		}

		public static string identifier
		{
			get { return "com.quavovel.ginsengking"; }
		}

		public static string companyName
		{
			get { return "quavovel"; }
		}

		public static string productName
		{
			get { return "ginsengking"; }
		}

		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static SystemLanguage systemLanguage
		{
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English; }
		}

		public static void OpenURL(string url)
		{
			lastOpenedURL = url;
			Debug.Log("Application.OpenURL: " + url);
		}

		// Saves PlayerPrefs and asks the host to stop (Engine.IsQuitRequested).
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
			Engine.IsQuitRequested = true;
		}

		internal static void CallLogCallback(string condition, string stackTrace, LogType type)
		{
			LogCallback handlers = logMessageReceived;
			if (handlers == null || s_InLogCallback)
			{
				return;
			}
			s_InLogCallback = true;
			try
			{
				foreach (LogCallback h in handlers.GetInvocationList())
				{
					try
					{
						h(condition, stackTrace, type);
					}
					catch (Exception e)
					{
						Console.Error.WriteLine("Exception in a logMessageReceived handler: " + e);
					}
				}
			}
			finally
			{
				s_InLogCallback = false;
			}
		}

		// For Engine.Reset: forgets the last URL and the frame rate, and drops the log handlers of UnityEngine objects.
		internal static void ResetState()
		{
			lastOpenedURL = null;
			targetFrameRate = -1;
			LogCallback handlers = logMessageReceived;
			if (handlers == null)
			{
				return;
			}
			foreach (LogCallback h in handlers.GetInvocationList())
			{
				if (h.Target is Object)
				{
					logMessageReceived -= h;
				}
			}
		}
	}
}
