// Stand-in for the Unity engine's UI, which can't run here: the widgets that the game's scripts
// call, holding their state for the frame loop and the screen. It is not the engine's code.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";

        /// <summary>20 units a line, wrapped at 40 characters, rich-text tags left out.</summary>
        public float preferredHeight => 20f * Math.Max(1, (Regex.Replace(text, "<[^>]*>", "").Length + 39) / 40);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
        public Material material = new Material();
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public bool readOnly;
        public int caretWidth;
        /// <summary>What the scene wires to a typed character.</summary>
        public Action onValueChanged = delegate { };

        public void Select()
        {
        }

        public void ActivateInputField()
        {
        }
    }

    public class Button : Behaviour
    {
        /// <summary>What the scene wires to a click.</summary>
        public Action onClick = delegate { };
    }

    public class VerticalLayoutGroup : Behaviour
    {
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition;
    }
}
