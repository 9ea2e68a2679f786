/*
 * Holds path settings and 11 sampled curve points, and turns them into a DOTween path tween for a
 * given transform. The points come from pathPointTFs through MyBezier, either in OnDrawGizmos in
 * the editor or in a subclass such as EnemySpringPath at Awake.
 */
using DG.Tweening;
using UnityEngine;

public class EnemyPathBase : MonoBehaviour
{

    //缓动路径的基类

    //曲线类型
    public enum LoopMode
    {
        none = 0,
        loop = 1,
        pingPong = 2,
        random = 3,
        yoyo = 4
    }
    public enum TimeValue
    {
        time,
        speed,
    }

    //路径点
    public Transform[] pathPointTFs = new Transform[0];
    //曲线类型
    public LoopMode loopMode;
    //真实点
    protected Vector3[] realPoints = new Vector3[11];
    //是否根据速度，根据时间
    public TimeValue timeValue = TimeValue.speed;
    //速度或时间
    public float speed;


    public Tween SetPathMove(Transform moveTF)
    {
        TweenParams tempParam = new TweenParams();
        // With speed-based set, speed is in units per second; otherwise it is the duration in
        // seconds.
        if (timeValue == TimeValue.speed)
        {
            tempParam.SetSpeedBased(true);
        }
        // Only loop and yoyo repeat, and then forever; the other modes play once.
        if (loopMode == LoopMode.loop)
        {
            tempParam.SetLoops(-1, LoopType.Restart);
        }
        else if (loopMode == LoopMode.yoyo)
        {
            tempParam.SetLoops(-1, LoopType.Yoyo);
        }

        return moveTF.DOPath(realPoints, speed, PathType.CatmullRom, PathMode.Full3D, resolution: 10).SetAs(tempParam).SetEase(Ease.Linear).SetOptions(false);
    }

    //对路径线的绘制
    void OnDrawGizmos()
    {
        if (pathPointTFs.Length <= 1)
        {
            return;
        }
        //样式点
        realPoints = MyBezier.GetBezier(pathPointTFs);
        //画线
        Gizmos.color = Color.red;
        Tool.SetDrawGizmosCurved(realPoints);
    }
}
