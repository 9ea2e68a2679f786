// Stand-in for the Spine runtime's Skeleton (named by src/Spine/Unity/ISkeletonAnimation.cs only).
namespace Spine
{
	public class Skeleton
	{
	}
}
