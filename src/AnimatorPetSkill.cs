/*
 * Drives a pet skill animation state: on entry it reads the current skill index from the animator
 * parent's PetSkill, activates that skill's MidSkill object and clears the interrupt flag, then
 * each frame sets animator speed from the skill's curve until the skill object turns itself off,
 * which restores gravity and normal speed.
 */
using UnityEngine;

public class AnimatorPetSkill : StateMachineBehaviour {
	NormalSkill curSkill;
	bool beInterrupt;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateEnter (animator, stateInfo, layerIndex);
		int distate = animator.transform.parent.GetComponent<PetSkill>().CurSkill;
		curSkill = animator.transform.parent.GetComponent<PetSkill>().skills[distate].MidSkill;
		curSkill.gameObject.SetActive(true);
		beInterrupt = false;
	}

	public override void OnStateUpdate (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateUpdate (animator, stateInfo, layerIndex);

		if(!beInterrupt){
			// Latches once normalizedTime passes interruptAnima; an interruptAnima of zero or less
			// never latches.
			if(curSkill.interruptAnima >0 &&curSkill.interruptAnima < stateInfo.normalizedTime){
				beInterrupt = true;
			}
		}
	
		animator.speed = curSkill.SkillAnimSpeed.Evaluate(stateInfo.normalizedTime);
		if(!curSkill.gameObject.activeSelf){
			animator.transform.parent.GetComponent<PetSkill>().isGravity = true;
			animator.speed = 1;
		}

	}


	public override void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		base.OnStateExit (animator, stateInfo, layerIndex);
	}

}
