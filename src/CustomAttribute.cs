/*
 * Field attributes that inspector drawers can read to hide a field, or to show it depending on
 * other fields' values. The attributes only store their constructor arguments.
 */
using System;
using UnityEngine;

/// <summary>
/// 隐藏属性
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class HideAttribute : PropertyAttribute
{
    public HideAttribute()
    {
    }
}

/// <summary>
/// 判断临时属性结果决定显示
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithBoolAttribute: PropertyAttribute
{

    /// <summary>
    /// Name of the bool field this one depends on; isShowWithTrue chooses whether the field shows
    /// when that bool is true or when it is false.
    /// </summary>
    public string boolName;
    public bool isShowWithTrue;

    public VisibilityWithBoolAttribute(string boolName, bool isShowWithTrue)
    {
        this.boolName = boolName;
        this.isShowWithTrue = isShowWithTrue;
    }
}

/// <summary>
/// 根据多个的临时属性结果来判断属性显示
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithBoolsAttribute: PropertyAttribute
{

    public bool isShowWithTrue;
    /// <summary>
    /// Names of several bool fields; how their values combine is left to whatever reads the
    /// attribute.
    /// </summary>
    public string[] boolNames;


    public VisibilityWithBoolsAttribute(bool isShowWithTrue, params string[] boolNames)
    {
        this.isShowWithTrue = isShowWithTrue;
        this.boolNames = boolNames;
    }
}

/// <summary>
/// 根据临时属性是否等于枚举判断属性显示
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithEnumAttribute: PropertyAttribute
{
    public string enumName;
    public bool isShowWithEqual;
    /// <summary>
    /// Enum values given as int indexes; isShowWithEqual chooses whether the field shows when the
    /// enumName field matches one of them or when it matches none.
    /// </summary>
    public int[] enumIndexs;

    public VisibilityWithEnumAttribute(string enumName, bool isShowWithEqual, params int[] enumIndexs)
    {
        this.enumName = enumName;
        this.isShowWithEqual = isShowWithEqual;
        this.enumIndexs = enumIndexs;
    }
}
