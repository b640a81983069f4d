// A plain stand-in for the Unity engine: Time (virtual time that the frame loop advances).
using System;

namespace UnityEngine
{
	public static class Time
	{
		static double s_Time;
		static double s_UnscaledTime;
		static double s_FixedTime;
		static float s_DeltaTime;
		static float s_UnscaledDeltaTime;
		static bool s_InFixed;
		static int s_FrameCount;
		static float s_TimeScale = 1f;
		static float s_FixedDeltaTime = 0.02f;

		// In FixedUpdate, time and deltaTime are those of the fixed step, as in Unity.
		public static float time { get { return (float)(s_InFixed ? s_FixedTime : s_Time); } }
		public static float deltaTime { get { return s_InFixed ? s_FixedDeltaTime : s_DeltaTime; } }
		public static int frameCount { get { return s_FrameCount; } }
		internal static float unscaledTime { get { return (float)s_UnscaledTime; } }
		internal static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }

		public static float fixedDeltaTime
		{
			get { return s_FixedDeltaTime; }
			set { s_FixedDeltaTime = Math.Max(0.0001f, value); }
		}

		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = Math.Max(0f, value); }
		}

		internal static void BeginFrame()
		{
			int rate = Application.targetFrameRate;
			float dt = 1f / (rate > 0 ? rate : 60);
			s_FrameCount++;
			s_UnscaledDeltaTime = dt;
			s_UnscaledTime += dt;
			s_DeltaTime = dt * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		// Whether the frame's time holds a fixed step.
		internal static bool fixedStepDue { get { return s_FixedTime + s_FixedDeltaTime <= s_Time + 1e-6; } }

		// Takes the next fixed step if the frame's time holds it.
		internal static bool NextFixedStep()
		{
			if (s_FixedTime + s_FixedDeltaTime > s_Time + 1e-6) return false;
			s_FixedTime += s_FixedDeltaTime;
			s_InFixed = true;
			return true;
		}

		internal static void EndFixedStep() { s_InFixed = false; }

		internal static void Reset()
		{
			s_Time = s_UnscaledTime = s_FixedTime = 0;
			s_DeltaTime = s_UnscaledDeltaTime = 0;
			s_InFixed = false;
			s_FrameCount = 0;
			s_TimeScale = 1f;
			s_FixedDeltaTime = 0.02f;
		}
	}
}
