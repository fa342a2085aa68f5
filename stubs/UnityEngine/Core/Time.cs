// Stand-in for the Unity engine: Time (scaled and unscaled, one fixed step per frame).
namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		internal static double s_UnscaledTime;
		internal static float s_DeltaTime;
		internal static float s_UnscaledDeltaTime;
		internal static float s_TimeScale;
		internal static float s_FrameScale;
		internal static float s_FixedDeltaTime;
		internal static int s_FrameCount;
		internal static bool s_InFixed;

		static Time()
		{
			Reset();
		}

		internal static void Reset()
		{
			s_Time = 0;
			s_UnscaledTime = 0;
			s_TimeScale = 1f;
			s_FrameScale = 1f;
			s_FixedDeltaTime = 0.02f;
			s_UnscaledDeltaTime = EngineHost.FrameStep;
			s_DeltaTime = s_UnscaledDeltaTime;
			s_FrameCount = 0;
			s_InFixed = false;
		}

		internal static void BeginFrame(float step)
		{
			s_FrameCount++;
			s_FrameScale = s_TimeScale;
			s_UnscaledDeltaTime = step;
			s_DeltaTime = step * s_FrameScale;
			s_Time += s_DeltaTime;
			s_UnscaledTime += step;
		}

		public static float deltaTime => s_InFixed ? s_FixedDeltaTime * s_FrameScale : s_DeltaTime;

		public static float unscaledDeltaTime => s_UnscaledDeltaTime;

		public static float fixedDeltaTime
		{
			get => s_FixedDeltaTime;
			set => s_FixedDeltaTime = value > 0f ? value : s_FixedDeltaTime;
		}

		public static float timeScale
		{
			get => s_TimeScale;
			set => s_TimeScale = value < 0f ? 0f : value;
		}
	}
}
