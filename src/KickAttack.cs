/*
 * Applies this spawn's damage to the player's kick target, clearing its isKickTarget flag before
 * the attack lands.
 */
using UnityEngine;

public class KickAttack : RoleSpawn {

	private AttackParam attackParam;

	protected override void SubInit ()
	{
		attackParam = new AttackParam(spawnParent, damagePoint);
		
		if(Player.Instance.kickTarget)
		{
			Player.Instance.kickTarget.isKickTarget = false;
			Player.Instance.kickTarget.ReceiveAttack(attackParam);
		}
	}
}
