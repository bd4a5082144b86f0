// Stand-in for UnityEngine.Time (Unity engine API), written from the project's call sites.
namespace UnityEngine
{
	/// <summary>Frame timing; advanced by Engine.Frame.</summary>
	public static class Time
	{
		#region Fields
		static double scaledTime;
		static double unscaledTimeValue;
		static double fixedTimeValue;
		static float deltaTimeValue;
		static float unscaledDeltaTimeValue;
		static float timeScaleValue = 1f;
		static int frameCountValue;
		/// <summary>True while FixedUpdate runs: time and deltaTime then give the fixed step's values.</summary>
		static bool inFixedStep;
		#endregion

		#region Properties
		/// <summary>Scaled seconds since start; constant within a frame.</summary>
		public static float time
		{
			get { return (float)(inFixedStep ? fixedTimeValue : scaledTime); }
		}

		/// <summary>Scaled frame time (fixedDeltaTime inside FixedUpdate).</summary>
		public static float deltaTime
		{
			get { return inFixedStep ? fixedDeltaTime : deltaTimeValue; }
		}

		public static float unscaledDeltaTime
		{
			get { return unscaledDeltaTimeValue; }
		}

		public static float unscaledTime
		{
			get { return (float)unscaledTimeValue; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)unscaledTimeValue; }
		}

		public static float timeScale
		{
			get { return timeScaleValue; }
			set { timeScaleValue = value; }
		}

		public static float fixedDeltaTime { get; set; } = 0.02f;

		public static int frameCount
		{
			get { return frameCountValue; }
		}
		#endregion

		#region Engine internals
		internal static void Advance(float pDeltaTime)
		{
			frameCountValue++;
			unscaledDeltaTimeValue = pDeltaTime;
			unscaledTimeValue += pDeltaTime;
			deltaTimeValue = pDeltaTime * timeScaleValue;
			scaledTime += deltaTimeValue;
		}

		/// <summary>Starts the next fixed step if one is due (the fixed clock trails the frame clock).</summary>
		internal static bool BeginFixedStep()
		{
			if (fixedDeltaTime <= 0f || fixedTimeValue + fixedDeltaTime > scaledTime) return false;
			fixedTimeValue += fixedDeltaTime;
			inFixedStep = true;
			return true;
		}

		internal static void EndFixedStep()
		{
			inFixedStep = false;
		}

		internal static void Reset()
		{
			scaledTime = 0;
			unscaledTimeValue = 0;
			fixedTimeValue = 0;
			deltaTimeValue = 0f;
			unscaledDeltaTimeValue = 0f;
			timeScaleValue = 1f;
			fixedDeltaTime = 0.02f;
			frameCountValue = 0;
			inFixedStep = false;
		}
		#endregion
	}
}
