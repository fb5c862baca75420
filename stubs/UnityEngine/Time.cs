// Stand-in for the Unity engine's Time: the clock of the Engine's fixed 1/60 s frames. Scaled and
// unscaled time, frame count, timeScale; realtimeSinceStartup advances by the frame step too
// (deterministic, not the wall clock).
namespace UnityEngine
{
	public static class Time
	{
		internal static float timeValue, timeSinceLevelLoadValue, realtimeValue, deltaValue, unscaledDeltaValue;
		internal static int frameCountValue;
		static float scale = 1f;

		public static float deltaTime { get { return deltaValue; } }
		public static float unscaledDeltaTime { get { return unscaledDeltaValue; } }
		public static float time { get { return timeValue; } }
		public static float timeSinceLevelLoad { get { return timeSinceLevelLoadValue; } }
		public static float realtimeSinceStartup { get { return realtimeValue; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get { return frameCountValue; } }
		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float frame)
		{
			frameCountValue++;
			unscaledDeltaValue = frame;
			deltaValue = frame * scale;
			timeValue += deltaValue;
			timeSinceLevelLoadValue += deltaValue;
			realtimeValue += frame;
		}

		internal static void ResetState()
		{
			timeValue = timeSinceLevelLoadValue = realtimeValue = deltaValue = unscaledDeltaValue = 0f;
			frameCountValue = 0;
			scale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}
}
