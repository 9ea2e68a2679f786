/*
 * A PathBase used by Spring. rollLoopI is passed to Player.SetRollLoopState, and thisTF is
 * compared against each rider's pathTF.
 */
using UnityEngine;

public class SpringPath : PathBase
{
    /// <summary>0 滚着转 1 竖着转</summary>
    [Tooltip("0滚着转1竖着转")]
    public int rollLoopI;
    public bool isRollLoop;
    [System.NonSerialized]
    public Transform thisTF;

    void Awake()
    {
        thisTF = transform;
    }
}
