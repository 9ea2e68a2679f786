// Stand-in for DOTween's path tweener (TweenerCore<Vector3, Path, PathOptions>), which takes SetOptions.
using System;

namespace DG.Tweening
{
	public class PathTweener : Tweener
	{
		internal bool closePath;

		internal PathTweener(object target, float duration, Func<Action<float>> setup) : base(target, duration, setup)
		{
		}

		public PathTweener SetOptions(bool closePath, AxisConstraint lockPosition = default, AxisConstraint lockRotation = default)
		{
			this.closePath = closePath;
			return this;
		}
	}
}
