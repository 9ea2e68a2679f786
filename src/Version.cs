/*
 * Singleton that adjusts UI when a panel is shown, controlled by the IsApply and IsApply2
 * switches. HideButton remembers the last main panel, toggles the selection scene, and opens or
 * closes the Top bar. It then hides buttons on specific panels when IsApply2 is set, releases game
 * input, and hides further buttons when IsApply is set. Jump opens a panel by number only when
 * IsApply is set.
 */
using UnityEngine;

public class Version : Singleton<Version>
{
	public bool IsApply = false;
	public bool IsApply2 = false;
	public bool hadPassMain = false;
    public bool hadFilishComein = false;
	public EnumUIType curUIType;
	/// <summary>
	/// The label given to TopCompent.nowType by OpenTop; it is set just before each OpenTop call.
	/// </summary>
	private string uiName;

	private void OpenTop()
	{
		// Top opens only when neither GamePanel nor PanelFailure is present.
		if(UIManager.instance.GetUIObject(EnumUIType.GamePanel) == null && UIManager.instance.GetUIObject(EnumUIType.PanelFailure) == null)
		{
			UIManager.mInstance.OpenUI(EnumUIType.Top);
			UIManager.mInstance.GetUIObject(EnumUIType.Top).GetComponent<TopCompent>().nowType = uiName;
		}
	}

