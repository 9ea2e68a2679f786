/// <summary>
/// Speakers of a story line; PanelDialog shows spProtrait 0, 1, 2 for the first three.
/// </summary>
public enum DialogRole
{
    DiJia,
    SaiLuo,
    Aikesi,
    BeiLiYa
}
