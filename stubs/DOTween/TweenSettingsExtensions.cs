// Stand-in for DOTween's TweenSettingsExtensions (chained settings that keep the tween's type).
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		/// <summary>
		/// The ease is ignored here, so every tween runs linearly; DOTween applies it and defaults
		/// to OutQuad.
		/// </summary>
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
		{
			t.isIndependentUpdate = isIndependentUpdate;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween
		{
			t.loops = tweenParams.loops;
			t.loopType = tweenParams.loopType;
			t.isSpeedBased = tweenParams.isSpeedBased;
			return t;
		}
	}
}
