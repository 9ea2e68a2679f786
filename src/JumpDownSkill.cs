/*
 * Drives a downward jump attack. Enabling pushes the player down and forward with gravity on.
 * Update moves the player by that force until grounded, then plays the landing animation once.
 * When it finishes, Update returns the player to Move, clears jump count, forward speed and force,
 * and disables itself. The serializable classes below group skill references and values for
 * shooting variants, QTE sequences and wall climbing.
 */
using UnityEngine;

public class JumpDownSkill : MonoBehaviour
{
    public float downSpeed;
    public float frontSpeed;
    void OnEnable()
    {
        Player.Instance.AddForce(Vector3.down * downSpeed + Player.Instance.curTransform.forward * frontSpeed);
        Player.Instance.isGravity = true;
    }
    void Update()
    {
        if (!Player.Instance.isGround)
        {
            Player.Instance.DoForceMove();
        }
        else
        {
            Player.Instance.isGravity = true;
            if (!Player.Instance.animaInfo.IsName("JumpDownGround"))
            {
                Player.Instance.PlayAnimation("JumpDownGround");
            }
        }

        // normalizedTime above 1 means one full play of the landing clip has passed.
        if (Player.Instance.animaInfo.IsName("JumpDownGround") && Player.Instance.animaInfo.normalizedTime > 1)
        {
            Player.Instance.SetAnimation(PlayerStateType.Move);
            Player.Instance.jumpCount = 0;
            Player.Instance.CurSpeedZ = 0;
            Player.Instance.AddForce(Vector3.zero);
            gameObject.SetActive(false);
        }
    }

}
[System.Serializable]
public class ShootSkills
{
    public NormalSkill downShoot;
    public NormalSkill standShoot;
    public NormalSkill runShoot;
    public NormalSkill jumpShoot;
}
[System.Serializable]
public class QTESkills
{
    public NormalSkill startSkill;
    public NormalSkill[] runSkills;
    public NormalSkill endSkill;
}
[System.Serializable]
public class ClimbWallProperty
{
    public NormalSkill ClimbWallMove;
    public float ClimbHight;
    public float ClimbHighWallSpeedAdd;
    public float ClimbHoriWallSpeedAdd;
}
