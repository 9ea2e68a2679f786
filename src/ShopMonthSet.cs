using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets up the shop's monthly item in Awake. It writes the price label from InitSet.money. For the
/// cU_VIP_Diamond gift type it chooses the ShopItem id and background texture by MonthGiftPriceUse;
/// otherwise it uses the CM item and background.
/// </summary>
public class ShopMonthSet : MonoBehaviour {

    ShopItem shopItem;

    public Text price;

    public RawImage bg;

    public Texture bgTextureForCM;

    public Texture[] bgTexturesForCU;

	// Use this for initialization
	void Awake()
    {
        shopItem = GetComponent<ShopItem>();
        price.text = string.Format(LanguageManager.instance.GetString("{0}元购买"), InitSet.instance.money);
        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.cU_VIP_Diamond)
        {
            // Tiers 0, 1 and 2 each map to an item id. Any other value keeps ShopItem's existing
            // id, but the texture line below still indexes with it.
            if (LMonthGiftManager.MonthGiftPriceUse == 0)
            {
                shopItem.itemId = ItemIdEnum.MonthForCUVIP;
            }
            else if (LMonthGiftManager.MonthGiftPriceUse == 1)
            {
                shopItem.itemId = ItemIdEnum.MonthForCUJinPai;
            }
            else if(LMonthGiftManager.MonthGiftPriceUse == 2)
            {
                shopItem.itemId = ItemIdEnum.MonthForCUBoJin;
            }
            // bgTexturesForCU must have an entry at the current tier index.
            bg.texture = bgTexturesForCU[LMonthGiftManager.MonthGiftPriceUse];
        }
        else
        {
            shopItem.itemId = ItemIdEnum.MonthForCM;
            bg.texture = bgTextureForCM;
        }
	}
}
