// Stands in for the Unity engine: the UI components and events that the game's scripts use; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
    /// <summary>
    /// A line of text.
    /// </summary>
    public class Text : Behaviour {
        float fadeFrom = 1;
        float fadeTo = 1;
        float fadeStart;
        float fadeDuration;

        /// <summary>
        /// The text shown.
        /// </summary>
        public string text { get; set; } = "";
        /// <summary>
        /// The opacity that the cross-fade has reached by now.
        /// </summary>
        public float alpha => fadeDuration <= 0 ? fadeTo : fadeFrom + (fadeTo - fadeFrom) * Math.Min(1, (Time.time - fadeStart) / fadeDuration);

        /// <summary>
        /// Fades the opacity to alpha over duration seconds.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
            fadeFrom = this.alpha;
            fadeTo = alpha;
            fadeStart = Time.time;
            fadeDuration = duration;
        }
    }

    /// <summary>
    /// Shows a sprite.
    /// </summary>
    public class Image : Behaviour {
        /// <summary>
        /// The sprite shown.
        /// </summary>
        public Sprite sprite { get; set; }
    }

    /// <summary>
    /// A button that calls its listeners when clicked.
    /// </summary>
    public class Button : Behaviour {
        /// <summary>
        /// Called on each click.
        /// </summary>
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
        /// <summary>
        /// The button's Image.
        /// </summary>
        public Image image => GetComponent<Image>();

        /// <summary>
        /// Selects the button: its object's ISelectHandlers get OnSelect.
        /// </summary>
        public void Select() {
            foreach (ISelectHandler handler in gameObject.components.OfType<ISelectHandler>().ToArray()) {
                handler.OnSelect(new BaseEventData());
            }
        }

        /// <summary>
        /// The listeners of a click.
        /// </summary>
        public class ButtonClickedEvent {
            readonly List<Action> listeners = new List<Action>();

            /// <summary>
            /// Adds a listener; the same one added twice is called twice.
            /// </summary>
            public void AddListener(Action call) {
                listeners.Add(call);
            }

            /// <summary>
            /// Removes every listener that calls the same method on the same target.
            /// </summary>
            public void RemoveListener(Action call) {
                listeners.RemoveAll(call.Equals);
            }

            /// <summary>
            /// Calls every listener in the order they were added.
            /// </summary>
            public void Invoke() {
                listeners.ToList().ForEach(call => call());
            }
        }
    }

    /// <summary>
    /// A bar showing a value.
    /// </summary>
    public class Slider : Behaviour {
        /// <summary>
        /// The value shown.
        /// </summary>
        public float value { get; set; }
    }
}

namespace UnityEngine.EventSystems {
    /// <summary>
    /// Told when the pointer enters the object.
    /// </summary>
    public interface IPointerEnterHandler {
        /// <summary>
        /// The pointer entered.
        /// </summary>
        void OnPointerEnter(PointerEventData eventData);
    }

    /// <summary>
    /// Told when the object is selected.
    /// </summary>
    public interface ISelectHandler {
        /// <summary>
        /// The object was selected.
        /// </summary>
        void OnSelect(BaseEventData eventData);
    }

    /// <summary>
    /// An event's data.
    /// </summary>
    public class BaseEventData {
    }

    /// <summary>
    /// A pointer event's data.
    /// </summary>
    public class PointerEventData : BaseEventData {
    }
}
