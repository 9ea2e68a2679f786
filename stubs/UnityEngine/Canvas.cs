// Stand-in for UnityEngine.Canvas and CanvasGroup, holding their values.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
	}

	public sealed class CanvasGroup : Behaviour
	{
		float a = 1f;

		public float alpha
		{
			get { return a; }
			set { a = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}
	}
}
