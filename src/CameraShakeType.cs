/// <summary>
/// Names match the shake states of the camera animator.
/// </summary>
public enum CameraShakeType
{
    DepthShark,
    HorizontalShark,
    VerticalShark
}
