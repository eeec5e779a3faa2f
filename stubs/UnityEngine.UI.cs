// Stand-in for Unity's UI package (UnityEngine.UI): the components' state only; nothing is drawn and
// there is no layout engine.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
    }

    public class Selectable : Behaviour
    {
        public ColorBlock colors;

        /// <summary>The Image on the same GameObject.</summary>
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable { }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class VerticalLayoutGroup : Behaviour { }

    public class HorizontalLayoutGroup : Behaviour { }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
