/*
 * Empty serializable Hurt type with no fields or behaviour.
 */
using UnityEngine;
using Spine;
using LCtrl;
using System;
[System.Serializable]
public class Hurt
{

}
