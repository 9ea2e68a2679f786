using UnityEngine;

/// <summary>
/// Base of the objects a role spawns to deal damage (bullets, hit boxes, kicks). SetInit hands over
/// the spawner, its target and the damage data, then runs the subclass's SubInit.
/// </summary>
public class RoleSpawn : MonoBehaviour
{
    public AnimaPoint damagePoint;
    public SpecialAttack specialAttack;
    [System.NonSerialized]
    public RoleBase spawnParent;
    [System.NonSerialized]
    public RoleBase target;

    /// <summary>
    /// A null damagePoint or specialAttack keeps the one set on this object.
    /// </summary>
    public void SetInit(RoleBase spawnParent, RoleBase target, AnimaPoint damagePoint, SpecialAttack specialAttack)
    {
        this.spawnParent = spawnParent;
        this.target = target;
        if (damagePoint != null)
        {
            this.damagePoint = damagePoint;
        }
        if (specialAttack != null)
        {
            this.specialAttack = specialAttack;
        }
        SubInit();
    }

    /// <summary>
    /// Takes the damage pair of the skill table: multiplier and flat value.
    /// </summary>
    public void setParma(float attackArgument, float value)
    {
        damagePoint.AttackArgument = attackArgument;
        damagePoint.Value = value;
    }

    protected virtual void SubInit()
    {
    }
}
