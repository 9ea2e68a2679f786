// Stand-in for Spine.Unity's SkeletonAnimation (global, as PanelMain names it): keeps the looping animation it was told to play.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	[SerializeField]
	private string _animationName;

	public string AnimationName
	{
		get { return _animationName; }
		set { _animationName = value; }
	}
}
