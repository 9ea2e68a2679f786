/*
 * Inspector data for a skill built from an optional pre stage, a middle stage and an optional end
 * stage, plus pet settings applied at start; VisibilityWithBool shows each optional field only
 * while its flag is true.
 */
using UnityEngine;
using LCtrl;
using System;

[System.Serializable]
public class CommonSkill
{
    public bool isHavePre;

    [VisibilityWithBool("isHavePre", true)]
    public NormalSkill PreSkill;

    public NormalSkill MidSkill;

    public bool isHaveEnd;
    [VisibilityWithBool("isHaveEnd", true)]
    public NormalSkill EndSkill;

    public bool isSetPetSkillWhenStart;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public PetType petType;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public PetDir petDir;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public int petSkillIndex;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public bool isPetQStart;
}
