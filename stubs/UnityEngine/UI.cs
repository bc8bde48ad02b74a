// Stand-in for Unity's UI (UnityEngine.UI: Text, Image, Button, GridLayoutGroup) and for Font and
// TextAnchor (engine): components that keep their state only; nothing is drawn.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Font : Object
    {
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
        public TextAnchor alignment;
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        /// <summary>
        /// A plain field with no clamping here, unlike Unity, which clamps fillAmount to 0..1.
        /// </summary>
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class Button : MonoBehaviour
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent clicked = new ButtonClickedEvent();
        public bool interactable = true;

        public ButtonClickedEvent onClick
        {
            get { return clicked; }
            set { clicked = value; }
        }
    }

    public class GridLayoutGroup : MonoBehaviour
    {
    }
}
