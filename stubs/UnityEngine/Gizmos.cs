// Stand-in for UnityEngine.Gizmos: holds its color and draws nothing.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawWireCube(Vector3 center, Vector3 size) { }

		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
