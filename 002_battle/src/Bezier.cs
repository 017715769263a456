/*
 * Evaluates a quadratic Bezier curve at t clamped to 0..1, giving p0 at 0 and p2 at 1.
 */
using UnityEngine;

public class Bezier
{
    private Vector2 mP0;
    private Vector2 mP1;
    private Vector2 mP2;

    public Bezier(Vector2 p0, Vector2 p1, Vector2 p2)
    {
        mP0 = p0;
        mP1 = p1;
        mP2 = p2;
    }

    public Vector2 GetPoint(float t)
    {
        t = Mathf.Clamp01(t);
        return (1 - t) * (1 - t) * mP0 + 2 * t * (1 - t) * mP1 + t * t * mP2;
    }
}
