using UnityEngine;


/// <summary>
/// Pairs a pet type with the index of a player skill.
/// </summary>
[System.Serializable]
public class SkillWithPet
{
    public PetType petType;

    public int playerSkillIndex;
}

[System.Serializable]
public class PlayerSkill
{
    public SkillWithPet[] skillWithPet;
}

/// <summary>
/// Values are the pet rows of ConfigData.petConfigData, in the order of DataManager.GetPetItemId.
/// </summary>
public enum PetType
{
    DianZiGeMoLa,
    ShengShouXiePaDun,
    JiFengBaLaiLu,
    ShiZiXingJiaLuMu,
    WuXingSheShou
}
