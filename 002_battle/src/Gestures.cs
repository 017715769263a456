/*
 * Sorts one pointer press into click, double click, swipe or plain end. It uses
 * Input.mousePosition and Environment.TickCount. The caller calls Began on press, Moved while
 * dragging and Ended on release, then reads GestureType. ClickTime carries over from one press to
 * the next so that a double click can be recognized.
 */
using UnityEngine;

public class Gestures
{
    public enum GESTURES_TYPE
    {
        NONE,
        BEGAN,
        MOVED,
        ENDED,
        CLICK,
        DOUBLECLICK,
        SWIPE,
    }

    public GESTURES_TYPE GestureType;
    public Vector3 BeginPosition;
    public Vector3 EndPosition;
    public uint BeginTime;
    public uint ClickTime;

    public int SwipeDist;
    public int OffsetX;
    public int OffsetY;

    public Gestures()
    {
        GestureType = GESTURES_TYPE.NONE;

        // The threshold is stored squared so it can be compared with the squared offset without a
        // square root. For example, a width of 1080 gives 108, which squared is 11664. A move of
        // (100,50) gives 12500, which is larger, so it counts as a swipe.
        SwipeDist = Screen.width / 10;
        SwipeDist = SwipeDist * SwipeDist;
    }

    public void Began()
    {
        GestureType = GESTURES_TYPE.BEGAN;
        BeginPosition.x = Input.mousePosition.x;
        BeginPosition.y = Input.mousePosition.y;
        BeginPosition.z = Input.mousePosition.z;
        // Casting to uint makes later subtractions wrap correctly when the tick count overflows.
        BeginTime = (uint) System.Environment.TickCount;
    }

    public void Moved()
    {
        GestureType = GESTURES_TYPE.MOVED;

        EndPosition.x = Input.mousePosition.x;
        EndPosition.y = Input.mousePosition.y;
        EndPosition.z = Input.mousePosition.z;
    }

    public void Ended()
    {
        EndPosition.x = Input.mousePosition.x;
        EndPosition.y = Input.mousePosition.y;
        EndPosition.z = Input.mousePosition.z;

        uint nowTime = (uint) System.Environment.TickCount;

        // A press held longer than 500 ms ends as ENDED whatever the movement, and OffsetX and
        // OffsetY are not updated in that case.
        if ((nowTime - BeginTime) > 500)
        {
            ClickTime = 0;
            GestureType = GESTURES_TYPE.ENDED;
        }
        else
        {
            OffsetX = (int) (EndPosition.x - BeginPosition.x);
            OffsetY = (int) (EndPosition.y - BeginPosition.y);


            if (OffsetX * OffsetX + OffsetY * OffsetY > SwipeDist)
            {
                ClickTime = 0;
                GestureType = GESTURES_TYPE.SWIPE;
            }
            else
            {
                // A short tap more than 300 ms after the previous click is a CLICK and starts a
                // new window. A tap inside the window is a DOUBLECLICK and resets ClickTime, so a
                // third tap counts as a new click.
                if ((nowTime - ClickTime) > 300)
                {
                    ClickTime = nowTime;
                    GestureType = GESTURES_TYPE.CLICK;
                }
                else
                {
                    ClickTime = 0;
                    GestureType = GESTURES_TYPE.DOUBLECLICK;
                }
            }
        }
    }
};
