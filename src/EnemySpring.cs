/*
 * When a falling enemy whose target path is this spring's path touches the spring, the spring
 * pulses in scale and the enemy loses gravity and is moved along the EnemySpringPath curve. When
 * that tween completes, the enemy gets gravity and its character controller back and turns to its
 * target.
 */
using DG.Tweening;
using UnityEngine;

public class EnemySpring : MonoBehaviour
{
	Transform thisTF;
	Transform movePointTF;
	Tween moveTween;
	[System.NonSerialized]
	public EnemySpringPath springPath;
	Vector3 initScale;
	public GameObject colliderEffectObj;
	private void Awake()
	{
		thisTF = transform;
		initScale = thisTF.localScale;
		if (springPath == null)
		{
			springPath = thisTF.parent.GetComponent<EnemySpringPath>();
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == ConstData.EnemyLayer)
		{
			Enemy enemy = other.GetComponent<Enemy>();
			// Skips enemies whose targetPath is another path, or that are already off gravity,
			// which includes enemies already being carried.
			if (enemy == null || enemy.targetPath == null || enemy.targetPath.thisTF != springPath.thisTF || enemy.isGravity == false)
			{
				return;
			}

			if (colliderEffectObj != null)
			{
				ResourcePool.Instance.Spawn(colliderEffectObj, thisTF.position, Quaternion.identity);
			}


			// Grows to 1.2 times its scale in 0.1 s, then returns to it in 0.5 s.
			thisTF.DOScale(initScale * 1.2f,0.1f).OnComplete(()=> {
				thisTF.DOScale(initScale, 0.5f);
			});

			if (enemy.pathTF != springPath.thisTF)
			{

				enemy.pathTF = springPath.thisTF;
				enemy.isGravity = false;
				enemy.isGuiding = true;
				enemy.ChangeStateOut(Enemy.StateType.Guide);
				enemy.Rotate(new Vector3(0,0, springPath.pathPointTFs[springPath.pathPointTFs.Length-1].position.z - enemy.curTransform.position.z));
				enemy.SetCharacterController(false);

				if(enemy.moveTween!=null)
				{
					enemy.moveTween.Kill();
				}

				enemy.moveTween =   springPath.SetPathMove(enemy.curTransform).OnComplete(()=> {
					enemy.pathTF = null;
					enemy.moveTween = null;
					enemy.isGravity = true;
					enemy.isGuiding = false;
					enemy.SetCharacterController(true);
					enemy.LookTarget();
				});
			}
		}
	}
}
