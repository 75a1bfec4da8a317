// Stand-in for Unity 4: the immediate-mode GUI. Each frame's draws are kept in a list the host can read and print.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public Font font;
    }

    public class Draw
    {
        public Rect rect;
        public string text;
        public Texture texture;
        public Color color;
        public override string ToString() { return (texture != null ? "texture " + texture.name : "label \"" + text + "\"") + " " + rect; }
    }

    public static class GUI
    {
        public static readonly List<Draw> draws = new List<Draw>();
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
        public static GUISkin skin = new GUISkin();
        internal static void Reset() { draws.Clear(); color = Color.white; }

        /// <summary>
        /// Label and DrawTexture ignore GUI.matrix and GUI.skin, unlike Unity, where the matrix
        /// transforms what is drawn.
        /// </summary>
        public static void Label(Rect position, string text) { draws.Add(new Draw { rect = position, text = text, color = color }); }
        public static void DrawTexture(Rect position, Texture image) { draws.Add(new Draw { rect = position, texture = image, color = color }); }
    }
}
