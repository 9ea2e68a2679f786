/*
 * Serializable tutorial step data: its kind, target transform, original top and parent transforms,
 * and a sorting order saved at runtime.
 */
using UnityEngine;


[System.Serializable]
public class TeachStep
{
    public TeachEnum teachEnum;
    public Transform TeachTF;
    public Transform OriginalTopTF;
    public Transform OriginalParentTF;
    public bool setSortingOrder;
    [System.NonSerialized]
    public int oriSortingOrder;
}
