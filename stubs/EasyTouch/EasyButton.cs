// Stand-in for EasyTouch's EasyButton: a screen area that raises down, press and up events with the button object's name for the finger that touches it.
using UnityEngine;

public class EasyButton : MonoBehaviour
{
    public delegate void ButtonHandler(string buttonName);

    public static event ButtonHandler On_ButtonDown;
    public static event ButtonHandler On_ButtonPress;
    public static event ButtonHandler On_ButtonUp;

    // The button's area in screen coordinates (y from the bottom), set by whoever builds the scene.
    public Rect rect;

    int fingerId = -1;

    void Update()
    {
        bool held = false;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            if (fingerId == -1 && touch.phase == TouchPhase.Began && rect.Contains(touch.position))
            {
                fingerId = touch.fingerId;
                Raise(On_ButtonDown);
                return;
            }
            if (touch.fingerId == fingerId)
            {
                held = touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled;
            }
        }

        if (fingerId == -1)
        {
            return;
        }
        if (held)
        {
            Raise(On_ButtonPress);
        }
        else
        {
            // Lifted, or gone from the screen.
            fingerId = -1;
            Raise(On_ButtonUp);
        }
    }

    void Raise(ButtonHandler handler)
    {
        if (handler != null)
        {
            handler(name);
        }
    }
}
