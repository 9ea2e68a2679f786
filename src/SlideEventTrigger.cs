using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Swipe area of the selection screens: a horizontal swipe longer than slideDistance runs the
/// right or left action (the finger's direction), a press without one runs the click action.
/// </summary>
public class SlideEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public float slideDistance = 50f;

    private Action rightAction;
    private Action leftAction;
    private Action clickAction;
    private Vector2 downPosition;
    private bool isSlide;

    /// <summary>
    /// Callers pass (previous, next, click): swiping right shows the previous item.
    /// </summary>
    public void setMoveAction(Action rightAction, Action leftAction, Action clickAction)
    {
        this.rightAction = rightAction;
        this.leftAction = leftAction;
        this.clickAction = clickAction;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        downPosition = eventData.position;
        isSlide = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        float distance = eventData.position.x - downPosition.x;
        if (distance > slideDistance)
        {
            isSlide = true;
            if (rightAction != null)
            {
                rightAction();
            }
        }
        else if (distance < -slideDistance)
        {
            isSlide = true;
            if (leftAction != null)
            {
                leftAction();
            }
        }
    }

    // Unity sends the click after the pointer-up, so a swipe is not also a click.
    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isSlide && clickAction != null)
        {
            clickAction();
        }
        isSlide = false;
    }
}
