// Stands in for Unity's engine: the UI's Selectable, Button, Toggle, Slider and InputField.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        // The element selected last (Unity's EventSystem keeps one).
        internal static Selectable selected;

        public bool interactable { get; set; } = true;

        public void Select() { selected = this; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        bool on = true;

        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

        // Setting it fires onValueChanged when it changes.
        public bool isOn
        {
            get { return on; }
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        float current;

        public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

        // Kept within [0, 1]; setting it fires onValueChanged when it changes.
        public float value
        {
            get { return current; }
            set { value = System.Math.Clamp(value, 0f, 1f); if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }

    public class InputField : Selectable
    {
        string content = "";

        public Text textComponent { get; set; }


        public string text
        {
            get { return content; }
            set { content = value ?? ""; if (textComponent != null) textComponent.text = content; }
        }

        // Takes the typing: it becomes the selected element.
        public void ActivateInputField() { selected = this; }
    }
}
