// Stand-in for UnityEngine.EventSystems: the pointer/drag handler interfaces, event data and the EventSystem, so that a click can be delivered.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

	public class PointerEventData
	{
		public PointerEventData(EventSystem eventSystem) { }
		public Vector2 position { get; set; }
	}

	// A prefab's EventTrigger: its pointer down and up calls as the inspector wires them ("$onPointerDown"/"$onPointerUp" in settings).
	internal sealed class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		internal Events.UnityEvent down = new Events.UnityEvent(), up = new Events.UnityEvent();

		public void OnPointerDown(PointerEventData eventData) => down.Invoke();

		public void OnPointerUp(PointerEventData eventData) => up.Invoke();
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
	}
}
