/*
 * Classifies a pointer press, move and release into a gesture using Input.mousePosition and
 * Environment.TickCount. Callers invoke Began, then Moved any number of times, then Ended, and
 * read Type afterwards. Ended checks for a long press first, then a swipe, then a click versus a
 * double click.
 */
using System;
using UnityEngine;

public class Gesture
{
    public enum SwipeType
    {
        None,
        Left,
        Right,
        Up,
        Down
    }

    public enum GestureType
    {
        None,
        Began,
        Moved,
        Ended,
        Click,
        DoubleClick,
        Swipe
    }

    public GestureType Type;
    public Vector2 BeginPosition;
    public Vector2 EndPosition;

    private Vector2 mOffset;
    private int mSwipeDist;
    private int mBeginTick;
    private int mClickTick;

    public Gesture()
    {
        Type = GestureType.None;
        // Swipe threshold is stored squared, so Ended can compare squared distance without a
        // square root. A screen width of 1080 gives 108, stored as 11664.
        mSwipeDist = Screen.width / 10;
        mSwipeDist *= mSwipeDist;
    }

    public void Began()
    {
        Type = GestureType.Began;
        BeginPosition = Input.mousePosition;
        mBeginTick = Environment.TickCount;
    }

    public void Moved()
    {
        Type = GestureType.Moved;
        EndPosition = Input.mousePosition;
    }

    public void Ended()
    {
        EndPosition = Input.mousePosition;
        if (Environment.TickCount - mBeginTick > 500)
        {
            mClickTick = 0;
            Type = GestureType.Ended;
            return;
        }

        mOffset = EndPosition - BeginPosition;
        if (mOffset.x * mOffset.x + mOffset.y * mOffset.y > mSwipeDist)
        {
            mClickTick = 0;
            Type = GestureType.Swipe;
            return;
        }

        // A tap within 300 ms of the last click becomes DoubleClick and resets the tick, so a
        // third quick tap counts as a new Click.
        if (Environment.TickCount - mClickTick > 300)
        {
            mClickTick = Environment.TickCount;
            Type = GestureType.Click;
        }
        else
        {
            mClickTick = 0;
            Type = GestureType.DoubleClick;
        }
    }
}
