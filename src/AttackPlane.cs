/// <summary>
/// Two attack planes: a static one and a moving one.
/// </summary>
public enum AttackPlane
{
    StaticPlane,
    MovePlane
}
