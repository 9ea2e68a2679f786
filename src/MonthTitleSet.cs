/*
 * Picks the title sprite once in Awake. For the cU_VIP_Diamond gift type it indexes spritesForCU
 * by MonthGiftPriceUse; otherwise it uses spriteForCM.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthTitleSet : MonoBehaviour
{
    Image title;

    public Sprite spriteForCM;

    public Sprite[] spritesForCU;

	// Use this for initialization
	void Awake()
    {
        title = GetComponent<Image>();
        if(LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.cU_VIP_Diamond)
        {
            title.sprite = spritesForCU[LMonthGiftManager.MonthGiftPriceUse];
        }
        else
        {
            title.sprite = spriteForCM;
        }
	}
}
