/*
 * Serializable inspector data for animation-driven attacks: AnimationEventPoint describes one
 * timed animation window with fire points, moves, damage points, effects, an interrupt point and a
 * buff chance. QTE chains a start, a run list and an end of such windows with damage timing, and
 * PetSkillTeam ties a pet skill to a start–end window.
 */
using UnityEngine;
using Spine;
using LCtrl;
using System;

[System.Serializable]
public class CatchData
{
    public bool isBound;
    public float attackBuffRate;
    public AttackBuff attackbuff;
    public HurtEffectType hurtEffectType;
    public AnimationCurve AnimationSpeedCure;
}

#region Spine进展数据

[System.Serializable]
public class AnimationEventPoint
{
    public float animaStart;
    public bool isAncher;
    public Transform[] firePoints;
    /// <summary>
    /// bullet is shown in the inspector only while isAncher is true.
    /// </summary>
    [VisibilityWithBool("isAncher", true)]
    public GameObject bullet;
    public float animaEnd = 1f;

    [Tooltip("攻击中断点")]
    public float interruptAnima;
    public float interruptTime;

    public bool isBound;
    public MovePoint[] moveMents;
    public AnimaPoint[] damagePoints;
    public EffectPoint[] effectPoints;
    public float attackBuffRate;
    public AttackBuff attackbuff;
    public HurtEffectType hurtEffectType;
    public AnimationCurve AnimationSpeedCure;
}


#region QTE

[System.Serializable]
public class QTE
{
    public AnimationEventPoint QTEStart;
    public AnimationEventPoint[] QTERun;
    public AnimationEventPoint QTEEnd;

    public float DamageIntervalTime;
    public float AttackArgument;
    public float Value;
    [System.NonSerialized]
    public float QTEAnimaSpeed;
    public Enemy CurQTEBoss;
}
#endregion
#endregion

#region eventPoint

[Serializable]
public class PetSkillTeam
{
    public float animaStart;
    public float animaEnd;
    public int skillID;
    public PetSkill petSkill;
}
#endregion
