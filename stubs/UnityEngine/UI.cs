// Stand-in for UnityEngine.UI: Graphic, Text, Image, RawImage, Button, Toggle, ToggleGroup, InputField and CanvasScaler, holding their values.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public virtual Color color { get; set; } = Color.white;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Image : Graphic
	{
		Sprite overridden;
		float fill = 1f;

		public Sprite sprite { get; set; }

		public Sprite overrideSprite
		{
			get { return overridden != null ? overridden : sprite; }
			set { overridden = value; }
		}

		public float fillAmount
		{
			get { return fill; }
			set { fill = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	public class Button : MonoBehaviour, IPointerClickHandler
	{
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField]
		ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			// eventData is ignored, so any pointer button clicks, whereas Unity's Button reacts
			// only to the left button and also checks interactable.
			if (isActiveAndEnabled)
				onClick.Invoke();
		}
	}

	public class Toggle : MonoBehaviour, IPointerClickHandler
	{
		internal bool on;

		// The prefab's group: turning one of its toggles on turns the others off.
		public ToggleGroup group { get; set; }

		public bool isOn
		{
			get { return on; }
			set
			{
				// Setting isOn fires no onValueChanged event here, unlike Unity's Toggle.
				on = value;
				if (on && group != null) group.NotifyToggleOn(this);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && !(on && group != null))
				isOn = !isOn;
		}
	}

	public class ToggleGroup : MonoBehaviour
	{
		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (var t in transform.root.GetComponentsInChildren<Toggle>(true))
				if (t != toggle && t.group == this) t.on = false;
		}
	}

	public class InputField : MonoBehaviour
	{
		public string text { get; set; } = "";
	}

	public class CanvasScaler : MonoBehaviour
	{
		public float matchWidthOrHeight { get; set; }
	}
}
