using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Added to a UI object by Get; hands that object's touch events to the handler set for them,
/// with the pointer event and the arguments given when the handler was set.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler
{
    public delegate void TouchEventHandle(GameObject _listener, object _args, params object[] _params);

    private TouchEventHandle onClick;
    private object[] onClickParams;

    /// <summary>
    /// The listener on go, added on first use.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    /// <summary>
    /// Replaces the handler of that event, so panels that set it again on every enable keep one.
    /// </summary>
    public void SetEventHandle(EnumTouchEventType _type, TouchEventHandle _handle, params object[] _params)
    {
        switch (_type)
        {
            case EnumTouchEventType.OnClick:
                onClick = _handle;
                onClickParams = _params;
                break;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(gameObject, eventData, onClickParams);
        }
    }
}
