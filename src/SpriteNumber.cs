/*
 * Stores a number to be shown with child Images as digits. Awake collects each child's Image,
 * setNumber stores the value, and Update copies it into curnums when it differs from the last seen
 * value.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图集位置排序的数字
/// </summary>
public class SpriteNumber : MonoBehaviour
{
    /// <summary>
    /// 数字图集种类
    /// </summary>
    private enum NumSpriteEnum
    {
        Yellow,
        Red,
        White,
        Green,
        CoinsNum,
        RMBNum,
        LevelNum,
        LvNum,
        HurtNum,
        PowerNum,
        RMB_YellowNum,
        HeartNum,
        BossHp,
        WaveNum,
        HitNum,
        TargetNum,
        ChapterNum,
        RMB_Blue,
    }

    /// <summary>
    /// The two inspector flags are not read by any method in this class.
    /// </summary>
    public bool beCell;
    public bool beShowZero;



    //0-9的数组
    private Image[] NumImage;
    //展示数字
    int nums;

    //上一次展示数字，用于刷新判断
    int curnums = -1;

    void Awake()
    {
        int childCount = transform.childCount;
        if (childCount != 0)
        {
            // With no children the array stays null, and Update checks for that before comparing.
            NumImage = new Image[childCount];
        }
        for (int i = 0; i < childCount; i++)
        {
            NumImage[i] = transform.GetChild(i).GetComponent<Image>();
        }
    }

    void Update()
    {
        if (NumImage != null && curnums != nums)
        {
            curnums = nums;

        }
    }

    public void setNumber(int num)
    {
        nums = num;
    }


}
