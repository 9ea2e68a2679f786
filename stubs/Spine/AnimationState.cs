// Stand-in for the Spine runtime's AnimationState (named by src/Spine/Unity/ISkeletonAnimation.cs only).
namespace Spine
{
	public class AnimationState
	{
	}
}
