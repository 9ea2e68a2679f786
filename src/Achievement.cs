/*
 * Serializable data for one achievement entry, which PanelAchieve passes field by field to each
 * list cell.
 */
using UnityEngine;
using System;

[Serializable]
public class Achievement
{
    public bool isAchieve;

    public bool isBar;

    [NonSerialized]
    public int achieveNum;

    public int goalNum;

    public string name;

    public string content;

    public ItemType itemType;

    public int rewardNum;
}
