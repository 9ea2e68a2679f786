using UnityEngine;

public class AnimatorPetQAttack : StateMachineBehaviour
{
    Vector3 AutoAttackV3;


    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Pet.Instance.stateType = PetStateType.Attack;
        // Snaps the pet to the player's x and z at the target's height.
        Pet.Instance.curTransform.position = new Vector3(Player.Instance.curTransform.position.x, Pet.Instance.TargetTF.position.y, Pet.Instance.curTransform.position.z);
        // CurAttackEnemy must be set on entry. The pet faces 0° when the enemy is ahead on z, and
        // otherwise turns 180°.
        Pet.Instance.curTransform.eulerAngles = Pet.Instance.CurAttackEnemy.curTransform.position.z > Pet.Instance.curTransform.position.z ? Vector3.zero : new Vector3(0, 180, 0);
        Pet.Instance.attack.gameObject.SetActive(true);
    }
    // OnStateUpdate is called on each Update frame between OnStateEnter and OnStateExit callbacks
    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Pet.Instance.CurAttackEnemy)
        {
            AutoAttackV3 = Pet.Instance.CurAttackEnemy.curTransform.position - Pet.Instance.curTransform.position;
            // Zeroing x keeps the turn within the y-z plane.
            AutoAttackV3.x = 0f;
            // Slerp by 10 × deltaTime eases toward the enemy. At 60 fps that covers about a sixth
            // of the remaining angle per frame.
            Pet.Instance.curTransform.rotation = Quaternion.Slerp(Pet.Instance.curTransform.rotation, Quaternion.LookRotation(AutoAttackV3), 10f * Time.deltaTime);
        }
        else
        {
            // With no enemy left, the pet leaves the attack state.
            Pet.Instance.SetAnimation(PetStateType.Idle);
        }
    }

    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        base.OnStateExit(animator, stateInfo, layerIndex);
        // Hides the attack object and turns back to +z on every exit path.
        Pet.Instance.attack.gameObject.SetActive(false);
        Pet.Instance.curTransform.rotation = Quaternion.LookRotation(Vector3.forward);
    }
}
