// Stand-in for the Unity engine: Time, driven by the frames the player (UnityEngine.StandIn.Player.Frame) runs.
namespace UnityEngine
{
	public sealed class Time
	{
		// Clocks are summed in double so that many small steps land on round values.
		private static double s_Time;
		private static float s_DeltaTime;
		private static double s_UnscaledTime;
		private static float s_UnscaledDeltaTime;
		private static double s_LevelLoadTime;
		private static int s_FrameCount;
		private static float s_TimeScale = 1f;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_DeltaTime; } }
		/// <summary>
		/// Returns the raw deltaTime in this stub, unlike Unity, which smooths it over recent
		/// frames.
		/// </summary>
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
		public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
		public static float fixedTime { get { return (float)s_Time; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static int frameCount { get { return s_FrameCount; } }
		public static int renderedFrameCount { get { return s_FrameCount; } }
		public static int captureFramerate { get; set; }

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float dt)
		{
			if (dt < 0f) dt = 0f;
			s_FrameCount++;
			s_UnscaledDeltaTime = dt;
			s_UnscaledTime += dt;
			// maximumDeltaTime is not applied here, so one long step passes whole into deltaTime,
			// unlike Unity, which caps it.
			s_DeltaTime = dt * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		internal static void LevelLoaded() { s_LevelLoadTime = s_Time; }

		internal static void ResetClock()
		{
			s_Time = s_UnscaledTime = s_LevelLoadTime = 0.0;
			s_DeltaTime = s_UnscaledDeltaTime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}
}
