// Stand-in for DOTween's enums (Ease, LoopType, PathType, PathMode, RotateMode, AxisConstraint), numbered as DOTween numbers them.
using System;

namespace DG.Tweening
{
	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
		InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
		InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash
	}

	public enum LoopType
	{
		Restart, Yoyo, Incremental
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

	[Flags]
	public enum AxisConstraint
	{
		None = 0, X = 2, Y = 4, Z = 8, W = 16
	}
}
