// Stand-in for UnityEngine.GUI, GUILayout, GUIUtility: immediate-mode calls recorded for the host's print; GUI.Button answers mouse clicks.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        // What the OnGUI calls of frame shownFrame drew ("Button: text", "Label: text", "Box: text", "Texture: name").
        public static readonly List<string> shown = new List<string>();
        public static int shownFrame = -1;

        public static int depth { get; set; }
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        internal static void Show(string what)
        {
            if (shownFrame != Time.frameCount)
            {
                shown.Clear();
                shownFrame = Time.frameCount;
            }
            shown.Add(what);
        }

        public static void Box(Rect position, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                Show("Box: " + text);
            }
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Show("Texture: " + (image != null ? image.name : "(none)"));
        }

        // True when the left mouse button went down this frame inside the rect. GUI coordinates
        // have y from the top and go through GUI.matrix.
        public static bool Button(Rect position, string text)
        {
            Show("Button: " + text);
            if (!Input.GetMouseButtonDown(0))
            {
                return false;
            }
            // Undo the matrix in the screen plane: screen = M * gui.
            Matrix4x4 m = matrix;
            float dx = Input.mousePosition.x - m.m03;
            float dy = Screen.height - Input.mousePosition.y - m.m13;
            float det = m.m00 * m.m11 - m.m01 * m.m10;
            Vector2 p = new Vector2((m.m11 * dx - m.m01 * dy) / det, (m.m00 * dy - m.m10 * dx) / det);
            return position.Contains(p);
        }
    }

    public static class GUILayout
    {
        public static void Label(string text)
        {
            GUI.Show("Label: " + text);
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0);
            GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }
}
