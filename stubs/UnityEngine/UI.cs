// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events): the
// widgets keep their state; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [System.Serializable]
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void Invoke() { foreach (UnityAction c in calls.ToList()) c(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current
        {
            get { return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<EventSystem>()).FirstOrDefault(e => e.enabled); }
        }
        public bool IsPointerOverGameObject() { return Input.pointerOverUI; }
        /// <summary>
        /// The pointer id is ignored and the answer is the Input.pointerOverUI flag. Unity raycasts
        /// the UI under that pointer instead.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId) { return Input.pointerOverUI; }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public Text textComponent;
        string value = "";
        public string text
        {
            get { return value; }
            set { this.value = value ?? ""; if (textComponent) textComponent.text = this.value; }
        }
    }

    public class Slider : Selectable
    {
        public float minValue = 0, maxValue = 1;
        float v;
        public float value { get { return v; } set { v = Mathf.Clamp(value, minValue, maxValue); } }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize, ScaleWithScreenSize, ConstantPhysicalSize }
        /// <summary>
        /// Only holds whatever value is set. Unity's CanvasScaler computes it from the screen in
        /// ScaleWithScreenSize mode.
        /// </summary>
        public float scaleFactor = 1;
        public ScaleMode uiScaleMode = ScaleMode.ConstantPixelSize;
    }
}
