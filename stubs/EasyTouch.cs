// Stand-in for EasyTouch: the static swipe events with their Gesture; the host turns a drag into
// them (there is no touch screen).
using UnityEngine;

public class Gesture
{
    public Vector2 startPosition;
    public Vector2 position;
    public EasyTouch.SwipeDirection swipe;
}

public class EasyTouch
{
    public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other }
    public delegate void SwipeHandler(Gesture gesture);

    public static event SwipeHandler On_SwipeStart;
    public static event SwipeHandler On_Swipe;
    public static event SwipeHandler On_SwipeEnd;

    /// <summary>Stand-in-only: a finger dragged from x0 to x1 across the middle of the screen.</summary>
    public static void Drag(float x0, float x1)
    {
        float y = Screen.height / 2f;
        Gesture gesture = new Gesture { startPosition = new Vector2(x0, y), position = new Vector2(x0, y), swipe = SwipeDirection.None };
        if (On_SwipeStart != null) On_SwipeStart(gesture);
        gesture.position = new Vector2(x1, y);
        gesture.swipe = x1 < x0 ? SwipeDirection.Left : x1 > x0 ? SwipeDirection.Right : SwipeDirection.Other;
        if (On_Swipe != null) On_Swipe(gesture);
        if (On_SwipeEnd != null) On_SwipeEnd(gesture);
    }
}
