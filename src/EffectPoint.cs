/*
 * Serializable data pairing one animation time point with two arrays of effect objects.
 */
using UnityEngine;


[System.Serializable]
public class EffectPoint
{
    public float animaPoint;
    public GameObject[] effectIns;
    public GameObject[] effectShow;
}
