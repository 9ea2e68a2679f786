/// <summary>
/// Four camera follow modes, from None to locking the screen.
/// </summary>
public enum CameraFollowType
{
    None,
    NormalFollw,
    SkillFollow,
    LockScreen
}
