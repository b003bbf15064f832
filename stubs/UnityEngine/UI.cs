// Stand-in for Unity's UI (uGUI), event system and immediate-mode GUI: the widgets keep their
// values, a Button is clicked with onClick.Invoke(), and GUI.Button answers true for the label the
// host clicked (UnityStub.Engine.ClickGUI) in the next OnGUI pass.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Not clamped, unlike Unity's Slider.value.
        /// </summary>
        public float value;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        internal static readonly HashSet<string> clicked = new HashSet<string>();

        public static GUISkin skin = new GUISkin();

        public static bool Button(Rect position, string text)
        {
            // Ignores position and draws nothing: true only if this label is in the clicked set,
            // unlike Unity, which returns true when the drawn button is clicked.
            return clicked.Contains(text);
        }
    }
}
