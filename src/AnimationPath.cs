using UnityEngine;

/// <summary>
/// 动画路径
/// </summary>
public class AnimationPath :MonoBehaviour
{
	
}
