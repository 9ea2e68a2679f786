/*
 * Inspector data for a KO skill: one NormalSkill plus pet direction, skill index and Q-start flag,
 * shown only while isSetPetSkillWhenStart is true.
 */
using UnityEngine;
using LCtrl;
using System;

[System.Serializable]
public class KOSkill
{
    public NormalSkill normalSkill;

    public bool isSetPetSkillWhenStart;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public PetDir petDir;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public int petSkillIndex;
    [VisibilityWithBool("isSetPetSkillWhenStart", true)]
    public bool isPetQStart;
}
