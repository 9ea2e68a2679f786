/// <summary>
/// Names steps, most as a panel name and an action joined by an underscore. With no explicit
/// values, members number from zero in declaration order, so GamePanel_QteAttack is 24 and
/// inserting a member shifts every later value.
/// </summary>
public enum TeachEnum
{
    PanelSelectAoteman_StartGameCG,
    GamePanel_Forward,
    GamePanel_Corss,
    GamePanel_Attack,

    PanelSelectAoteman_StartGameNormal,
    PanelSelectChapter_SelectStar,
    PanelChapterGoal_Next,
    PanelGift_Reward,
    GamePanel_Skill0,
    GamePanel_QteStart,

    GamePanel_ClimbForward,
    GamePanel_ClimbCorss,
    GamePanel_PetSkill,
    GamePanel_ChangePet,
    PanelSelectAoteman_Upgrade0,
    PanelSelectAoteman_Upgrade1,
    GamePanel_ReviveUpgrade,
    PanelAotemanUpdate2_Upgrade,
    GamePanel_FreeRevive,
    GamePanel_QteBtn0,
    GamePanel_QteBtn1,
    DogBite,
    GijielaSwallow,
    PetTime,
    GamePanel_QteAttack,
}
