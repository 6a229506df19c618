// Stand-in for UnityEngine.Input, Touch, TouchPhase, KeyCode: device state set by the host, cleared by Input.EndFrame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    /// <summary>
    /// Touch here holds only finger, position and phase; Unity's Touch also carries fields such as
    /// deltaPosition and tapCount, which this stub cannot give.
    /// </summary>
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Only these keys exist here, with Unity's numbers for them; Unity's KeyCode has many more
    /// members.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public static class Input
    {
        static readonly List<Touch> touchList = new List<Touch>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly bool[] mouseHeld = new bool[3];
        static readonly bool[] mouseDown = new bool[3];

        public static Vector3 mousePosition { get; set; }

        // The phone's tilt, held until the host sets another.
        public static Vector3 acceleration { get; set; }

        public static int touchCount
        {
            get { return touchList.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return touchList[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseDown[button];
        }

        // Host side: adds the finger or gives it its new position and phase.
        public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
        {
            for (int i = 0; i < touchList.Count; i++)
            {
                if (touchList[i].fingerId == fingerId)
                {
                    Touch t = touchList[i];
                    t.position = position;
                    t.phase = phase;
                    touchList[i] = t;
                    return;
                }
            }
            touchList.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
        }

        public static void ClearTouches()
        {
            touchList.Clear();
        }

        // GetKeyDown is true until EndFrame.
        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        public static void SetMouseButton(int button, bool down)
        {
            if (down && !mouseHeld[button])
            {
                mouseDown[button] = true;
            }
            mouseHeld[button] = down;
        }

        // Called by the engine at the end of each frame.
        public static void EndFrame()
        {
            for (int i = touchList.Count - 1; i >= 0; i--)
            {
                Touch t = touchList[i];
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    touchList.RemoveAt(i);
                    continue;
                }
                // A finger not moved again by the host rests.
                t.phase = TouchPhase.Stationary;
                touchList[i] = t;
            }
            keysDown.Clear();
            for (int b = 0; b < 3; b++)
            {
                mouseDown[b] = false;
            }
        }
    }
}
