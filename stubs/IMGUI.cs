// Stand-in for the Unity engine's immediate-mode GUI. Nothing is rendered: each control drawn in a
// frame is recorded in draw order, and a button returns true in the frame after the host clicked it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static Color color = Color.white;
        public static Color contentColor = Color.white;
        public static GUISkin skin = new GUISkin();

        /// <summary>The controls drawn so far in this frame, as "kind text (colour)".</summary>
        public static readonly List<string> drawn = new List<string>();

        /// <summary>The draw-order number of the control that the host clicked, or -1.</summary>
        public static int clicked = -1;

        internal static bool Draw(string kind, string text)
        {
            int number = drawn.Count;
            drawn.Add(kind + " " + text + (color.Equals(Color.white) ? "" : " (" + color + ")"));
            return number == clicked && kind == "button";
        }

        public static bool Button(Rect position, Texture image) => Draw("button", "[" + image?.name + "]");
        public static bool Button(Rect position, string text) => Draw("button", "\"" + text + "\"");

        /// <summary>
        /// The body is empty here, whereas Unity moves the window when the mouse drags inside this
        /// rect.
        /// </summary>
        public static void DragWindow(Rect position) { }
    }

    public static class GUILayout
    {
        public class AreaScope : IDisposable
        {
            public AreaScope(Rect screenRect) { }
            public void Dispose() { }
        }

        /// <summary>Records the title and draws the contents; colours set inside stay inside.</summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style)
        {
            Color outside = GUI.color;
            GUI.Draw("window", "\"" + text + "\"");
            func(id);
            GUI.color = outside;
            // This stub gives back the rect unchanged, whereas Unity returns the rect after layout
            // and any dragging.
            return screenRect;
        }

        public static bool Button(Texture image, params GUILayoutOption[] options) => GUI.Draw("button", "[" + image?.name + "]");
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Draw("button", "\"" + text + "\"");
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) => GUI.Draw("button", "\"" + content.text + "\"");

        public static void Label(string text, params GUILayoutOption[] options) => GUI.Draw("label", "\"" + text + "\"");
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Draw("label", "\"" + text + "\"");

        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static Vector2 BeginScrollView(Vector2 scrollPosition) => scrollPosition;
        public static void EndScrollView() { }
        public static void Space(float pixels) { }

        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();
        public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
    }

    public class GUILayoutOption { }

    public class GUIContent
    {
        public string text, tooltip;
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
    }

    public class RectOffset
    {
        public int left, top;
    }

    public class GUIStyle
    {
        public int fontSize;
        public RectOffset padding = new RectOffset();
        public RectOffset margin = new RectOffset();

        public GUIStyle() { }
        /// <summary>
        /// The style name is ignored here, whereas Unity copies the named style from the current
        /// skin.
        /// </summary>
        public GUIStyle(string styleName) { }
        /// <summary>
        /// Only the font size is copied here, whereas Unity copies every setting of the style.
        /// </summary>
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle { fontSize = 12 };
        public GUIStyle window = new GUIStyle();
    }
}
