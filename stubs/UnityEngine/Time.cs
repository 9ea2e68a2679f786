// Stands in for part of the Unity engine: Time (advanced by PlayerLoop.Frame).
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;

		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>
		/// This only moves with Advance, while Unity's reads the real clock, even within a frame.
		/// </summary>
		public static float realtimeSinceStartup => unscaledTime;
		public static int frameCount { get; internal set; }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value < 0f ? 0f : value; }
		}

		internal static void Reset()
		{
			scale = 1f;
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			frameCount = 0;
		}

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			unscaledTime += dt;
			deltaTime = dt * scale;
			time += deltaTime;
			frameCount++;
		}
	}
}
