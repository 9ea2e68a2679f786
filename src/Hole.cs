/*
 * Damages a player who falls in, then spawns an effect at a revive point ahead. It teleports the
 * player there after one second and hides the effect two seconds later.
 */
using UnityEngine;

public class Hole : MonoBehaviour
{
    //掉坑后挪到点，飞起来的看起来有点假，先把角色飞起来，然后在瞬移到真的点，点跟点之间要碰撞体
    public Transform[] points;

    public int[] attackWithLevels;

    Vector3 reviveV3;

    Player player;
    //反弹效果的预制体
    public GameObject reviveEffectObj;

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer == ConstData.PlayerLayer)
        {
            player= other.GetComponent<Player>();
            //掉血
            AttackParam attackParam = new AttackParam();
            attackParam.SetDamage(attackWithLevels[0]);
            player.ReceiveAttack(attackParam);

            //到复活点
            reviveV3 = GetReviveV3(other.transform.position);

            // player and reviveV3 are fields that move reads, so another entry before the
            // coroutine finishes changes where it teleports.
            StartCoroutine(move());
        }
    }

    System.Collections.IEnumerator move()
    {
        Transform effectTF = ResourcePool.Instance.Spawn(reviveEffectObj, reviveV3, Quaternion.identity).transform;

        yield return new WaitForSeconds(1);

        player.transform.position = reviveV3;

        yield return new WaitForSeconds(2);

        effectTF.gameObject.SetActive(false);
    }

    /// <summary>
    /// Takes the first point whose z is beyond the player's, else the last: points at z 5, 15 and
    /// 25 give 15 for z 12 and 25 for z 30; no points give Vector3.zero.
    /// </summary>
    private Vector3 GetReviveV3(Vector3 playerV3)
    {
        for (int i = 0; i < points.Length; i++)
        {
            if (i == points.Length - 1)
            {
                return points[i].position;
            }

            if (points[i].position.z > playerV3.z)
            {
                return points[i].position;
            }
        }
        return Vector3.zero;
    }
}
