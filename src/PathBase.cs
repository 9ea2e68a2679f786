/*
 * Builds a DOTween path tween for a given transform from waypoint startPointI onward. SetPathMove
 * and getMovePoints read the same slice of current waypoint positions, so callers such as Spring
 * set startPointI first. In the editor, the full waypoint list is drawn as a red straight or
 * curved gizmo line.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class PathBase : MonoBehaviour
{
    public enum TimeValue
    {
        time, speed
    }

    public enum LoopMode
    {
        /// <summary>无循环</summary>
        none,
        /// <summary>循环</summary>
        loop,
        /// <summary>乒乓效果循环</summary>
        pingPong,
        /// <summary>随机循环</summary>
        random,
        /// <summary>悠悠球效果</summary>
        yoyo
    }


    public Transform[] pathPointTFs = new Transform[0];
    Vector3[] pathPoints;
    public bool isClosePath;
    public bool isMoveToPath;
    public AxisConstraint lockPosition, lockRotation;
    [System.NonSerialized]
    public int startPointI;

    public TimeValue timeValue = TimeValue.speed;
    public PathType pathType = PathType.CatmullRom;
    public LoopMode loopMode;
    public float speed;

    public Tween SetPathMove(Transform moveTF)
    {
        pathPoints = new Vector3[pathPointTFs.Length - startPointI];
        for(int i = 0; i < pathPoints.Length; i++)
            pathPoints[i] = pathPointTFs[i + startPointI].position;
        // Otherwise the mover is not moved first and heads into the path from where it stands.
        if (!isMoveToPath)
            moveTF.position = pathPoints[0];

        TweenParams tween = new TweenParams();
        // In speed mode, speed is a rate; in time mode the same field is the duration.
        if (timeValue == TimeValue.speed)
            tween.SetSpeedBased();
        // Only loop and yoyo set loops, and both are endless (-1).
        if (loopMode == LoopMode.loop)
            tween.SetLoops(-1, LoopType.Restart);
        else if (loopMode == LoopMode.yoyo)
            tween.SetLoops(-1, LoopType.Yoyo);
        Tween tweenA = moveTF.DOPath(pathPoints, speed, pathType, PathMode.Full3D, 10).SetAs(tween).SetEase(Ease.Linear).SetOptions(isClosePath, lockPosition, lockRotation);

        return tweenA;
    }

    public Vector3[] getMovePoints()
    {
        Vector3[] Points = new Vector3[pathPointTFs.Length - startPointI];
        for(int i = 0; i < Points.Length; i++)
            Points[i] = pathPointTFs[i + startPointI].position;

        return Points;
    }

    void OnDrawGizmos()
    {
        if (pathPointTFs.Length <= 1) return;
        for (int i = 0; i < pathPointTFs.Length; i++)
        {
            if (pathPointTFs[i] == null) return;
        }

        // A closed path repeats the first point at the end so the gizmo closes the loop.
        Vector3[] drawPathPoints = new Vector3[pathPointTFs.Length + (isClosePath ? 1 : 0)];
        for (int i = 0; i < pathPointTFs.Length; i++)
            drawPathPoints[i] = pathPointTFs[i].position;
        if (isClosePath)
            drawPathPoints[drawPathPoints.Length - 1] = drawPathPoints[0];

        Gizmos.color = Color.red;
        if (pathType == PathType.Linear) Tool.SetDrawGizmosStraight(drawPathPoints);
        else Tool.SetDrawGizmosCurved(drawPathPoints);
    }
}
