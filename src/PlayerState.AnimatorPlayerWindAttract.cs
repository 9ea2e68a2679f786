/*
 * Runs the player's side of a black hole pull while the WindAttract animator state is active. It
 * caches the hole's center transform on entry. Each update then ends the special attack when its
 * remaining time is up or the pull rate is zero, and switches between WindIdle and WindRun as the
 * player runs or stops. Once the player reaches the hole, it enters WindMiddle.
 */
using UnityEngine;

public class AnimatorPlayerWindAttract : StateMachineBehaviour
{
    private Transform MiddleCenterTF;
    public AnimatorPlayerWindAttract()
    {

    }
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Player.Instance.stateType = PlayerStateType.WindAttract;
        
        MiddleCenterTF = Player.Instance.curSpecialAttack.specialObj.GetComponent<BlackHole>().MiddleCenterTF;
    }

    override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        if (Player.Instance.stateType != PlayerStateType.WindAttract)
            return;

        if (Player.Instance.curSpecialStateContinueTm <= 0)
        {
            Player.Instance.RemoveSpecialAttack();

            return;
        }

        if (stateInfo.IsName("WindIdle"))
        {
            Vector3 playerPos = Player.Instance.curTransform.position;
            // Idle compares only z, so the player counts as arrived within 0.5 units along z
            // whatever the other axes; WindRun below uses the full 3D distance against holeRadius.
            if (Mathf.Abs(playerPos.z - Player.Instance.curSpecialAttack.specialObj.transform.position.z) <= 0.5f)
            {
                Player.Instance.PlayAnimation("WindMiddle");
            }
            else if(Player.Instance.attractSpeedRate == 0)
            {
                Player.Instance.RemoveSpecialAttack();
            }
            else if (Player.Instance.isRun)
            {
                Player.Instance.PlayAnimation("WindRun");
            }
        }
        else if (stateInfo.IsName("WindRun"))
        {
            if (Vector3.Distance(Player.Instance.curTransform.position, Player.Instance.curSpecialAttack.specialObj.transform.position)
                <= Player.Instance.curSpecialAttack.specialObj.GetComponent<BlackHole>().holeRadius)
            {
                Player.Instance.PlayAnimation("WindMiddle");
            }
            else if (Player.Instance.attractSpeedRate == 0)
            {
                Player.Instance.RemoveSpecialAttack();
            }
            else if (!Player.Instance.isRun)
            {
                Player.Instance.PlayAnimation("WindIdle");
            }
        }
        else if (stateInfo.IsName("WindMiddle"))
        {
            // While in WindMiddle the camera is frozen and the player is snapped to the center's
            // position and rotation every update.
            CameraManager.Instance.SetStopCamera(true);
            Player.Instance.curTransform.position = MiddleCenterTF.position;
            Player.Instance.curTransform.eulerAngles = MiddleCenterTF.eulerAngles;
        }
    }
}
