/*
 * Base MonoBehaviour for characters that holds shared combat, movement, health and animation
 * state. It declares virtual hooks for damage, attack reception, movement, colour and interrupts
 * that do nothing or return defaults here. AttackParam asks the attacker for GetDamageIsCritical
 * and GetDamage, and hits arrive through ReceiveAttack. The concrete methods heal, show or hide
 * body objects and drop a shadow onto the surface below.
 */
using UnityEngine;
using LCtrl;
using System;

public class RoleBase : MonoBehaviour
{
    [System.NonSerialized]
    public Transform curTransform;
    public RoleBaseType roleBaseType;
    public NormalSkill[] attacks;
    public CommonSkill[] skills;
    public NormalSkill[] Jumpattacks;
    public Dead dead;
    public float gravity = 50;
    public float jumpSpeed;
    public float secondJumpSpeed;
    public float HP;
    public float curHp;
    [System.NonSerialized]
    public bool isDead;
    [System.NonSerialized]
    public int buffLevel;
    [System.NonSerialized]
    public GroundBoard curGroundBoard;
    public int CurAttack;
    [System.NonSerialized]
    public int CurSkill;
    [System.NonSerialized]
    public HurtType CurHurtType;
    [System.NonSerialized]
    public int CurJumpAttack;
    public bool isGravity;
    public bool isInvincible;
    [System.NonSerialized]
    public Vector3 characterControllerCenter;
    [System.NonSerialized]
    public float characterControllerRadius;
    [System.NonSerialized]
    public float characterControllerHeight;
    public Vector3 CurMoveClimbSpeed;
    [System.NonSerialized]
    public Animator animator;
    public float attractSpeedRate;
    [System.NonSerialized]
    public AnimatorStateInfo animaInfo;
    [System.NonSerialized]
    public int level = -1;
    public GameObject[] bodyObjs;
    public Transform shadowTf;
    private RaycastHit shadowHit;
    [System.NonSerialized]
    public Vector3 pointBeforeQte = Vector3.zero;
    [System.NonSerialized]
    public Quaternion rotationBeforeQte = Quaternion.identity;

    public virtual float GetDamage(float AttackArgument, float Value, bool isCritical)
    {
        return 0f;
    }

    public virtual bool GetDamageIsCritical()
    {
        return false;
    }
    
    public virtual bool isNameWithCurStateStype()
    {
        return true;
    }

    public virtual void AddForce(Vector3 dir)
    {
    }

    public virtual void SetObjInRole(GameObject objInRoles)
    {
    }

    public virtual void QteMove(bool isMoveToSky)
    {
    }
    /// <summary>
    /// Forwards with a null SpecialAttack, so an override of the two-argument form handles both
    /// kinds of call.
    /// </summary>
    public virtual void ReceiveAttack(AttackParam attackParam)
    {
        ReceiveAttack(attackParam, null);
    }

    public virtual void ReceiveAttack(AttackParam attackParam, SpecialAttack specialAttack)
    {
    }

    public virtual void DoForceMove()
    {
    }

    public virtual void ConstSpeedMove()
    {
    }


    /// <summary>
    /// rate is a fraction of max HP: with HP 200, curHp 150 and rate 0.5, curHp becomes 250 and is
    /// clamped to 200. A negative rate lowers curHp with no lower clamp.
    /// </summary>
    public void AddHp(float rate)
    {
        curHp += HP * rate;
        if (curHp > HP)
        {
            curHp = HP;
        }
    }


    public void SetBody(bool isShow)
    {
        // Every entry of bodyObjs is dereferenced, so a null slot throws.
        for (int i = 0; i < bodyObjs.Length; i++)
        {
            bodyObjs[i].SetActive(isShow);
        }
    }

    public virtual void SetColor(Color color)
    {
    }

    public virtual void SetInterrupt(float interruptTm, bool isStart)
    {
    }

    public void SetShadow(Vector3 point)
    {
        // Casts 100 units straight down from point against ground, default, board, vehicle and
        // shield layers; on a miss, or without shadowTf, the shadow stays where it was.
        if (shadowTf != null && Physics.Raycast(point, Vector3.down, out shadowHit, 100f, (int)ConstData.GroundLayerMask | (int)ConstData.DefaultLayerMask | (int)ConstData.BoardLayerMask | (int)ConstData.VehicleLayerMask | (int)ConstData.ShieldLayerMask ))
        {
            shadowTf.position = shadowHit.point;
        }
    }

    /// <summary>
    /// Per-debuff record: buff kind, duration, effect transform, and timing and amounts for
    /// periodic reduction and slowdown.
    /// </summary>
    public class RoleBaseDebuff
    {
        public AttackBuff ab;
        public float DebuffTm;
        public Transform DebuffTFObj;
        public float ReducingTm;
        public float ReducingIntervalTm;
        public float ReducingValue;
        public float SlowDownSpeedValue;
    }
}
