/*
 * Drives the pre-battle screen for one planet's five chapters: it picks the chapter to show, marks
 * which chapters are unlocked with their stars, lists the goals and drops, handles the 15-star
 * reward box, and starts the level. Everything keys off DataManager's selectPlanetI,
 * selectChapterI and savePassChapterI, with global chapter number = planet * 5 + chapterIndex.
 * Start must run its steps in order, because InitChapter sets chapterIndex and lockIndex, which
 * UpdateDisplay and OnClickSetChapter then read. UpdatePropel and OnClickLevelUp walk the same
 * priority list: current hero, missing pets, pet levels, missing heroes, then other heroes'
 * levels. UpdatePropel stores the chosen target in playerI or petI, and the button handler acts on
 * it.
 */
using LoadSdkLib.common.main.pay;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelChapterGoal : MonoBehaviour
{
	private void Start()
	{
		// Seed the shown hero and pet from the current selection; UpdatePropel may later replace
		// them with the next upgrade or purchase target.
		this.playerI = DataManager.Instance.curPlayerI;
		this.petI = DataManager.Instance.curPetI;
		// If the chapter after savePassChapterI is on this planet, jump to it: savePassChapterI =
		// 6 gives next chapter 7, planet 7 / 5 = 1, chapterIndex 7 % 5 = 2, selectChapterI = 1 * 5
		// + 2 = 7.
		if (DataManager.Instance.selectPlanetI == ((int)DataManager.Instance.savePassChapterI + 1) / 5)
		{
			this.chapterIndex = ((int)DataManager.Instance.savePassChapterI + 1) % 5;
			DataManager.Instance.selectChapterI = DataManager.Instance.selectPlanetI * 5 + this.chapterIndex;
		}
		else if (DataManager.Instance.hadPassChapter)
		{
			// Otherwise keep the position within the planet of the previously selected chapter,
			// rebased onto the selected planet.
			this.chapterIndex = DataManager.Instance.selectChapterI % 5;
			DataManager.Instance.selectChapterI = DataManager.Instance.selectPlanetI * 5 + this.chapterIndex;
		}
		else
		{
			// Neither case applies, so chapterIndex keeps its current value (0 on a fresh
			// instance) and the first chapter of the planet is selected.
			DataManager.Instance.selectChapterI = DataManager.Instance.selectPlanetI * 5 + this.chapterIndex;
		}
		// The goal texts read selectChapterI as set above. InitChapter may then change
		// chapterIndex, and UpdateDisplay relies on that for the highlight.
		this.UpdateChapterGoal();
		this.InitChapter();
		this.ChangeRole();
		this.UpdateGoal();
		this.panelBox.SetActive(false);
		this.UpdateDisplay();
		this.SetMiddleDown();
	}

	private void OnEnable()
	{
		// Pushes this panel's back handler onto the shared PanelAction list; OnDisable pops the
		// last entry to undo it.
		UIManager.mInstance.PanelAction.Add(delegate()
		{
			this.OnClickBack();
		});
	}

	private void OnDisable()
	{
		// Entries are removed last-in-first-out, so the box entry pushed by OnClickBox has to be
		// popped first for this pop to reach the panel's own entry. The count check avoids
		// RemoveAt(-1) on an empty list.
		if (UIManager.mInstance.PanelAction.Count >= 1)
		{
			UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
		}
	}

	public void OnClickBack()
	{
		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		UIManager.mInstance.CloseUI(EnumUIType.PanelChapterGoal);
		// Hands the planet back so the chapter-select screen reopens on the same planet.
		DataManager.Instance.curSelectPlane = DataManager.Instance.selectPlanetI;
		UIManager.mInstance.OpenUI(EnumUIType.PanelSelectChapter, new object[0]);
		this.CloseRole();
	}

	public void OnClickStart()
	{
		SoundManager.self.SetEffectAC(SoundManager.self.N_Start);
		// Starting may first open the power-warning prompt, so the start goes through
		// RolePowerJudge rather than StartGame.
		this.RolePowerJudge();
	}

	public void OnClickSweep()
	{
		Logment.Instance.SetPageLog(false, "关卡目标界面", "扫荡按钮", UIManager.mInstance.beforePanelName);
		// Sweeping needs all three stars on the selected chapter; otherwise a tip shows and
		// Tool.SetCoroutine hides it again, with 1f as its delay argument.
		if (DataManager.Instance.chapterStars[DataManager.Instance.selectChapterI] < 3)
		{
			this.textTips.text = LanguageManager.instance.GetString("三星通关才能扫荡");
			this.gObjTips.SetActive(true);
			Tool.SetCoroutine(this, delegate()
			{
				this.gObjTips.SetActive(false);
			}, 1f, false);
			return;
		}
		// With three stars the popup opens either way; energy above zero picks mode 1 and none
		// picks mode 3.
		if (EnargyManager.self.CurEnargy > 0)
		{
			UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu, new object[0]);
			UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(1);
			return;
		}
		UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu, new object[0]);
		UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3);
	}

	public void OnClickBuy()
	{
	}

	public void OnClickLevelUp()
	{
		Debug.Log("====>PanelChapterGoal.OnClickLevelUp==");
		SoundManager.self.SetEffectAC(SoundManager.self.level);
		// A pending maxAction takes priority over the whole upgrade cascade below.
		if (this.maxAction != null)
		{
			Logment.Instance.SetPageLog(false, "关卡目标界面", "一键满级", UIManager.mInstance.beforePanelName);
			this.maxAction.Invoke();
			return;
		}
		// Step 1: the current hero is below the limit stored on the config row for its current
		// level. The level jumps straight to that limit.
		if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
		{
			Debug.Log("====>PanelChapterGoal.OnClickLevelUp===");
			SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
			if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
			{
				DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
				// The stage is read from the config row of the new level. With a limit of 20 that
				// row's limit gives stageI = 20 / 5 + 1 = 5.
				DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit / 5 + 1;
				DataManager.Instance.SetSaveData();
				// Power is recomputed before the popup opens, so the refresh in the popup's
				// callback shows the new value.
				DataManager.Instance.GetPower();
				UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew, new object[0]);
				UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, delegate()
				{
					this.UpdateDisplay();
				});
				return;
			}
		}
		else if (!(bool)DataManager.Instance._savePets[1].isHave || !(bool)DataManager.Instance._savePets[2].isHave)
		{
			// Step 2: pet 1 or pet 2 is not owned. petI was set by UpdatePropel to the first
			// unowned pet from index 1 on. A cash price takes precedence over a diamond price.
			LPayItem payConfigItem = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(this.petI), 1, DealPayReason.PLAYER_UPGRADE, false);
			if (payConfigItem.priceInRMB > 0f)
			{
				UIManager.mInstance.OpenUI(EnumUIType.PanelIsBuy, new object[0]);
				// After a cash purchase, buyNext is asked to level the pet to the maximum straight
				// away.
				UIManager.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>().SetBuy(2, this.petI, delegate()
				{
					this.buyNext(false, this.petI);
				}, false, PanelType.PanelChapterGoal);
				Logment.Instance.SetPageLog(false, "关卡目标界面", "购买", UIManager.mInstance.beforePanelName);
				return;
			}
			if (payConfigItem.priceInDiamond > 0)
			{
				// Captured for the closure so the later deduction uses the price quoted now.
				int cost = payConfigItem.priceInDiamond;
				// Spends the diamonds, grants the pet at level 1, shows it, and then chains into
				// buyNext to level it to the maximum.
				Action action = delegate()
				{
					Payment.Instance.UseItem(ItemIdEnum.ZuanShi, cost, DataManager.Instance.GetPetItemId(this.petI));
					DataManager.Instance._savePets[this.petI].isHave = true;
					DataManager.Instance._savePets[this.petI].petLevel = 1;
					DataManager.Instance.SetSaveData();
					UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew, new object[0]);
					UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(2, null, 1, this.petI);
					this.buyNext(false, this.petI);
				};
				// When the player holds too few diamonds, the popup gets only the shortfall. Cost
				// 300 with 120 held passes 180, plus the action to run on completion.
				if (cost > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
				{
					UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu, new object[0]);
					UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(3, cost - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, action, new object[0]);
					return;
				}
				action();
			}
		}
		else
		{
			// Step 3: all pets are owned. Pet 0 counts here only if owned, but the loop below
			// maxes the first pet under level 20 in array order. Only one pet is handled per
			// click.
			if (((int)DataManager.Instance._savePets[0].petLevel < 20 && (bool)DataManager.Instance._savePets[0].isHave) || (int)DataManager.Instance._savePets[1].petLevel < 20 || (int)DataManager.Instance._savePets[2].petLevel < 20)
			{
				for (int j = 0; j < DataManager.Instance._savePets.Length; j++)
				{
					if ((int)DataManager.Instance._savePets[j].petLevel < 20)
					{
						Debug.Log("====>PanelChapterGoal.OnClickLevelUp111===");
						SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
						// Pets are capped at level 20 and stage 5; the popup callback then moves
						// on to buyNext for the shown hero.
						DataManager.Instance._savePets[j].petLevel = 20;
						DataManager.Instance._savePets[j].petStageI = 5;
						DataManager.Instance.SetSaveData();
						DataManager.Instance.GetPower();
						UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew, new object[0]);
						UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(2, delegate()
						{
							this.buyNext(true, this.playerI);
						}, 2, j);
						return;
					}
				}
				return;
			}
			// Step 4: any of heroes 0, 2, 3 or 4 is not owned, so the purchase dialog opens for
			// playerI. Hero 1 is left out of every hero check in this method.
			if (!DataManager.Instance._savePlayers[0].isHave || !DataManager.Instance._savePlayers[2].isHave || !DataManager.Instance._savePlayers[3].isHave || !DataManager.Instance._savePlayers[4].isHave)
			{
				UIManager.mInstance.OpenUI(EnumUIType.PanelIsBuy, new object[0]);
				UIManager.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>().SetBuy(1, this.playerI, delegate()
				{
					this.buyNext(true, this.playerI);
				}, false, PanelType.PanelChapterGoal);
				Logment.Instance.SetPageLog(false, "关卡目标界面", "购买", UIManager.mInstance.beforePanelName);
				return;
			}
			// Everything owned and every checked hero at its limit leaves nothing to do.
			if ((int)DataManager.Instance._savePlayers[0].level >= ConfigData.Instance().roleConfigData[0][(int)DataManager.Instance._savePlayers[0].level].levelLimit && (int)DataManager.Instance._savePlayers[2].level >= ConfigData.Instance().roleConfigData[2][(int)DataManager.Instance._savePlayers[2].level].levelLimit && (int)DataManager.Instance._savePlayers[3].level >= ConfigData.Instance().roleConfigData[3][(int)DataManager.Instance._savePlayers[3].level].levelLimit && (int)DataManager.Instance._savePlayers[4].level >= ConfigData.Instance().roleConfigData[4][(int)DataManager.Instance._savePlayers[4].level].levelLimit)
			{
				return;
			}
			// Step 5: maxes the first hero, index 1 skipped, that is below its limit. Only one
			// hero is handled per click.
			for (int i = 0; i < 5; i++)
			{
				if (i != 1 && (int)DataManager.Instance._savePlayers[i].level < ConfigData.Instance().roleConfigData[i][(int)DataManager.Instance._savePlayers[i].level].levelLimit)
				{
					Debug.Log("====>PanelChapterGoal.OnClickLevelUp222===");
					SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
					if ((int)DataManager.Instance._savePlayers[i].level >= ConfigData.Instance().roleConfigData[i][(int)DataManager.Instance._savePlayers[i].level].levelLimit)
					{
						return;
					}
					DataManager.Instance._savePlayers[i].level = ConfigData.Instance().roleConfigData[i][(int)DataManager.Instance._savePlayers[i].level].levelLimit;
					DataManager.Instance._savePlayers[i].stageI = ConfigData.Instance().roleConfigData[i][(int)DataManager.Instance._savePlayers[i].level].levelLimit / 5 + 1;
					DataManager.Instance.SetSaveData();
					DataManager.Instance.GetPower();
					UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew, new object[0]);
					UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, delegate()
					{
						this.UpdateDisplay();
					}, 2, i);
					return;
				}
			}
		}
	}

	private void UpdateChapterGoal()
	{
		// A planet holds 5 chapters with 3 stars each, so 15 is the full bar. Example: 9 stars
		// gives a fill of 0.6 and "9/15".
		this.imgStarBar.fillAmount = (float)this.CountStar() / 15f;
		this.textBoxStar.text = string.Format("{0}/{1}", this.CountStar(), 15);
		DataManager.Instance.GetPower();
		// The star conditions come from levelStarsInfors, which is assumed to hold three goals for
		// each chapter. A goal type not listed leaves that label's previous text.
		for (int i = 0; i < 3; i++)
		{
			switch (LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType)
			{
			case ChapterGoalType.EnemyKillCnt:
				this.textTarget[i].text = string.Format(LanguageManager.instance.GetString("消灭{0}只怪物"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt);
				break;
			case ChapterGoalType.Rechive:
				this.textTarget[i].text = LanguageManager.instance.GetString("抵达终点");
				break;
			case ChapterGoalType.Combo:
				this.textTarget[i].text = string.Format(LanguageManager.instance.GetString("连击数达到{0}"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount);
				break;
			case ChapterGoalType.TimeLimit:
				// The time limit is truncated to whole seconds.
				this.textTarget[i].text = string.Format(LanguageManager.instance.GetString("{0}秒内通关"), (int)LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm);
				break;
			case ChapterGoalType.Revive:
				this.textTarget[i].text = string.Format(LanguageManager.instance.GetString("复活次数不超过{0}"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount);
				break;
			case ChapterGoalType.NoDead:
				this.textTarget[i].text = LanguageManager.instance.GetString("不复活情况下通关");
				break;
			case ChapterGoalType.HpHave:
				// hpSurplus is a fraction: 0.755 becomes (int)75.5 = 75, so "75%".
				this.textTarget[i].text = string.Format(LanguageManager.instance.GetString("通关血量不低于{0}%"), (int)(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus * 100f));
				break;
			case ChapterGoalType.EnemyWaveMutiple:
				this.textTarget[i].text = string.Format(LanguageManager.instance.GetString("击杀{0}波怪物"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple);
				break;
			case ChapterGoalType.EnemyMutiple:
				this.textTarget[i].text = LanguageManager.instance.GetString("击杀怪物") + this.CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
				break;
			case ChapterGoalType.BossMutiple:
				this.textTarget[i].text = LanguageManager.instance.GetString("击杀领主") + this.CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
				break;
			}
		}
		for (int j = 0; j < 5; j++)
		{
			// Chapter labels are 1-based global numbers: planet 2 shows chapters 11 to 15.
			this.textChapter[j].text = string.Format(LanguageManager.instance.GetString("第{0}关"), DataManager.Instance.selectPlanetI * 5 + j + 1);
		}
	}

	/// <summary>
	/// Builds the enemy list for a kill goal. A count of 1 gives the bare name and a space; other
	/// counts use the localized name-and-count pattern, with no separator after it. No enemies
	/// gives an empty string.
	/// </summary>
	private string CountKill(LevelGoal levelGoal)
	{
		string text = string.Empty;
		for (int i = 0; i < levelGoal.enemyGoal.Length; i++)
		{
			if (levelGoal.enemyGoal[i].enemyMount == 1)
			{
				text += string.Format("{0} ", LevelManger.Instance.EnemyName(levelGoal.enemyGoal[i].enmeyType));
			}
			else
			{
				text += string.Format(LanguageManager.instance.GetString("{0}{1}只"), LevelManger.Instance.EnemyName(levelGoal.enemyGoal[i].enmeyType), levelGoal.enemyGoal[i].enemyMount);
			}
		}
		return text;
	}

	public void OnClickSetChapter(int i)
	{
		// Reselecting the current chapter does nothing. Only chapters below lockIndex can be
		// chosen, so a planet not yet reached, with lockIndex 0, rejects every index.
		if (this.chapterIndex == i)
		{
			return;
		}
		if (i < this.lockIndex)
		{
			this.chapterIndex = i;
			// Only the goal texts and the display are refreshed; InitChapter is not re-run, so
			// star and lock icons stay as they were.
			DataManager.Instance.selectChapterI = DataManager.Instance.selectPlanetI * 5 + this.chapterIndex;
			this.UpdateChapterGoal();
			this.UpdateGoal();
			this.UpdateDisplay();
		}
	}

	/// <summary>
	/// Sorts the planet into one of three cases by comparing its chapter range p*5 to p*5+4 with
	/// savePassChapterI: fully passed, holding the next chapter to play, or not yet reached. Sets
	/// chapterIndex, lockIndex and the star and lock icons to match.
	/// </summary>
	private void InitChapter()
	{
		// Case 1: the planet's last chapter is already passed, so all five are unlocked.
		if (DataManager.Instance.selectPlanetI * 5 + 4 <= (int)DataManager.Instance.savePassChapterI)
		{
			if (DataManager.Instance.hadPassChapter && DataManager.Instance.selectChapterI != 0)
			{
				this.chapterIndex = DataManager.Instance.selectChapterI % 5;
			}
			else
			{
				this.chapterIndex = 0;
			}
			this.lockIndex = 5;
			for (int i = 0; i < 5; i++)
			{
				this.star[i].SetActive(true);
				for (int j = 0; j < 3; j++)
				{
					// Each star[i] child j holds an earned icon (child 0) and an empty icon (child
					// 1). With 2 stars, children 0 and 1 show earned and child 2 shows empty.
					if (j < DataManager.Instance.chapterStars[DataManager.Instance.selectPlanetI * 5 + i])
					{
						this.star[i].transform.GetChild(j).GetChild(0).gameObject.SetActive(true);
						this.star[i].transform.GetChild(j).GetChild(1).gameObject.SetActive(false);
					}
					else
					{
						this.star[i].transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
						this.star[i].transform.GetChild(j).GetChild(1).gameObject.SetActive(true);
					}
				}
				this.imgLock[i].gameObject.SetActive(false);
			}
			this.imgLock[this.chapterIndex].gameObject.SetActive(false);
			return;
		}
		// Case 2: the next unplayed chapter, savePassChapterI + 1, lies within this planet.
		if (DataManager.Instance.selectPlanetI * 5 <= (int)DataManager.Instance.savePassChapterI + 1 && DataManager.Instance.selectPlanetI * 5 + 4 >= (int)DataManager.Instance.savePassChapterI + 1)
		{
			if (DataManager.Instance.hadPassChapter && DataManager.Instance.selectChapterI != 0)
			{
				this.chapterIndex = DataManager.Instance.selectChapterI % 5;
			}
			else
			{
				this.chapterIndex = ((int)DataManager.Instance.savePassChapterI + 1) % 5;
			}
			// Chapters up to and including chapterIndex can be selected. Example: savePassChapterI
			// = 6 on planet 1 with no earlier selection gives chapterIndex 2 and lockIndex 3;
			// chapters 5 and 6 show stars, and 8 and 9 are locked.
			this.lockIndex = this.chapterIndex + 1;
			for (int k = 0; k < this.chapterIndex; k++)
			{
				this.star[k].SetActive(true);
				for (int l = 0; l < 3; l++)
				{
					if (l < DataManager.Instance.chapterStars[DataManager.Instance.selectPlanetI * 5 + k])
					{
						this.star[k].transform.GetChild(l).GetChild(0).gameObject.SetActive(true);
						this.star[k].transform.GetChild(l).GetChild(1).gameObject.SetActive(false);
					}
					else
					{
						this.star[k].transform.GetChild(l).GetChild(0).gameObject.SetActive(false);
						this.star[k].transform.GetChild(l).GetChild(1).gameObject.SetActive(true);
					}
				}
				this.imgLock[k].gameObject.SetActive(false);
			}
			this.imgLock[this.chapterIndex].gameObject.SetActive(false);
			for (int m = this.chapterIndex + 1; m < 5; m++)
			{
				this.star[m].SetActive(false);
				this.imgLock[m].gameObject.SetActive(true);
			}
			// The frontier chapter has no stars yet, so its star row is hidden when it is the one
			// selected.
			if ((int)DataManager.Instance.savePassChapterI + 1 == DataManager.Instance.selectChapterI)
			{
				this.star[((int)DataManager.Instance.savePassChapterI + 1) % 5].SetActive(false);
				return;
			}
		}
		else
		{
			// Case 3: the planet is beyond the frontier. Everything is locked, and lockIndex 0
			// blocks OnClickSetChapter.
			this.chapterIndex = 0;
			this.lockIndex = 0;
			for (int n = 0; n < 5; n++)
			{
				this.star[n].SetActive(false);
				this.imgLock[n].gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Sums the stars of the planet's five chapters (0 to 15), indexing chapterStars by global
	/// chapter number.
	/// </summary>
	private int CountStar()
	{
		int num = 0;
		for (int i = 0; i < 5; i++)
		{
			num += DataManager.Instance.chapterStars[DataManager.Instance.selectPlanetI * 5 + i];
		}
		return num;
	}

	private void ChangeRole()
	{
		// Hides the other models by stepping (playerI + i) % 5, which assumes five entries.
		// Example: playerI 3 hides 4, 0, 1 and 2.
		this.player[this.playerI].SetActive(true);
		for (int i = 1; i < this.player.Length; i++)
		{
			this.player[(this.playerI + i) % 5].SetActive(false);
		}
		this.player[this.playerI].transform.GetChild(0).GetComponent<Animator>().Play("OnlyIdle");
		// The display name comes from config row 1 of the hero, not from its current level.
		this.RoleName.text = ConfigData.Instance().roleConfigData[this.playerI][1].name;
	}

	private void ChangePet()
	{
		for (int i = 0; i < this.pet.Length; i++)
		{
			this.pet[i].SetActive(this.petI == i);
		}
		this.RoleName.text = ConfigData.Instance().petConfigData[this.petI][1].name;
	}

	private void CloseRole()
	{
		for (int i = 0; i < this.player.Length; i++)
		{
			this.player[i].SetActive(false);
		}
	}

	private void ClosePet()
	{
		for (int i = 0; i < this.pet.Length; i++)
		{
			this.pet[i].SetActive(false);
		}
	}

	/// <summary>
	/// Builds the single goal line from levelInfors, not the star goals in levelStarsInfors, and
	/// appends each goal with no separator.
	/// </summary>
	private void UpdateGoal()
	{
		this.textGoal.text = string.Empty;
		for (int i = 0; i < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals.Length; i++)
		{
			switch (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType)
			{
			case ChapterGoalType.EnemyKillCnt:
				this.textGoal.text += string.Format(LanguageManager.instance.GetString("消灭{0}只怪物"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt);
				break;
			case ChapterGoalType.Rechive:
				this.textGoal.text += LanguageManager.instance.GetString("抵达终点");
				break;
			case ChapterGoalType.Combo:
				this.textGoal.text += string.Format(LanguageManager.instance.GetString("连击数达到{0}"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount);
				break;
			case ChapterGoalType.TimeLimit:
				this.textGoal.text += string.Format(LanguageManager.instance.GetString("{0}秒内通关"), (int)LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm);
				break;
			case ChapterGoalType.Revive:
				this.textGoal.text += string.Format(LanguageManager.instance.GetString("复活次数不超过{0}"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount);
				break;
			case ChapterGoalType.NoDead:
				this.textGoal.text += LanguageManager.instance.GetString("不复活情况下通关");
				break;
			case ChapterGoalType.HpHave:
				this.textGoal.text += string.Format(LanguageManager.instance.GetString("通关血量不低于{0}%"), (int)(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus * 100f));
				break;
			case ChapterGoalType.EnemyWaveMutiple:
				this.textGoal.text += string.Format(LanguageManager.instance.GetString("击杀 {0}波怪物"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple);
				break;
			case ChapterGoalType.EnemyMutiple:
				this.textGoal.text += LanguageManager.instance.GetString("击杀");
				for (int j = 0; j < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal.Length; j++)
				{
					Text text = this.textGoal;
					string text2 = text.text;
					// Each enemy adds count, the localized unit word and the name, in that order.
					text.text = string.Concat(new object[]
					{
						text2,
						LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enemyMount,
						LanguageManager.instance.GetString("只"),
						LevelManger.Instance.EnemyName(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enmeyType)
					});
				}
				break;
			case ChapterGoalType.BossMutiple:
				this.textGoal.text += LanguageManager.instance.GetString("击败 ");
				for (int k = 0; k < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal.Length; k++)
				{
					this.textGoal.text += LevelManger.Instance.EnemyName(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[k].enmeyType);
				}
				break;
			}
		}
	}

	public void OnClickBox()
	{
		this.panelBox.SetActive(true);
		// Pushes the box's own back handler, so the shared back action closes the box before the
		// panel. OnClickBoxBack pops it.
		UIManager.mInstance.PanelAction.Add(delegate()
		{
			this.OnClickBoxBack();
		});
		this.imgPercent.fillAmount = (float)this.CountStar() / 15f;
		this.imgStarBar2.fillAmount = (float)this.CountStar() / 15f;
		this.textStarCount.text = string.Format("{0}/{1}", this.CountStar(), 15);
		// Fills one slot per reward of this planet's box. Slots beyond the reward count are not
		// touched here.
		for (int i = 0; i < this.boxItem[DataManager.Instance.selectPlanetI].reward.Length; i++)
		{
			this.item[i].SetInit(this.boxItem[DataManager.Instance.selectPlanetI].reward[i].itemType, this.boxItem[DataManager.Instance.selectPlanetI].reward[i].num);
			this.item[i].gameObject.SetActive(true);
		}
	}

	public void OnClickBoxBack()
	{
		this.panelBox.SetActive(false);
		if (UIManager.mInstance.PanelAction.Count >= 1)
		{
			UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
		}
	}

	public void OnClickReceive()
	{
		// Pays out only at the full 15 stars and only once per planet, guarded by receiveBox. The
		// box closes whether or not anything was paid.
		if (this.CountStar() >= 15 && !DataManager.Instance.receiveBox[DataManager.Instance.selectPlanetI])
		{
			itemGet[] array = new itemGet[this.boxItem[DataManager.Instance.selectPlanetI].reward.Length];
			for (int i = 0; i < this.boxItem[DataManager.Instance.selectPlanetI].reward.Length; i++)
			{
				// Each reward is granted through Payment and also copied into the itemGet array
				// that the popup displays.
				Payment.Instance.AddItem(this.boxItem[DataManager.Instance.selectPlanetI].reward[i].itemType, this.boxItem[DataManager.Instance.selectPlanetI].reward[i].num);
				array[i] = new itemGet();
				array[i].itemEnum = this.boxItem[DataManager.Instance.selectPlanetI].reward[i].itemType;
				array[i].cnt = this.boxItem[DataManager.Instance.selectPlanetI].reward[i].num;
			}
			UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew, new object[0]);
			UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(array);
			// The flag is set and saved after granting, and UpdateBox then switches the box to its
			// claimed look.
			DataManager.Instance.receiveBox[DataManager.Instance.selectPlanetI] = true;
			DataManager.Instance.SetSaveData();
			this.UpdateBox();
		}
		this.OnClickBoxBack();
	}

	public void UpdateDisplay()
	{
		for (int i = 0; i < 5; i++)
		{
			// Chapter images are indexed by global chapter number, so spChapter needs five sprites
			// per planet.
			this.imgChapter[i].sprite = this.spChapter[DataManager.Instance.selectPlanetI * 5 + i];
		}
		foreach (GameObject gameObject in this.gObjSelect)
		{
			gameObject.SetActive(false);
		}
		this.gObjSelect[this.chapterIndex].SetActive(true);
		// Drop data is looked up with keys selectChapterI and selectChapterI + 1. A chapter
		// already passed uses produces; the current or a later chapter uses produces2.
		StageProduce_Data stageProduce_Data = ConfigData.Instance().levelProduceConfigData[DataManager.Instance.selectChapterI][DataManager.Instance.selectChapterI + 1];
		string[] array;
		if ((int)DataManager.Instance.savePassChapterI > DataManager.Instance.selectChapterI)
		{
			array = stageProduce_Data.produces.Split(new char[]
			{
				';'
			});
		}
		else
		{
			array = stageProduce_Data.produces2.Split(new char[]
			{
				';'
			});
		}
		foreach (Item item in this.items)
		{
			item.gameObject.SetActive(false);
		}
		this.textItemTitle.text = LanguageManager.instance.GetString("掉落奖励");
		// Entries are ';'-separated and fields ','-separated. At most five entries are read, and
		// only those with exactly five fields are shown. Example: "101,a,b,c,d;102,a,b,c,d" shows
		// two items and switches the title to the chance wording.
		int num = Mathf.Min(array.Length, 5);
		for (int j = 0; j < num; j++)
		{
			string[] array3 = array[j].Split(new char[]
			{
				','
			});
			if (array3.Length == 5)
			{
				// The first field is parsed as the item id with int.Parse, which throws on
				// non-numeric text. The amount is passed as -1.
				ItemIdEnum itemId = (ItemIdEnum)int.Parse(array3[0]);
				int num2 = -1;
				this.items[j].gameObject.SetActive(true);
				this.items[j].SetInit(itemId, num2);
				if (j > 0)
				{
					this.textItemTitle.text = LanguageManager.instance.GetString("掉落奖励 （有几率）");
				}
			}
		}
		this.UpdateBox();
		// Deactivating and reactivating the model's grandchild makes Unity run its OnDisable and
		// OnEnable again.
		this.player[DataManager.Instance.curPlayerI].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
		this.player[DataManager.Instance.curPlayerI].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
		// The red warning uses the same below-limit test as step 1 of the upgrade cascade.
		if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
		{
			this.objRedWarning.SetActive(true);
		}
		else
		{
			this.objRedWarning.SetActive(false);
		}
		this.UpdatePropel();
	}

	private void UpdateBox()
	{
		// Three box states. Below 15 stars it shows the number still missing (11 stars shows 4).
		// Once claimed it uses sprite 1 and stops animating. Otherwise it animates and the receive
		// button uses sprite 1.
		if (this.CountStar() < 15)
		{
			this.aniBox.enabled = false;
			this.imgBox.sprite = this.imgBoxSprite[0];
			this.textCue.text = string.Format(LanguageManager.instance.GetString("还差{0}颗星星即可领取奖励"), 15 - this.CountStar());
			this.textReceive.text = LanguageManager.instance.GetString("不可领取");
			this.boxBtnReceive.sprite = this.boxBtnReceiveSprite[0];
			return;
		}
		if (DataManager.Instance.receiveBox[DataManager.Instance.selectPlanetI])
		{
			this.aniBox.enabled = false;
			this.imgBox.sprite = this.imgBoxSprite[1];
			this.textCue.text = LanguageManager.instance.GetString("点击确定领取奖励");
			this.textReceive.text = LanguageManager.instance.GetString("已领取");
			this.boxBtnReceive.sprite = this.boxBtnReceiveSprite[0];
			return;
		}
		this.aniBox.enabled = true;
		this.imgBox.sprite = this.imgBoxSprite[0];
		this.textCue.text = LanguageManager.instance.GetString("点击确定领取奖励");
		this.textReceive.text = LanguageManager.instance.GetString("可领取");
		this.boxBtnReceive.sprite = this.boxBtnReceiveSprite[1];
	}

	/// <summary>
	/// Chooses what the upgrade button advertises and which model is shown, in the same order as
	/// OnClickLevelUp. Writing playerI or petI here decides what the next click acts on.
	/// </summary>
	private void UpdatePropel()
	{
		this.imaDiamond.SetActive(false);
		this.textLevelBtn.gameObject.SetActive(true);
		this.yjmjObj.SetActive(false);
		// The current hero can still level up, so the one-click-max element replaces the button
		// text.
		if ((int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
		{
			this.ChangeRole();
			this.ClosePet();
			this.textLevelBtn.gameObject.SetActive(false);
			this.yjmjObj.SetActive(true);
		}
		else if (!(bool)DataManager.Instance._savePets[1].isHave || !(bool)DataManager.Instance._savePets[2].isHave)
		{
			// Finds the first unowned pet from index 1 on. A diamond price shows the diamond
			// badge; otherwise the cash price is written into the button text.
			for (int i = 1; i < DataManager.Instance._savePets.Length; i++)
			{
				if (!(bool)DataManager.Instance._savePets[i].isHave)
				{
					this.petI = i;
					this.ChangePet();
					this.CloseRole();
					LPayItem payConfigItem = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(i), 1, DealPayReason.PLAYER_UPGRADE, false);
					if (payConfigItem.priceInDiamond > 0)
					{
						this.imaDiamond.SetActive(true);
						this.textLevelBtn.gameObject.SetActive(false);
						this.textDiamond.text = string.Format("{0}", payConfigItem.priceInDiamond);
						break;
					}
					this.imaDiamond.SetActive(false);
					this.textLevelBtn.text = string.Format(LanguageManager.instance.GetString("{0}元 购买"), payConfigItem.priceInRMB);
					break;
				}
			}
		}
		else if (((int)DataManager.Instance._savePets[0].petLevel < 20 && (bool)DataManager.Instance._savePets[0].isHave) || (int)DataManager.Instance._savePets[1].petLevel < 20 || (int)DataManager.Instance._savePets[2].petLevel < 20)
		{
			// Shows the first pet under level 20 in array order together with the max element.
			for (int c = 0; c < DataManager.Instance._savePets.Length; c++)
			{
				if ((int)DataManager.Instance._savePets[c].petLevel < 20)
				{
					this.petI = c;
					this.ChangePet();
					this.CloseRole();
					this.textLevelBtn.gameObject.SetActive(false);
					this.yjmjObj.SetActive(true);
					break;
				}
			}
		}
		else if (!DataManager.Instance._savePlayers[2].isHave || !DataManager.Instance._savePlayers[3].isHave || !DataManager.Instance._savePlayers[4].isHave)
		{
			// Shows the first unowned hero among 2 to 4 with its cash price truncated to an
			// integer.
			for (int j = 2; j < 5; j++)
			{
				if (!DataManager.Instance._savePlayers[j].isHave)
				{
					this.playerI = j;
					this.ChangeRole();
					this.ClosePet();
					this.textLevelBtn.text = string.Format(LanguageManager.instance.GetString("{0}元 购买"), (int)Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPlayerItemId(j), 1, DealPayReason.PLAYER_UPGRADE, false).priceInRMB);
					break;
				}
			}
		}
		else if ((int)DataManager.Instance._savePlayers[0].level < ConfigData.Instance().roleConfigData[0][(int)DataManager.Instance._savePlayers[0].level].levelLimit || (int)DataManager.Instance._savePlayers[2].level < ConfigData.Instance().roleConfigData[2][(int)DataManager.Instance._savePlayers[2].level].levelLimit || (int)DataManager.Instance._savePlayers[3].level < ConfigData.Instance().roleConfigData[3][(int)DataManager.Instance._savePlayers[3].level].levelLimit || (int)DataManager.Instance._savePlayers[4].level < ConfigData.Instance().roleConfigData[4][(int)DataManager.Instance._savePlayers[4].level].levelLimit)
		{
			// Shows the first hero, index 1 skipped, that is below its level limit.
			for (int k = 0; k < 5; k++)
			{
				if (k != 1)
				{
					if ((int)DataManager.Instance._savePlayers[k].level < ConfigData.Instance().roleConfigData[k][(int)DataManager.Instance._savePlayers[k].level].levelLimit)
					{
						this.playerI = k;
						this.ChangeRole();
						this.ClosePet();
						this.textLevelBtn.gameObject.SetActive(false);
						this.yjmjObj.SetActive(true);
						break;
					}
				}
			}
		}
		else
		{
			// Nothing left to buy or level, so the current hero is shown with the max-level text.
			this.playerI = DataManager.Instance.curPlayerI;
			this.ChangeRole();
			this.ClosePet();
			this.textLevelBtn.text = LanguageManager.instance.GetString("已满级");
		}
		// Power and recommended power are always shown for the current hero and the selected
		// chapter, whichever model is on display.
		this.curPowerNum.text = string.Format(LanguageManager.instance.GetString("当前战力：{0}"), DataManager.fighterPower[DataManager.Instance.curPlayerI]);
		this.recommendPowerNum.text = string.Format(LanguageManager.instance.GetString("推荐战力：{0}"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].RecommendPower);
	}

	/// <summary>
	/// Follows a purchase or a pet upgrade by maxing the given hero or pet, and its popup callback
	/// clears maxAction and refreshes. A hero already at its limit gets no popup and no refresh.
	/// </summary>
	private void buyNext(bool isPlayer, int index)
	{
		this.imaDiamond.SetActive(false);
		this.textLevelBtn.gameObject.SetActive(false);
		this.yjmjObj.SetActive(true);
		if (isPlayer)
		{
			this.playerI = index;
			this.ChangeRole();
			this.ClosePet();
			Debug.Log("PanelChapterGoal.buyNext111====");
			SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
			// The same jump as in OnClickLevelUp step 1: the level goes to the current row's
			// limit, and the stage is limit / 5 + 1 from the new row.
			if ((int)DataManager.Instance._savePlayers[index].level < ConfigData.Instance().roleConfigData[index][(int)DataManager.Instance._savePlayers[index].level].levelLimit)
			{
				DataManager.Instance._savePlayers[index].level = ConfigData.Instance().roleConfigData[index][(int)DataManager.Instance._savePlayers[index].level].levelLimit;
				DataManager.Instance._savePlayers[index].stageI = ConfigData.Instance().roleConfigData[index][(int)DataManager.Instance._savePlayers[index].level].levelLimit / 5 + 1;
				DataManager.Instance.SetSaveData();
				DataManager.Instance.GetPower();
				UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew, new object[0]);
				UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, delegate()
				{
					this.maxAction = null;
					this.UpdateDisplay();
				}, 2, index);
				return;
			}
		}
		else
		{
			this.petI = index;
			this.ChangePet();
			this.CloseRole();
			Debug.Log("PanelChapterGoal.buyNext222====");
			SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
			// Pets are set to level 20 and stage 5 without a level check.
			DataManager.Instance._savePets[index].petLevel = 20;
			DataManager.Instance._savePets[index].petStageI = 5;
			DataManager.Instance.SetSaveData();
			DataManager.Instance.GetPower();
			UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew, new object[0]);
			UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(2, delegate()
			{
				this.maxAction = null;
				this.UpdateDisplay();
			}, 2, index);
		}
	}

	private void RolePowerJudge()
	{
		// The prompt appears only when all three hold: power is below the recommended value, the
		// hero can still level up, and savePassChapterI is non-negative. Otherwise the game starts
		// directly.
		int num = DataManager.fighterPower[DataManager.Instance.curPlayerI];
		if (num < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].RecommendPower && (int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit && (int)DataManager.Instance.savePassChapterI >= 0)
		{
			this.levelMaxTf.gameObject.SetActive(true);
			return;
		}
		this.StartGame();
	}

	private void StartGame()
	{
		// updateEnargy(-1) is always called. Its false result blocks the start only when
		// Version.mInstance.IsApply is false, and then the energy popup in mode 3 opens.
		if (!EnargyManager.self.updateEnargy(-1) && !Version.mInstance.IsApply)
		{
			UIManager.mInstance.OpenUI(EnumUIType.PanelTanChu, new object[0]);
			UIManager.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3);
			return;
		}
		UIManager.mInstance.CloseUI(EnumUIType.PanelChapterGoal);
		UIManager.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
		// The level loads from planet and chapterIndex, after both panels are closed.
		LevelManger.Instance.loadGameLevel(DataManager.Instance.selectPlanetI * 5 + this.chapterIndex);
		this.CloseRole();
	}

	/// <summary>
	/// Maxes the current hero from the power prompt without a level check and closes the prompt.
	/// The game is not started.
	/// </summary>
	public void OnClickLevelMax()
	{
		Debug.Log("====>PanelChapterGoal.OnClickLevelMax===");
		SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
		DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
		DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][(int)DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit / 5 + 1;
		DataManager.Instance.SetSaveData();
		DataManager.Instance.GetPower();
		UIManager.mInstance.OpenUI(EnumUIType.PanelGetNew, new object[0]);
		UIManager.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, delegate()
		{
			this.UpdateDisplay();
		}, 2, DataManager.Instance.curPlayerI);
		this.levelMaxTf.gameObject.SetActive(false);
	}

	/// <summary>
	/// Dismisses the power prompt and starts anyway, still subject to the energy check.
	/// </summary>
	public void OnClickToStartGame()
	{
		this.levelMaxTf.gameObject.SetActive(false);
		this.StartGame();
	}

	public void OnClickExitJudge()
	{
		this.levelMaxTf.gameObject.SetActive(false);
	}

	private void SetMiddleDown()
	{
		// Shows or hides the lower middle section according to DataManager's isCanChapterBuy flag.
		this.middleDown.SetActive(DataManager.Instance.isCanChapterBuy);
	}

	public GameObject goCose;

	public Image[] imgBottom;

	/// <summary>
	/// One star row per chapter of the planet, five in all, each with three star children.
	/// </summary>
	public GameObject[] star;

	public Image[] imgLock;

	public Text[] textChapter;

	public Text textItemTitle;

	public Text textGoal;

	public GameObject goDrop;

	public Image imgStarBar;

	public GameObject[] player;

	public GameObject[] pet;

	public Text RoleName;

	public GameObject box;

	public Text textBoxStar;

	public Image imgBox;

	public Sprite[] imgBoxSprite;

	public Animator aniBox;

	public Image boxBtnReceive;

	public Sprite[] boxBtnReceiveSprite;

	/// <summary>
	/// One label per star goal; UpdateChapterGoal fills indices 0 to 2.
	/// </summary>
	public Text[] textTarget;

	/// <summary>
	/// The selected chapter's position within the planet, 0 to 4.
	/// </summary>
	private int chapterIndex;

	/// <summary>
	/// Chapters with index below this value can be selected; 0 locks them all and 5 unlocks them
	/// all.
	/// </summary>
	private int lockIndex;

	public GameObject[] effect;

	/// <summary>
	/// Selection highlights, one per chapter; only the one at chapterIndex is active.
	/// </summary>
	public GameObject[] gObjSelect;

	/// <summary>
	/// Drop slots; UpdateDisplay fills at most five.
	/// </summary>
	public Item[] items;

	public Image[] imgChapter;

	/// <summary>
	/// One sprite per global chapter number.
	/// </summary>
	public Sprite[] spChapter;

	public GameObject gObjTips;

	public Text textTips;

	public GameObject objRedWarning;

	public Transform levelMaxTf;

	public Text curPowerNum;

	public Text recommendPowerNum;

	public Text textLevelBtn;

	public GameObject imaDiamond;

	public Text textDiamond;

	public GameObject yjmjObj;

	public GameObject panelBox;

	public Image imgPercent;

	public Text textCue;

	public Text textReceive;

	public Text textStarCount;

	public Image imgStarBar2;

	/// <summary>
	/// Reward contents indexed by planet.
	/// </summary>
	public PanelChapterGoal.BoxItem[] boxItem;

	/// <summary>
	/// Slots for the box's rewards, filled in reward order.
	/// </summary>
	public Item[] item;

	/// <summary>
	/// When set, a level-up click invokes this instead of running the cascade.
	/// </summary>
	private Action maxAction;

	/// <summary>
	/// The hero that the upgrade button currently targets, set in Start and UpdatePropel.
	/// </summary>
	private int playerI;

	/// <summary>
	/// The pet that the upgrade button currently targets; it is also used for pet prices and
	/// purchases.
	/// </summary>
	private int petI;

	public GameObject middleDown;

	[Serializable]
	public class BoxItem
	{
		public CostItemNum[] reward;
	}
}
