// Stand-in for EasyTouch's Gesture: the finger and where it is, handed to the touch and swipe events.
using UnityEngine;

public class Gesture
{
    public int fingerIndex;
    // Screen position, y from the bottom.
    public Vector2 position;

    /// <summary>
    /// guiRect: the rect is in GUI coordinates (y from the top), otherwise in screen coordinates.
    /// </summary>
    public bool IsInRect(Rect rect, bool guiRect)
    {
        Vector2 p = position;
        if (guiRect)
        {
            p.y = Screen.height - p.y;
        }
        return rect.Contains(p);
    }
}
