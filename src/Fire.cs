using UnityEngine;

/// <summary>
/// Timing for one QTE button; id is not serialized and must be set in code after loading.
/// </summary>
[System.Serializable]
public class QTEButtonTime
{
    /// <summary>
    /// 按钮编号
    /// </summary>
    [System.NonSerialized]
    public int id;
    /// <summary>
    /// 启动时间
    /// </summary>
    public float StartTime;
    /// <summary>
    /// 持续时间
    /// </summary>
    public float ContinueTime;
}


/// <summary>
/// Pairs a level with a time value, serializable for editing in the Inspector.
/// </summary>
[System.Serializable]
public class IntFloat
{
    /// <summary>
    /// 等级
    /// </summary>
    public int level;
    /// <summary>
    /// 时间
    /// </summary>
    public float time;
}

/// <summary>
/// 当前按钮的管理，
/// </summary>
public class CurrentButton
{
    /// <summary>
    /// id编号
    /// </summary>
    public int id;
    /// <summary>
    /// x，y坐标
    /// </summary>
    public float x, y;
    /// <summary>
    /// 已经点击
    /// </summary>
    public bool hadClick;
    /// <summary>
    /// 按钮对象
    /// </summary>
    public GameObject btnObj;
}

/// <summary>
/// Groups skill sprites for the normal state and the state with a pet.
/// </summary>
[System.Serializable]
public class RoleSkillSprite
{
    public Sprite[] normalSkillSprites;
    public Sprite[] petWithSkillSprite;
}
