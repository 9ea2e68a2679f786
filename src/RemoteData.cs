/// <summary>
/// RemoteEnemyManager tuning, carried by each RemoteEnemy and handed over by the first to register.
/// </summary>
[System.Serializable]
public class RemoteData
{
    /// <summary>
    /// True lines the group up as soon as three have registered.
    /// </summary>
    public bool isStartTeam;
    /// <summary>
    /// Seconds before the group stacks again after a break-up.
    /// </summary>
    public float formationCD;
}
