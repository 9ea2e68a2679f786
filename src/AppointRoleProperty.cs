/// <summary>
/// The fixed role, level and weapon Player takes while LevelManger.isUseAppointRole is set.
/// </summary>
[System.Serializable]
public class AppointRoleProperty
{
    public int RoleID;
    public int level;
    public int weaponID;
    public int roleStageI;
    public int weaponLv;
    public int weaponStageI;
}
