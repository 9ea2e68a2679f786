/// <summary>
/// Three display modes, named by their members, for an animator.
/// </summary>
public enum AnimatorShowType
{
    ALWAYS_DISPLAY,
    INTERVAL_APPEAR,
    INTERVAL_PLAY
}
