/// <summary>
/// Five kinds a role can be, the player and pet among them.
/// </summary>
public enum RoleBaseType
{
    Player,
    Pet,
    NormalEnemy,
    Boss,
    FlyShoot
}
