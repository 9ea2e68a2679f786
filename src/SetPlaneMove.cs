/*
 * SetMove calls SetMove on each MovePlane in movePlaneTfs, in array order.
 */
using UnityEngine;
using DG.Tweening;

public class SetPlaneMove : MonoBehaviour
{
    public MovePlane[] movePlaneTfs;

    public void SetMove()
    {
        for(int i = 0;i < movePlaneTfs.Length;i++)
            movePlaneTfs[i].SetMove();
    }
}
