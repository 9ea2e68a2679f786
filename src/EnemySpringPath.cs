/*
 * Caches its transform and samples its curve points once, at Awake.
 */
using DG.Tweening;
using UnityEngine;

public class EnemySpringPath : EnemyPathBase
{
	[System.NonSerialized]
	public Transform thisTF;
	private void Awake()
	{
		thisTF = transform;
		realPoints = MyBezier.GetBezier(pathPointTFs);
	}

}
