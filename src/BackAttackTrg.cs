/*
 * Hits each object tagged Enemy that enters the trigger with a normal hurt, pushing it by the
 * inspector vector vec and applying the damage field, with no buff, bounce, skill or knockdown
 * flag.
 */
using UnityEngine;

public class BackAttackTrg : MonoBehaviour
{
    public Vector3 vec;
    private float damage;
    void OnEnable()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = other.gameObject.GetComponent<Enemy>();

            AttackParam param = new AttackParam();
            param.setBound(false);
            param.SetForce(vec);

            param.setAttackBuff(AttackBuff.None);
            param.SetHurtType(HurtType.NormalHurt);
            param.SetDamage(damage);
            param.SetIsSkill(false);
            param.SetIsAttackDown(false);
            param.SetBuffLevel(0);
            param.SetHurtEffectType(HurtEffectType.None);

            enemy.ReceiveAttack(param);
        }
    }
}
