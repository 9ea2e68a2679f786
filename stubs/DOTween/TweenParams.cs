// Stand-in for DOTween's TweenParams: loop and speed settings handed to a tween by SetAs.
namespace DG.Tweening
{
	public class TweenParams
	{
		internal int loops = 1;
		internal LoopType loopType;
		internal bool isSpeedBased;

		public TweenParams SetLoops(int loops, LoopType loopType)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		public TweenParams SetSpeedBased(bool isSpeedBased = true)
		{
			this.isSpeedBased = isSpeedBased;
			return this;
		}
	}
}
