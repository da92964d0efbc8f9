// Stand-in for Unity's input and immediate-mode GUI (Input, Touch, KeyCode, GUI, GUIStyle,
// Texture2D): the host sets a frame's key, touches and click; GUI.Button records each button for the
// host's screen and answers the click that lies in it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        // This frame's keys pressed and touches, set by the host and cleared after the frame.
        public static readonly List<KeyCode> Keys = new List<KeyCode>();
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static bool GetKeyDown(KeyCode key) => Keys.Contains(key);
        public static Touch GetTouch(int index) => touches[index];
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public static Texture2D whiteTexture = new Texture2D { name = "white" };
    }

    public static class GUI
    {
        public static Color color = Color.white;
        // This frame's click in GUI coordinates, set by the host; the first button that holds it
        // takes it.
        public static Vector2? Click;
        // What the last frame drew, in order: the host's screen.
        public static readonly List<(Rect rect, string text, Color color)> Shown = new List<(Rect, string, Color)>();

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Shown.Add((position, text, style.normal.textColor));
            if (Click == null || !position.Contains(Click.Value))
                return false;
            Click = null;
            return true;
        }

        public static void DrawTexture(Rect position, Texture image) => Shown.Add((position, "[" + image.name + "]", color));
    }
}
