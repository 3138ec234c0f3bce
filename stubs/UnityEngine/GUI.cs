// Stand-in for the engine's immediate-mode GUI (UnityEngine: GUI, GUISkin, GUIStyle, GUIStyleState,
// GUIContent, FontStyle, TextAnchor). Nothing is drawn: each call is kept in Engine.Drawn for the
// host to print. GUI y is counted from the top of the screen.
namespace UnityEngine
{
    public enum FontStyle { Normal, Bold }
    public enum TextAnchor { UpperLeft, MiddleCenter }

    public class GUIStyleState { public Color textColor; }

    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();

        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            font = other.font; fontSize = other.fontSize; alignment = other.alignment; fontStyle = other.fontStyle;
            normal.textColor = other.normal.textColor;
        }

        /// <summary>From the font size (13 when unset) and the text's length.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            int s = fontSize > 0 ? fontSize : 13;
            return new Vector2(content.text.Length * s * 0.6f, s * 1.2f);
        }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static void Label(Rect position, string text, GUIStyle style) { Engine.Drawn.Add(("label", position, text)); }

        /// <summary>True when a press this frame falls inside the rect.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.Drawn.Add(("button", position, text));
            return Input.down && position.Contains(new Vector2(Input.pos.x, Screen.height - Input.pos.y));
        }
    }
}
