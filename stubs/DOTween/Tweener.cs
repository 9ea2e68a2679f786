// Stand-in for DOTween's Tweener: a tween whose setter is built from its target's values when it starts.
using System;

namespace DG.Tweening
{
	public class Tweener : Tween
	{
		private readonly Func<Action<float>> setup;
		private Action<float> setter;

		internal Tweener(object target, float duration, Func<Action<float>> setup) : base(target, duration)
		{
			this.setup = setup;
		}

		internal override void Startup()
		{
			setter = setup();
		}

		internal override void Apply(float easedPosition)
		{
			setter(easedPosition);
		}
	}
}
