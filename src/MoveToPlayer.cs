/*
 * On enable, computes a single push that carries the enemy down to attackPoint height plus
 * addPos.y and along its forward to addPos.z short of attackPoint on z, both over moveTm seconds;
 * each frame then calls ConstSpeedMove.
 */
using UnityEngine;

public class MoveToPlayer : MonoBehaviour
{
    float speedY;
    float speedZ;
    public float moveTm;
    public Vector3 addPos;
    public Enemy enemy;
    private Vector3 targetPos;

    void OnEnable()
    {
        targetPos.y = enemy.attackPoint.y + addPos.y;
        if (enemy.curTransform.position.y - targetPos.y < 0)
        {
            speedY = 0;
        }
        else
        {
            // An enemy at y 5 with a goal of 2 and moveTm 0.5 gets speedY 6 downward; an enemy
            // already below the goal gets 0.
            speedY = (enemy.curTransform.position.y - targetPos.y) / moveTm;
        }

        if (((enemy.attackPoint.z - enemy.curTransform.position.z) > 0))
        {
            targetPos.z = enemy.attackPoint.z - addPos.z;
        }
        else
        {
            targetPos.z = enemy.attackPoint.z + addPos.z;
        }
        // An enemy already within addPos.z of attackPoint on z gets no forward speed.
        if (Mathf.Abs(enemy.attackPoint.z - enemy.curTransform.position.z) < addPos.z)
        {
            speedZ = 0;
        }
        else
        {
            speedZ = (Mathf.Abs(targetPos.z - enemy.curTransform.position.z)) / moveTm;
        }
        Vector3 force = enemy.curTransform.forward * speedZ + Vector3.down * speedY;
        enemy.AddForce(force);
    }
    void Update()
    {
        enemy.ConstSpeedMove();
    }
}
