/// <summary>
/// Two idle animations an arriving enemy can use; DefaultIdle is 0.
/// </summary>
public enum EnemyComeAnimation
{
    DefaultIdle,
    StanbyIdle
}
