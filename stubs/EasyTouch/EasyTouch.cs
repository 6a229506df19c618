// Stand-in for EasyTouch: each frame turns the engine's touches into touch and swipe events. One object with it must sit in each scene that uses touch.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Raises only the touch start, down and up events and the swipe start, swipe and end events, while
/// the EasyTouch asset also raises tap, long tap, drag, pinch and twist events, which have no
/// counterpart here.
/// </summary>
public class EasyTouch : MonoBehaviour
{
    public delegate void GestureHandler(Gesture gesture);

    public static event GestureHandler On_TouchStart;
    public static event GestureHandler On_TouchDown;
    public static event GestureHandler On_TouchUp;
    public static event GestureHandler On_SwipeStart;
    public static event GestureHandler On_Swipe;
    public static event GestureHandler On_SwipeEnd;

    // GUI rects (y from the top); a finger that starts in one does not swipe.
    static readonly List<Rect> reservedAreas = new List<Rect>();

    class Finger
    {
        public Vector2 lastPosition;
        public bool reserved;
        public bool swiping;
    }

    readonly Dictionary<int, Finger> fingers = new Dictionary<int, Finger>();

    public static int GetTouchCount()
    {
        return Input.touchCount;
    }

    public static void AddReservedArea(Rect rect)
    {
        reservedAreas.Add(rect);
    }

    public static void RemoveReservedArea(Rect rect)
    {
        reservedAreas.Remove(rect);
    }

    void Update()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            Gesture gesture = new Gesture();
            gesture.fingerIndex = touch.fingerId;
            gesture.position = touch.position;

            Finger finger;
            if (touch.phase == TouchPhase.Began || !fingers.TryGetValue(touch.fingerId, out finger))
            {
                finger = new Finger();
                finger.lastPosition = touch.position;
                Vector2 gui = new Vector2(touch.position.x, Screen.height - touch.position.y);
                finger.reserved = reservedAreas.Exists(r => r.Contains(gui));
                fingers[touch.fingerId] = finger;
                if (touch.phase == TouchPhase.Began)
                {
                    Raise(On_TouchStart, gesture);
                    continue;
                }
            }

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if (finger.swiping)
                {
                    Raise(On_SwipeEnd, gesture);
                }
                Raise(On_TouchUp, gesture);
                fingers.Remove(touch.fingerId);
                continue;
            }

            Raise(On_TouchDown, gesture);
            if (touch.phase == TouchPhase.Moved && !finger.reserved && touch.position != finger.lastPosition)
            {
                if (!finger.swiping)
                {
                    // The swipe starts where the finger was before this move.
                    finger.swiping = true;
                    Gesture start = new Gesture();
                    start.fingerIndex = touch.fingerId;
                    start.position = finger.lastPosition;
                    Raise(On_SwipeStart, start);
                }
                Raise(On_Swipe, gesture);
            }
            finger.lastPosition = touch.position;
        }
    }

    static void Raise(GestureHandler handler, Gesture gesture)
    {
        if (handler != null)
        {
            handler(gesture);
        }
    }
}
