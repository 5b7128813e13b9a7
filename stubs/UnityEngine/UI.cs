// Stand-in for UnityEngine.UI (Image, RawImage, Text, Button) and UnityEngine.EventSystems
// (EventSystem.current, the pointer handlers and PointerEventData). The host sends taps and clicks.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (var l in listeners.ToArray()) l(); }

            internal ButtonClickedEvent Copy(Func<Action, Action> remap)
            {
                var copy = new ButtonClickedEvent();
                foreach (var l in listeners) copy.listeners.Add(remap(l));
                return copy;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>While current.enabled is false, taps and clicks are dropped.</summary>
    public class EventSystem
    {
        /// <summary>
        /// A single fixed instance here; in Unity, current is a property giving the active
        /// EventSystem, and it can be null.
        /// </summary>
        public static readonly EventSystem current = new EventSystem();
        public bool enabled = true;
    }

    public class PointerEventData
    {
        /// <summary>
        /// The argument is dropped here; Unity's constructor keeps it for the event data.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
