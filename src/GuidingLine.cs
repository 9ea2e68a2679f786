/*
 * Passes the target transform to the SetPathMove inherited from PathBase.
 */
using DG.Tweening;
using UnityEngine;

public class GuidingLine :PathBase
{
    public void SetGuide(Transform target)
    {
        SetPathMove(target);
    }
}
