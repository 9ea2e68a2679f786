// Stand-in for DOTween's enums (Ease, LoopType, PathType, PathMode, RotateMode, AxisConstraint).

namespace DG.Tweening
{
	public enum Ease
	{
		Linear
	}

	public enum LoopType
	{
		Restart, Yoyo
	}

	public enum PathType
	{
		Linear, CatmullRom
	}

	public enum PathMode
	{
		Full3D = 1
	}

	public enum RotateMode
	{
		Fast, FastBeyond360
	}

	public enum AxisConstraint
	{
	}
}
