/*
 * CostItemNum is a serializable pair of item type and count. Item shows one item's icon, an extra
 * frame for four listed types, and either a count or a level-unlock caption, then stores the type
 * and count it shows.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class CostItemNum
{
    public ItemIdEnum itemType;
    public int num;
}
public class Item : MonoBehaviour
{
    public Image imgPet;
    public Image imgItem;
    public Text textNum;
    [NonSerialized]
    public ItemIdEnum curitemType;
    [NonSerialized]
    public int num;
    public Image doubleIma;

    public void SetInit(ItemIdEnum itemType, int num)
    {

        // The icon array is indexed at the enum's integer value minus one.
        imgPet.sprite = ImageManager.Instance.spItem[(int)itemType - 1];
        imgItem.sprite = ImageManager.Instance.spPetRect[0];
        switch (itemType)
        {
            case ItemIdEnum.DianZiGeMoLaSuiPian:
            case ItemIdEnum.JiFengBaLaiLuSuiPian:
            case ItemIdEnum.ShengShouXiePaDunSuiPian:
            case ItemIdEnum.ShiZiXingJiaLuMuSuiPian:
                imgItem.gameObject.SetActive(true);
                break;
            default:
                imgItem.gameObject.SetActive(false);
                break;
        }

        // GuanKa shows a localized unlock text with num as the level; every other type shows "x"
        // followed by the count.
        if (itemType == ItemIdEnum.GuanKa)
        {
            textNum.text = string.Format(LanguageManager.instance.GetString("解锁到{0}关"), num);
        }
        else
        {
            textNum.text = string.Format("x{0}", num);
        }

        // A negative count hides the caption entirely.
        if (num < 0)
        {
            textNum.gameObject.SetActive(false);
        }

        if (doubleIma != null)
        {
            doubleIma.gameObject.SetActive(false);
        }

        curitemType = itemType;
        this.num = num;
    }


}
