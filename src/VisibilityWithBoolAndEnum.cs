using System;
using UnityEngine;

/// <summary>
/// 根据临时属性结果和枚举共同判断属性显示
/// </summary>
[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
public class VisibilityWithBoolAndEnumAttribute : PropertyAttribute
{
    public string boolName;
    public bool isShowWithTrue;
    public string enumName;
    public bool isShowWithEqual;
    public int[] enumIndexs;

    /// <summary>
    /// The field shows only when both the bool test and the enum test pass. Indexes follow the
    /// enum's member order, as in VisibilityWithEnum.
    /// </summary>
    public VisibilityWithBoolAndEnumAttribute(string boolName, bool isShowWithTrue, string enumName, bool isShowWithEqual, params int[] enumIndexs)
    {
        this.boolName = boolName;
        this.isShowWithTrue = isShowWithTrue;
        this.enumName = enumName;
        this.isShowWithEqual = isShowWithEqual;
        this.enumIndexs = enumIndexs;
    }
}
