// Stand-in for the Unity engine (headless): Time (game time advanced by Engine.Tick).
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static double s_Time;
		static double s_UnscaledTime;
		static float s_DeltaTime;
		static float s_UnscaledDeltaTime;
		static int s_FrameCount;
		static readonly Stopwatch s_Clock = Stopwatch.StartNew();

		public static float timeScale = 1f;

		public static float time
		{
			get { return (float)s_Time; }
		}

		public static double timeAsDouble
		{
			get { return s_Time; }
		}

		public static float unscaledTime
		{
			get { return (float)s_UnscaledTime; }
		}

		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		public static float unscaledDeltaTime
		{
			get { return s_UnscaledDeltaTime; }
		}

		public static float smoothDeltaTime
		{
			get { return s_DeltaTime; }
		}

		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)s_Clock.Elapsed.TotalSeconds; }
		}

		internal static void Advance(float dt)
		{
			s_UnscaledDeltaTime = dt;
			s_DeltaTime = dt * timeScale;
			s_UnscaledTime += dt;
			s_Time += s_DeltaTime;
			s_FrameCount++;
		}

		internal static void Reset()
		{
			s_Time = 0;
			s_UnscaledTime = 0;
			s_DeltaTime = 0f;
			s_UnscaledDeltaTime = 0f;
			s_FrameCount = 0;
			timeScale = 1f;
		}
	}
}
