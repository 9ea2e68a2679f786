/*
 * Drives an AfterEnemy while it walks on the lower track. On entry it marks the down state, shows
 * the walk effect and, unless in formation, rolls whether it heads for an attack spot. Each
 * update, a wall hit faces it by the nearer door and returns it to DownUp, and formation members
 * walk to their formation z. The attack-spot walker stops 3 units from the player and starts a
 * skill, and other walkers go back up once close enough. Exit hides the effect and unregisters
 * formation members.
 */
using UnityEngine;

/// <summary>
/// 下降中行走
/// </summary>
public class DownWalkAfterEnemy : StateMachineBehaviour
{
    protected AfterEnemy target;
	private bool isAfterSkill;
    private Vector3 lastPlayerPos = Vector3.zero;
	private Vector3 targetPoint = Vector3.zero;

	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (target == null)
        {
            target = animator.transform.parent.GetComponent<AfterEnemy>();
        }
        target.isDownState = true;

        if (!target.isFormation)
        {
            // Range(0,10) gives 0..9 and 0 to 4 set isAfterSkill, a 50% chance; formation members
            // keep whatever value was left from before.
            isAfterSkill = (Random.Range(0, 10) >= 5) ? false : true;
        }

        target.downWalkEffect.SetActive(true);
	}

    /// <summary>
    /// 移动到目标
    /// </summary>
	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (target == null)
        {
            OnStateEnter(animator, stateInfo, layerIndex);
            return;
        }

		if (target.curStateType != Enemy.StateType.DownWalk)
		{
			return;
		}

        // Nothing moves while the player is dead or bitten.
        if (target.isPlayerDead || target.isPlayerBite)
        {
            return;
        }

        // Branch order matters: the wall check wins over formation, which wins over the
        // attack-spot walk.
        if (target.isCollideWall)
        {
            CheckWall();
        }
        else if(target.isFormation) 
        {
            FormationAction(target.formationTarget.z);
        }
        else if (isAfterSkill)
        {
            AfterAttack();
        }
        else
        {
			MoveToPlayer();
        }
    }

    /// <summary>
    /// 退出状态
    /// </summary>
	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        target.downWalkEffect.SetActive(false);

        target.isDownState = false;

		if (target.isFormation)
		{
			target.UnRegister();
		}
	}

    /// <summary>
    /// 检查轨道终点
    /// </summary>
    void CheckWall()
    {
       Vector3 pos = target.curTransform.position;

        // Compares the distance to each track door: nearer door 1 faces back with Left, otherwise
        // forward with Right, then it leaves the down walk through DownUp.
        if (Mathf.Abs(pos.z - target.doorTFs[0].position.z) 
            > Mathf.Abs(target.curTransform.position.z - target.doorTFs[1].position.z))
        {
            target.Rotate(Vector3.back);

            target.moveMode = Enemy.MoveMode.Left;
        }
        else
        {
            target.Rotate(Vector3.forward);

            target.moveMode = Enemy.MoveMode.Right;
        }

        target.ChangeState(Enemy.StateType.DownUp);
    }

    /// <summary>
    /// 编队行为
    /// </summary>
    void FormationAction(float targetZ)
    {
        // On arrival it turns once to face its target and then stands still; until then it walks
        // at twice walkSpeed.
        if (IsReachTarget(targetZ))
        {
            if (!target.isReachTarget)
            {
                target.isReachTarget = true;

                SetRotationToTarget(target.target.curTransform.position.z);
            }
        }
        else
        {
            SetRotationToTarget(targetZ);

            target.moveSpeed = target.walkSpeed;
            target.DoMove(2.0f * target.moveSpeed);
        }
    }

	/// <summary>
	/// 下降后自动寻找攻击点
	/// </summary>
	void AfterAttack()
	{
		Vector3 playerPos = target.target.curTransform.position;

		// The attack point is recomputed only after the player moves 2 or more units in z since
		// the last recompute; lastPlayerPos starts at zero.
		if (playerPos.z - lastPlayerPos.z >= 2.0f || playerPos.z - lastPlayerPos.z <= -2.0f)
		{
			lastPlayerPos = target.target.curTransform.position;

			targetPoint = target.target.curTransform.position;

			// A player with zero rotation puts the point 3 units lower in z, any other rotation 3
			// units higher; a player at z 10 with no rotation gives 7.
			if (target.target.curTransform.eulerAngles == Vector3.zero)
			{
				targetPoint.z -= 3.0f;
			}
			else
			{
				targetPoint.z += 3.0f;
			}

			targetPoint.z = CorrectPointZ(targetPoint.z);
		}

		// Within 0.2 of the point it faces the player and starts a skill.
		if (Mathf.Abs(targetPoint.z - target.curTransform.position.z) <= 0.2f)
		{
			SetRotationToTarget(target.target.curTransform.position.z);

			target.ChangeState(Enemy.StateType.Skill);
		}
		else
		{
			SetRotationToTarget(targetPoint.z);

			target.moveSpeed = target.walkSpeed;
			target.DoMove(target.moveSpeed);
		}
	}

	/// <summary>
	/// 修正点的Z轴坐标
	/// </summary>
	private float CorrectPointZ(float pointZ)
	{
        // A point within 2 inward of the nearer door, or past it, is moved 6 units toward the
        // other door. With door 0 at z 0 and door 1 at z 30, point 1.5 becomes 7.5 and point 15
        // stays.
        float correctZ = pointZ;

        if (Mathf.Abs(pointZ - LevelManger.Instance.doorTFs[0].position.z) <=
            Mathf.Abs(LevelManger.Instance.doorTFs[1].position.z - pointZ))
        {
            if (pointZ - LevelManger.Instance.doorTFs[0].position.z <= 2.0f)
            {
                correctZ = pointZ + 6.0f;
            }
        }
        else
        {
            if (LevelManger.Instance.doorTFs[1].position.z - pointZ <= 2.0f)
            {
                correctZ = pointZ - 6.0f;
            }
        }

        return correctZ;
	}

    /// <summary>
    /// 更改朝向走向主角
    /// </summary>
    private void MoveToPlayer()
    {
        Vector3 playerPos = target.target.curTransform.position;

        // Within maxSearchTargetDistance in z it returns up through DownUp; otherwise it keeps
        // walking toward the player.
        if (Mathf.Abs(playerPos.z - target.curTransform.position.z) <= target.maxSearchTargetDistance)
        {
            target.ChangeState(Enemy.StateType.DownUp);
        }
        else
        {
            SetRotationToTarget(target.target.curTransform.position.z);

            target.moveSpeed = target.walkSpeed;
            target.DoMove(target.moveSpeed);
        }                
    }

    /// <summary>
    /// 设置朝向
    /// </summary>
    void SetRotationToTarget(float targetZ)
    {
        // A 1-unit dead zone avoids turning back and forth when nearly aligned; otherwise it
        // rotates only when facing the wrong way.
        if (Mathf.Abs(targetZ - target.curTransform.position.z) < 1.0f)
        {
            return;
        }

        if (targetZ - target.curTransform.position.z < 0)
        {
            if (target.IsLookRight)
            {
                target.Rotate(Vector3.back);
            }
        }
        else
        {
            if (!target.IsLookRight)
            {
                target.Rotate(Vector3.forward);
            }
        }
    }

    /// <summary>
    /// 判断是否到达目标
    /// </summary>
    private bool IsReachTarget(float targetZ)
    {
        // Uses the same 0.2 tolerance as the attack-spot arrival check.
        return Mathf.Abs(targetZ - target.curTransform.position.z) <= 0.2f;
    }
}
