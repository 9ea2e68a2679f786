/*
 * Starts a kick chain: resets curKickNum to 0, picks the lowest-HP enemy and, if one exists, hides
 * the player and, deferred, moves it beside that enemy and counts the first kick before
 * SpecialSkill.
 */
using UnityEngine;

public class MoveToTarget : MonoBehaviour {
	void OnEnable()
	{
		Vector3 targetPos = new Vector3(0,0,0);
		Player.Instance.GetLeastHpEnemy();
		Player.Instance.curKickNum = 0;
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
			Player.Instance.SetAnimation(PlayerStateType.SpecialSkill);
		}
	}
}
