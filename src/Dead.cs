/*
 * Serializable data for a back jump's moves, objects and effects, plus an empty Dead type.
 */
using UnityEngine;
using Spine;
using LCtrl;
using System;

[System.Serializable]
public class BackJump
{
    public AnimaPoint[] MoveMents;
    public GameObject[] objects;
    public EffectPoint[] effectPoints;
}

[System.Serializable]
public class Dead
{

}
