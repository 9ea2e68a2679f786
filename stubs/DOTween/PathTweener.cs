// Stand-in for DOTween's path tweener (TweenerCore<Vector3, Path, PathOptions>), which takes SetOptions.
using System;

namespace DG.Tweening
{
	public class PathTweener : Tweener
	{
		internal bool closePath;
		internal AxisConstraint lockPosition;

		internal PathTweener(object target, float duration, Func<Action<float>> setup) : base(target, duration, setup)
		{
		}

		public PathTweener SetOptions(bool closePath, AxisConstraint lockPosition = AxisConstraint.None, AxisConstraint lockRotation = AxisConstraint.None)
		{
			this.closePath = closePath;
			this.lockPosition = lockPosition;
			return this;
		}
	}
}
