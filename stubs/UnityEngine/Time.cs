// Stand-in for the Unity engine (headless): Time (game time advanced by Engine.Tick).

namespace UnityEngine
{
	public static class Time
	{
		static double s_Time;
		static float s_DeltaTime;
		static int s_FrameCount;

		public static float timeScale = 1f;

		public static double timeAsDouble
		{
			get { return s_Time; }
		}

		public static float deltaTime
		{
			get { return s_DeltaTime; }
		}

		public static int frameCount
		{
			get { return s_FrameCount; }
		}

		internal static void Advance(float dt)
		{
			// Unlike Unity, deltaTime has no maximumDeltaTime cap; any dt passes.
			s_DeltaTime = dt * timeScale;
			s_Time += s_DeltaTime;
			s_FrameCount++;
		}

		internal static void Reset()
		{
			s_Time = 0;
			s_DeltaTime = 0f;
			s_FrameCount = 0;
			timeScale = 1f;
		}
	}
}
