/// <summary>
/// Where ShowGiftBox.beShowGiftBox is asked, in the order a player meets them.
/// </summary>
public enum GiftBoxPathEnum
{
    Path_RoleChose,
    Path_PetChose,
    Path_GameSuccess,
    Path_GameFalied
}
