/// <summary>
/// The touch events EventTriggerListener can hand to a handler; the code registers clicks only.
/// </summary>
public enum EnumTouchEventType
{
    OnClick,
}
