// Stands in for the engine's uGUI components (UnityEngine.UI) as state: nothing is laid out or drawn.
// Button.OnPointerClick runs onClick as the engine's click does.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		Material _material;
		// The engine hands out a default material when none is set.
		public virtual Material material
		{
			get { return _material ?? (_material = new Material((Shader)null) { name = "Default UI Material" }); }
			set { _material = value; }
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		float _fillAmount = 1;
		public Sprite sprite;
		public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }
	}

	public class RawImage : MaskableGraphic
	{
		public Texture texture;
		public Rect uvRect = new Rect(0, 0, 1, 1);
	}

	public class Text : MaskableGraphic
	{
		static Font _arial;
		public string text = "";
		// The engine's built-in font when none is set.
		public Font font = _arial ?? (_arial = new Font("Arial"));
		public TextAnchor alignment = TextAnchor.UpperLeft;
	}

	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }

		public static ColorBlock defaultColorBlock
		{
			get
			{
				return new ColorBlock {
					normalColor = new Color32(255, 255, 255, 255), highlightedColor = new Color32(245, 245, 245, 255),
					pressedColor = new Color32(200, 200, 200, 255), disabledColor = new Color32(200, 200, 200, 128),
					colorMultiplier = 1, fadeDuration = 0.1f
				};
			}
		}
	}

	public class Selectable : UIBehaviour
	{
		public ColorBlock colors = ColorBlock.defaultColorBlock;
		public bool interactable = true;
		public Graphic targetGraphic;
		public virtual bool IsInteractable() { return interactable; }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		ButtonClickedEvent _onClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return _onClick; } set { _onClick = value; } }

		// A left click on an active, interactable button runs its onClick.
		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left) return;
			if (!IsActive() || !IsInteractable()) return;
			onClick.Invoke();
		}

		internal override void AfterClone() { _onClick = (ButtonClickedEvent)_onClick.Copy(); }
	}

	public class Slider : Selectable
	{
		public float minValue = 0, maxValue = 1;
		float _value;
		public float value { get { return _value; } set { _value = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class Toggle : Selectable
	{
		/// <summary>
		/// Unity's setter also raises onValueChanged and updates the toggle group and graphic; this
		/// stub has no event, so setting isOn only stores it.
		/// </summary>
		public bool isOn { get; set; }
	}

	public class ScrollRect : UIBehaviour
	{
		Vector2 _pos;
		/// <summary>
		/// Unity moves the scroll content to match a new position; this stub only stores the value.
		/// </summary>
		public Vector2 normalizedPosition { get { return _pos; } set { _pos = value; } }
		public float verticalNormalizedPosition { get { return _pos.y; } set { _pos.y = value; } }
	}
}
