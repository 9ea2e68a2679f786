using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top bar of the menu screens: coins, diamonds and stamina. nowType is the label of the screen
/// it is shown on.
/// </summary>
public class TopCompent : MonoBehaviour
{
    public Text textCoin;
    public Text textDiamond;
    public Text textEnargy;
    public string nowType;

    void OnEnable()
    {
        showTopData();
    }

    public void showTopData()
    {
        textCoin.text = Payment.Instance.GetItem(ItemIdEnum.JinBi).Count.ToString();
        textDiamond.text = Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count.ToString();
        // EnargyManager.self is set in its Start.
        if (EnargyManager.self != null)
        {
            textEnargy.text = EnargyManager.self.CurEnargy + "/" + EnargyManager.self.MAX_NUM;
        }
    }
}
