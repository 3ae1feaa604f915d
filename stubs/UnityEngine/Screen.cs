// Stand-in for the phone's screen and device (headless): Screen (1080x1920 at 420 dpi), SleepTimeout, SystemInfo,
// and ScreenCapture, the renderer's stand-in, which writes a blank 1x1 PNG where Unity on a phone writes the shot.
using System.IO;

namespace UnityEngine
{
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		private static int m_Width = 1080;
		private static int m_Height = 1920;

		public static int width
		{
			get { return m_Width; }
		}

		public static int height
		{
			get { return m_Height; }
		}

		public static float dpi
		{
			get { return 420f; }
		}

		public static int sleepTimeout = SleepTimeout.SystemSetting;

		// Back to the phone's defaults (for Engine.Reset).
		internal static void Reset()
		{
			m_Width = 1080;
			m_Height = 1920;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	public static class SystemInfo
	{
		public static float batteryLevel
		{
			get { return 1f; }
		}
	}

	public static class ScreenCapture
	{
		// A valid 1x1 transparent RGBA PNG.
		private static readonly byte[] BlankPng =
		{
			0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D, 0x49, 0x48, 0x44, 0x52,
			0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x01, 0x08, 0x06, 0x00, 0x00, 0x00, 0x1F, 0x15, 0xC4,
			0x89, 0x00, 0x00, 0x00, 0x0B, 0x49, 0x44, 0x41, 0x54, 0x78, 0x9C, 0x63, 0x60, 0x00, 0x02, 0x00,
			0x00, 0x05, 0x00, 0x01, 0x7A, 0x5E, 0xAB, 0x3F, 0x00, 0x00, 0x00, 0x00, 0x49, 0x45, 0x4E, 0x44,
			0xAE, 0x42, 0x60, 0x82
		};

		public static void CaptureScreenshot(string filename)
		{
			CaptureScreenshot(filename, 1);
		}

		public static void CaptureScreenshot(string filename, int superSize)
		{
			string path = Path.Combine(Application.persistentDataPath, filename);
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir))
			{
				Directory.CreateDirectory(dir);
			}
			File.WriteAllBytes(path, BlankPng);
		}
	}
}
