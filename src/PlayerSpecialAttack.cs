/*
 * Inspector data for a player special attack: its chance, type and duration, Attract-only damage
 * timing and amounts, a click limit with per-click speed bonuses, and extra time per click count.
 */
using Spine;
using System;
using UnityEngine;



[Serializable]
public class SpecialAttack
{
    public float specialTypeRate;
    public SpecialType type;
    [VisibilityWithEnum("type", false, (int)SpecialType.None)]
    public float continueTm;

    [VisibilityWithEnum("type", true, (int)SpecialType.Attract)]
    public float damageIntervalTm;
    [VisibilityWithEnum("type", true, (int)SpecialType.Attract)]
    public float damageNumBase;
    [VisibilityWithEnum("type", true, (int)SpecialType.Attract)]
    public float damageNumAddWithLevel;

    public int maxClickNum;

    public SpecialAttackClick[] specialAttackClicks;

    public int timeClickAddNum;
    public float timeAdd;
    public GameObject specialObj;

    public float divorceMinTm;
}

[Serializable]
public class SpecialAttackClick
{
    public int clickNum;
    public float addSpeed;
}
