// Stands in for the Unity engine's UI: data only (text, sprite, colour, interactable, value). The
// host clicks a Button, types into an InputField and flips a Toggle; their events call the listeners.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public Font font;
	}

	public class Image : Graphic
	{
		public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

		public Sprite sprite;
		Sprite overridden;
		public FillMethod fillMethod;
		public float fillAmount = 1f;
		public bool raycastTarget = true;

		public Sprite overrideSprite
		{
			get { return overridden != null ? overridden : sprite; }
			set { overridden = value; }
		}
	}

	public class Mask : MonoBehaviour { }

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		/// <summary>The target graphic: the Image beside it.</summary>
		public Image image { get { return GetComponent<Image> (); } }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}

	public class InputField : Selectable
	{
		public enum ContentType { Standard, Password }

		string value = "";
		/// <summary>The child Text that shows the field; a password shows one '*' a character.</summary>
		public Text textComponent;
		public ContentType contentType;

		public string text
		{
			get { return value; }
			set {
				this.value = value ?? "";
				if (textComponent != null) textComponent.text = contentType == ContentType.Password ? new string ('*', this.value.Length) : this.value;
			}
		}
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }

		public bool isOn;
		public ToggleEvent onValueChanged = new ToggleEvent ();
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		float current;
		public float minValue, maxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent ();

		/// <summary>Kept between minValue and maxValue; a change calls the listeners.</summary>
		public float value
		{
			get { return current; }
			set {
				float v = Mathf.Clamp (value, minValue, maxValue);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke (v);
			}
		}
	}
}
