/*
 * On enable, ends the player's kick chain with BackFly when no enemies remain, or when the current
 * target is alive and curKickNum has reached minKickNum. Otherwise it retargets the lowest-HP
 * enemy, hides the body and, deferred through Tool.SetCoroutine, moves the player to that enemy's
 * z and y plus 0.1, counts the kick and plays SpecialSkill.
 */
using UnityEngine;

public class BatterSkill :MonoBehaviour {

	void OnEnable()
	{

		if(LevelManger.Instance.LevelEnemys.Count <= 0 || (Player.Instance.kickTarget && Player.Instance.kickTarget.curHp > 0 && Player.Instance.curKickNum >= Player.Instance.minKickNum))
		{
			Player.Instance.SetAnimation(PlayerStateType.BackFly);
		}
		else
		{
			Vector3 targetPos = new Vector3(0,0,0);
			Player.Instance.GetLeastHpEnemy();
			if(Player.Instance.kickTarget != null)
			{
				Player.Instance.SetBody(false);
				Tool.SetCoroutine(Player.Instance, ()=>{
					targetPos = Player.Instance.curTransform.position;
					targetPos.z = Player.Instance.kickTarget.curTransform.position.z;
					targetPos.y = Player.Instance.kickTarget.curTransform.position.y + 0.1f;
					Player.Instance.curTransform.position = targetPos;
					Player.Instance.SetBody(true);
					Player.Instance.curKickNum ++;
					Player.Instance.SetAnimation(PlayerStateType.SpecialSkill);
				},0.1f);
			}
			else
			{
				Player.Instance.SetAnimation(PlayerStateType.BackFly);
			}
		}
	}
}
