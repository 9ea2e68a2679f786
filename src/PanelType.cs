/// <summary>
/// The panel that opened PanelIsBuy; values are named after the panels.
/// </summary>
public enum PanelType
{
    PanelSelectAoteman,
    PanelSelectPet,
    PanelWeapon,
    PanelPetUpdate,
    PanelChapterGoal,
    PanelSkill
}
