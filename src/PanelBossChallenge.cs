/*
 * Shows the player's ZuanShi and JinBi item counts when the panel starts, and swaps between this
 * panel and the chapter-select panel on button clicks.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBossChallenge : MonoBehaviour {

    public Text textDiamond;

    public Text textCoin;

	// Use this for initialization
	void Start () {
        DataManager.Instance.GetPower();
        // The counts are read only once, in Start, so later changes to these items do not update
        // the labels while the panel stays open.
        textDiamond.text = Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count.ToString();
        textCoin.text = Payment.Instance.GetItem(ItemIdEnum.JinBi).Count.ToString();
	}

    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.Instance.OpenUI(EnumUIType.PanelSelectChapter);
        UIManager.Instance.CloseUI(EnumUIType.PanelBossChallenge);
    }

    public void OnClickCharacter(int i)
    {
        LevelManger.Instance.loadGameLevel(i);
        UIManager.Instance.OpenUI(EnumUIType.PanelBossChallenge);
        UIManager.Instance.CloseUI(EnumUIType.PanelSelectChapter);
    }
}
