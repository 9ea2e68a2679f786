// Stands in for part of the Unity engine: Random (seedable).
namespace UnityEngine
{
	public static class Random
	{
		/// <summary>
		/// Every run starts from seed 0 and repeats its sequence, while Unity seeds its generator
		/// differently at startup.
		/// </summary>
		static System.Random rng = new System.Random(0);
		static int currentSeed;

		public static int seed
		{
			get { return currentSeed; }
			set { currentSeed = value; rng = new System.Random(value); }
		}

		internal static void Reset() { seed = 0; }

		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

		public static float Range(float min, float max) => min + (max - min) * value;

		public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);
	}
}
