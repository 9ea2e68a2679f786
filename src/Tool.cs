using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shared helpers: delayed calls on a behaviour's coroutines, single-axis position setters and
/// path gizmos.
/// </summary>
public static class Tool
{
    /// <summary>
    /// Unscaled clock, so timers read from it keep running while the game is paused.
    /// </summary>
    public static float time
    {
        get { return Time.unscaledTime; }
    }

    /// <summary>
    /// Runs action after delayTime seconds on owner's coroutines: real time by default (so it also
    /// fires while a popup holds timeScale at 0), scaled time when isRealTime is false. Stops with the owner.
    /// </summary>
    public static Coroutine SetCoroutine<T>(T owner, Action action, float delayTime, bool isRealTime = true) where T : MonoBehaviour
    {
        return owner.StartCoroutine(DelayAction(action, delayTime, isRealTime));
    }

    private static IEnumerator DelayAction(Action action, float delayTime, bool isRealTime)
    {
        if (isRealTime)
        {
            float endTime = Time.unscaledTime + delayTime;
            while (Time.unscaledTime < endTime)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delayTime);
        }
        action();
    }

    public static void SetPositionX(this Transform tf, float x)
    {
        Vector3 v = tf.position;
        v.x = x;
        tf.position = v;
    }

    public static void SetPositionY(this Transform tf, float y)
    {
        Vector3 v = tf.position;
        v.y = y;
        tf.position = v;
    }

    public static void SetPositionZ(this Transform tf, float z)
    {
        Vector3 v = tf.position;
        v.z = z;
        tf.position = v;
    }

    public static void SetLocalPositionX(this Transform tf, float x)
    {
        Vector3 v = tf.localPosition;
        v.x = x;
        tf.localPosition = v;
    }

    public static void SetLocalPositionY(this Transform tf, float y)
    {
        Vector3 v = tf.localPosition;
        v.y = y;
        tf.localPosition = v;
    }

    public static void SetLocalPositionZ(this Transform tf, float z)
    {
        Vector3 v = tf.localPosition;
        v.z = z;
        tf.localPosition = v;
    }

    /// <summary>
    /// Draws the points joined by straight lines. Call from OnDrawGizmos.
    /// </summary>
    public static void SetDrawGizmosStraight(Vector3[] points)
    {
        for (int i = 0; i < points.Length - 1; i++)
        {
            Gizmos.DrawLine(points[i], points[i + 1]);
        }
    }

    /// <summary>
    /// Draws a Catmull-Rom curve through the points, ten segments between two points, the shape
    /// DOTween gives PathType.CatmullRom. Call from OnDrawGizmos.
    /// </summary>
    public static void SetDrawGizmosCurved(Vector3[] points)
    {
        for (int i = 0; i < points.Length - 1; i++)
        {
            Vector3 p0 = points[i > 0 ? i - 1 : i];
            Vector3 p1 = points[i];
            Vector3 p2 = points[i + 1];
            Vector3 p3 = points[i + 2 < points.Length ? i + 2 : i + 1];
            Vector3 last = p1;
            for (int j = 1; j <= 10; j++)
            {
                float t = j / 10f;
                Vector3 next = 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t * t + (3f * p1 - p0 - 3f * p2 + p3) * t * t * t);
                Gizmos.DrawLine(last, next);
                last = next;
            }
        }
    }
}
