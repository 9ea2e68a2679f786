/// <summary>
/// The way a pet faces: toward the player, along the player's direction, or toward the screen.
/// </summary>
public enum PetDir
{
    FaceToPlayer,
    SameDirWithPlayer,
    FaceToScreen
}
