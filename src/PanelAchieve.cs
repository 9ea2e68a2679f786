/*
 * Builds the achievement list in Start. It sizes the grid to 94 units of height per entry,
 * instantiates the UI/Achievement prefab for each entry, and passes the entry's fields to
 * SetDisplay. The close button plays the exit sound and closes the panel through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelAchieve : MonoBehaviour 
{
    public RectTransform rectGrid;

    public Achievement[] achievement;

    public Button btnClose;

	void Start ()
    {
        // Width is fixed; height grows with the count. For example, 5 achievements give a height
        // of 470.
        rectGrid.sizeDelta = new Vector2(683.2f, achievement.Length * 94);
        for (int i = 0; i < achievement.Length; i++)
        {
            AchievementCell achievementCell = Instantiate(Resources.Load<AchievementCell>("UI/Achievement"));
            achievementCell.transform.SetParent(rectGrid);
            // SetParent keeps the world transform by default, which can distort local scale under
            // a scaled canvas, so scale is reset to 1.
            achievementCell.transform.localScale = new Vector3(1, 1, 1);
            achievementCell.SetDisplay(achievement[i].isAchieve, achievement[i].isBar, achievement[i].achieveNum, achievement[i].goalNum, achievement[i].name, achievement[i].content, achievement[i].itemType, achievement[i].rewardNum);
        }
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
	}

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go== btnClose.gameObject)
        {
            OnClickClose();
        }
    }

    public void OnClickClose()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.mInstance.CloseUI(EnumUIType.PanelAchieve);
    }
}