	public void HideButton(EnumUIType uiType)
	{
		// Only these six types update curUIType. Popups leave it at the previous main panel, so
		// the selection scene below follows the underlying screen.
		switch(uiType)
		{
		case EnumUIType.PanelMain:
		case EnumUIType.PanelSelectAoteman:
		case EnumUIType.PanelSelectPet:
		case EnumUIType.PanelSelectChapter:
		case EnumUIType.GamePanel:
		case EnumUIType.PanelSevenLogin:
			curUIType = uiType;
			break;
		}

		// The selection scene is shown for the role and pet panels; otherwise it is hidden if
		// SelectManager exists.
		if(curUIType == EnumUIType.PanelSelectAoteman || curUIType == EnumUIType.PanelSelectPet)
		{
			SelectManager.self.gameObject.SetActive(true);
		}
		else if(SelectManager.self)
		{
			SelectManager.self.gameObject.SetActive(false);
		}

		// Six panels set a label and open Top. The listed popups leave Top as it is. Any other
		// type closes Top if it is open.
		switch(uiType)
		{
		case EnumUIType.PanelSelectAoteman:
			uiName = "角色界面";
			OpenTop();
			break;
		case EnumUIType.PanelSelectPet:
			uiName = "宠物界面";
			OpenTop();
			break;
		case EnumUIType.PanelSelectChapter:
			uiName = "选关界面";
			OpenTop();
			break;
		case EnumUIType.PanelWeapon:
			uiName = "武器界面";
			OpenTop();
			break;
		case EnumUIType.PanelSkill:
			uiName = "技能界面";
			OpenTop();
			break;
		case EnumUIType.PanelHoly:
			uiName = "圣器界面";
			OpenTop();
			break;
		case EnumUIType.PanelGift:
		case EnumUIType.PanelShop:
		case EnumUIType.PanelDraw:
		case EnumUIType.PanelVip:
        case EnumUIType.PanelIsBuy:
		case EnumUIType.PanelAotemanUpdate2:
		case EnumUIType.Top:
		case EnumUIType.PanelTanChu:
		case EnumUIType.PanelTutorial:
        case EnumUIType.PanelGetNew:
        case EnumUIType.PanelNewSecondGiftPanel:
        case EnumUIType.PanelNewRoleBuyPanel:
		case EnumUIType.PanelGongGao:
		case EnumUIType.PanelXiaoTanChuang:
        case EnumUIType.PackageDsc:
        case EnumUIType.MonthlyPackage:
			break;
		default:
			if(UIManager.mInstance.GetUIObject(EnumUIType.Top))
			{
				UIManager.mInstance.CloseUI(EnumUIType.Top);
			}
			break;
		}

		// With IsApply2 set, hides the left-down group and the achievement button, plus point 1 on
		// the role panel, point 4 on the pet panel, and the boss and paradise entries on the
		// chapter panel. The point arrays must be long enough for those indexes.
		if(IsApply2)
		{
			GameObject go = UIManager.mInstance.GetUIObject(uiType);
			switch(uiType)
			{
			case EnumUIType.PanelSelectAoteman:
				PanelSelectAoteman panel = go.GetComponent<PanelSelectAoteman>();
				panel.points[1].gameObject.SetActive(false);
				panel.points2[1].gameObject.SetActive(false);
				BtnControlSelectAoteman btnAoteman = go.GetComponent<BtnControlSelectAoteman>();
				btnAoteman.goLeftDown.SetActive(false);
				btnAoteman.btnAchievement.gameObject.SetActive(false);
				break;
			case EnumUIType.PanelSelectPet:
				PanelSelectPet panelPet = go.GetComponent<PanelSelectPet>();
				panelPet.points[4].gameObject.SetActive(false);
				panelPet.points2[4].gameObject.SetActive(false);
				BtnControlSelectPet btnPet = go.GetComponent<BtnControlSelectPet>();
				btnPet.gObjLeftDown.SetActive(false);
				btnPet.btnAchievement.gameObject.SetActive(false);
				break;
			case EnumUIType.PanelSelectChapter:
				BtnControlSelectChapter btnChapter = go.GetComponent<BtnControlSelectChapter>();
				btnChapter.leftDown.SetActive(false);
				btnChapter.btnAchievement.gameObject.SetActive(false);
				btnChapter.imgBossChallenge.gameObject.SetActive(false);
				btnChapter.imgParadiseLost.gameObject.SetActive(false);
				btnChapter.btnBossChallenge.gameObject.SetActive(false);
				btnChapter.btnParadiseLost.gameObject.SetActive(false);
				break;
			}
		}

		// Releases held game inputs whenever any UI is shown while the game panel exists.
		if(UIManager.mInstance.GetUIObject(EnumUIType.GamePanel) != null)
		{
			UIManager.mInstance.panelGame.AllPressUp();
		}

		// Everything below applies only when IsApply is set.
		if(!IsApply)
		{
			return;
		}

		GameObject uiObject = UIManager.mInstance.GetUIObject(uiType);
		switch(uiType)
		{
		case EnumUIType.PanelMain:
			BtnControlMain btnMain = UIManager.mInstance.GetUIObject(uiType).GetComponent<BtnControlMain>();
			btnMain.btnEmail.gameObject.SetActive(false);
			btnMain.btnActivity.gameObject.SetActive(false);
			break;
		case EnumUIType.PanelSelectAoteman:
			BtnControlSelectAoteman btnSelectAoteman = uiObject.GetComponent<BtnControlSelectAoteman>();
			btnSelectAoteman.btnDraw.gameObject.SetActive(false);
			btnSelectAoteman.btnHoly.gameObject.SetActive(false);
			btnSelectAoteman.btnSkill.gameObject.SetActive(false);
			btnSelectAoteman.btnVip.gameObject.SetActive(false);
			btnSelectAoteman.btnWeapon.gameObject.SetActive(false);
			btnSelectAoteman.togTeam.gameObject.SetActive(false);
			btnSelectAoteman.btnBefore.gameObject.SetActive(false);
			btnSelectAoteman.btnBefore2.gameObject.SetActive(false);
			btnSelectAoteman.btnNext.gameObject.SetActive(false);
			btnSelectAoteman.btnNext2.gameObject.SetActive(false);
			btnSelectAoteman.goLeftDown.SetActive(false);
			// Hides every point on the role panel, not just index 1.
			for(int i = 0; i < btnSelectAoteman.panelSelectAoteman.points.Length; i++)
			{
				btnSelectAoteman.panelSelectAoteman.points[i].gameObject.SetActive(false);
			}
			break;
		case EnumUIType.PanelSelectChapter:
			BtnControlSelectChapter btnSelectChapter = uiObject.GetComponent<BtnControlSelectChapter>();
			btnSelectChapter.btnAchievement.gameObject.SetActive(false);
			btnSelectChapter.btnBossChallenge.gameObject.SetActive(false);
			btnSelectChapter.btnDraw.gameObject.SetActive(false);
			btnSelectChapter.btnParadiseLost.gameObject.SetActive(false);
			btnSelectChapter.btnVip.gameObject.SetActive(false);
			btnSelectChapter.imgBossChallenge.gameObject.SetActive(false);
			btnSelectChapter.imgParadiseLost.gameObject.SetActive(false);
			btnSelectChapter.leftDown.SetActive(false);
			break;
		case EnumUIType.PanelChapterGoal:
			BtnControlChapterGoal btnControlChapterGoal = uiObject.GetComponent<BtnControlChapterGoal>();
			btnControlChapterGoal.btnSweep.gameObject.SetActive(false);
			btnControlChapterGoal.panelChapterGoal.box.SetActive(false);
			break;
		case EnumUIType.GamePanel:
			BtnControlGame btnControlGame = uiObject.GetComponent<BtnControlGame>();
			btnControlGame.btnAutomatic.gameObject.SetActive(false);
			break;
		case EnumUIType.PanelSkill:
			break;
		}
	}

	/// <summary>
	/// Returns false with no action when IsApply is off. Otherwise it returns true, even for a kind
	/// it does not handle.
	/// </summary>
	public bool Jump(int kind)
	{
		if(!IsApply)
		{
			return false;
		}

		switch(kind)
		{
		// Kind 1 opens the chapter goal panel, hides the selection scene pieces, and copies player
		// 0's level and stageI onto pet 0.
		case 1:
			UIManager.mInstance.OpenUI(EnumUIType.PanelChapterGoal);
            SelectManager.self.CloseRole();
            SelectManager.self.cameraTf.gameObject.SetActive(false);
            SelectManager.self.bg.SetActive(false);
            SelectManager.self.tai.SetActive(false);
			
			// curPetI is set before it is used as an index, so pet slot 0 is always the one
			// updated.
			DataManager.Instance.curPetI = 0;
			DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel = DataManager.Instance._savePlayers[0].level;
			DataManager.Instance._savePets[DataManager.Instance.curPetI].petStageI = DataManager.Instance._savePlayers[0].stageI;
			break;
		case 2:
			UIManager.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
			break;
		}

		return true;
	}
}
