/// <summary>
/// Two camera effects that can be chosen: shake or lens.
/// </summary>
public enum CameraEffect
{
    Shake,
    Lens
}
