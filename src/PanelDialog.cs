/*
 * Plays a story dialog as a timed conversation between a left and a right portrait. Init fetches
 * the dialog for a chapter and path, pauses time and starts the Dialog coroutine, which shows each
 * line for its delaytime and starts a ScanLight sweep on the speaker's side. DisplayProtrait sets
 * the sprite and name texts, and for the BeiLiYa role it starts a coroutine that cycles portrait
 * frames until another role takes that side. NextWord sets three shared flags, each read by one
 * wait loop to skip ahead, and DialogEnd restores time and UI when the lines run out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelDialog : MonoBehaviour
{

	/// <summary>
	/// Set in Awake, so the last instance to wake is the one other code reaches.
	/// </summary>
	public static PanelDialog self;
	public Image imgLeft;
	public Image imgRight;
	public Image imgBgLeft;
	public Image imgBgRight;
	public GameObject[] gObjChooseLeft;
	public GameObject[] gObjChooseRight;
	public Text textDialog;
	public Sprite[] spProtrait;
	public Image[] scanLight;
	public GameObject[] player;
	public Text[] textAtmName;
	public GameObject[] gObjLight;
	public GameObject gObjPanel;
	public Color gray;
	/// <summary>
	/// Wait after each BeiLiYa frame. The frame cycle reads indexes 0 to 4, so this needs at least
	/// five entries.
	/// </summary>
	public float[] blyTime;

	private StroyDialog stroyDialog;
	private int dialogIndex;
	private bool isLeftBly;
	private bool isRightBly;
	private Coroutine blyLeftCo;
	private Coroutine blyRightCo;
	/// <summary>
	/// Skip flags that NextWord sets together. Flag 0 ends the current scan sweep, flag 1 ends the
	/// current line's wait and flag 2 stops the scan loop. Each flag is cleared only by the loop
	/// that reads it.
	/// </summary>
	private bool[] isGoingNext = new bool[] { false, false, false };

	private void Awake()
	{
		self = this;
	}

	public void Init(int chapterI, DialogPath dialogPath)
	{
		// Shows only the current player's model and forces its first child's animator back to the
		// Stand state.
		for (int i = 0; i < player.Length; i++)
		{
			player[i].gameObject.SetActive(i == DataManager.Instance.curPlayerI);
		}
		if (!player[DataManager.Instance.curPlayerI].transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Stand"))
		{
			player[DataManager.Instance.curPlayerI].transform.GetChild(0).GetComponent<Animator>().Play("Stand");
		}
		textDialog.text = string.Empty;
		stroyDialog = StoryDialogMgr.self.beShowDialog(chapterI, dialogPath);
		// When no dialog is returned, nothing is paused, opened or started.
		if (stroyDialog != null)
		{
			TimeScale.SetPause(true);
			Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelJuqing);
			stroyDialog.beShow = true;
			// The line index and portrait flags are reset, so a reused panel starts again from the
			// first line.
			dialogIndex = 0;
			isLeftBly = false;
			isRightBly = false;
			StartCoroutine(Dialog());
			CameraManager.Instance.ShowCameraBlur(true);
		}
	}

	/// <summary>
	/// Waits 0.5 s with the lights off, then 0.5 s with them on, then shows the panel and steps
	/// through the lines. Every wait uses unscaled time, so it runs whatever Time.timeScale is.
	/// </summary>
	IEnumerator Dialog()
	{
		foreach (var item in gObjLight)
		{
			item.SetActive(false);
		}
		gObjPanel.SetActive(false);
		float time = Time.unscaledTime + 0.5f;
		while (Time.unscaledTime < time)
		{
			yield return null;
		}
		foreach (var item in gObjLight)
		{
			item.SetActive(true);
		}
		time = Time.unscaledTime + 0.5f;
		while (Time.unscaledTime < time)
		{
			yield return null;
		}
		gObjPanel.SetActive(true);

		while (dialogIndex < stroyDialog.dialogList.Length)
		{
			if (stroyDialog.dialogList[dialogIndex].isLeft)
			{
				foreach (var item in gObjChooseLeft)
				{
					item.SetActive(true);
				}
				foreach (var item in gObjChooseRight)
				{
					item.SetActive(false);
				}
				StartCoroutine(ScanLight(0, stroyDialog.dialogList[dialogIndex].delaytime));
			}
			else
			{
				foreach (var item in gObjChooseLeft)
				{
					item.SetActive(false);
				}
				foreach (var item in gObjChooseRight)
				{
					item.SetActive(true);
				}
				StartCoroutine(ScanLight(1, stroyDialog.dialogList[dialogIndex].delaytime));
			}
			// Before the first line, the opposite side is filled from entry 1, so both portraits
			// appear at once. The list therefore needs at least two entries.
			if (dialogIndex == 0)
			{
				DisplayProtrait(1, !stroyDialog.dialogList[0].isLeft);
			}
			DisplayProtrait(dialogIndex, stroyDialog.dialogList[dialogIndex].isLeft);
			textDialog.text = stroyDialog.dialogList[dialogIndex].dialogTx;

			// A line lasts delaytime seconds unless flag 1 cuts it short. The ScanLight started
			// above runs for the same length.
			time = Time.unscaledTime + stroyDialog.dialogList[dialogIndex].delaytime;
			while (Time.unscaledTime < time)
			{
				if (isGoingNext[1])
				{
					isGoingNext[1] = false;
					break;
				}
				yield return null;
			}

			dialogIndex++;
		}
		DialogEnd();
	}

	/// <summary>
	/// Other roles clear that side's BeiLiYa flag, which ends its frame cycle once the current wait
	/// finishes.
	/// </summary>
	void DisplayProtrait(int index, bool isLeft)
	{
		switch (stroyDialog.dialogList[index].roleType)
		{
			case DialogRole.DiJia:
				if (isLeft)
				{
					imgLeft.sprite = spProtrait[0];
					isLeftBly = false;
					textAtmName[0].text = LanguageManager.instance.GetString("迪迦");
					textAtmName[1].text = LanguageManager.instance.GetString("迪迦");
				}
				else
				{
					imgRight.sprite = spProtrait[0];
					isRightBly = false;
					textAtmName[2].text = LanguageManager.instance.GetString("迪迦");
					textAtmName[3].text = LanguageManager.instance.GetString("迪迦");
				}
				break;
			case DialogRole.SaiLuo:
				if (isLeft)
				{
					imgLeft.sprite = spProtrait[1];
					isLeftBly = false;
					textAtmName[0].text = LanguageManager.instance.GetString("赛罗");
					textAtmName[1].text = LanguageManager.instance.GetString("赛罗");
				}
				else
				{
					imgRight.sprite = spProtrait[1];
					isRightBly = false;
					textAtmName[2].text = LanguageManager.instance.GetString("赛罗");
					textAtmName[3].text = LanguageManager.instance.GetString("赛罗");
				}
				break;
			case DialogRole.Aikesi:
				if (isLeft)
				{
					imgLeft.sprite = spProtrait[2];
					isLeftBly = false;
					textAtmName[0].text = LanguageManager.instance.GetString("艾克斯");
					textAtmName[1].text = LanguageManager.instance.GetString("艾克斯");
				}
				else
				{
					imgRight.sprite = spProtrait[2];
					isRightBly = false;
					textAtmName[2].text = LanguageManager.instance.GetString("艾克斯");
					textAtmName[3].text = LanguageManager.instance.GetString("艾克斯");
				}
				break;
			case DialogRole.BeiLiYa:
				if (isLeft)
				{
					isLeftBly = true;
					ChangeBlyTrue(true);
					textAtmName[0].text = LanguageManager.instance.GetString("贝利亚");
					textAtmName[1].text = LanguageManager.instance.GetString("贝利亚");
				}
				else
				{
					isRightBly = true;
					ChangeBlyTrue(false);
					textAtmName[2].text = LanguageManager.instance.GetString("贝利亚");
					textAtmName[3].text = LanguageManager.instance.GetString("贝利亚");
				}
				break;
		}

		// The background image on the speaker's side is hidden and the one on the other side is
		// shown.
		if (isLeft)
		{
			imgBgLeft.gameObject.SetActive(false);
			imgBgRight.gameObject.SetActive(true);
		}
		else
		{
			imgBgLeft.gameObject.SetActive(true);
			imgBgRight.gameObject.SetActive(false);
		}
	}

	public void NextWord()
	{
		isGoingNext[0] = true;
		isGoingNext[1] = true;
		isGoingNext[2] = true;
	}

	public void DialogEnd()
	{
		// Chapter end swaps the game panel for the success panel. Chapter start needs no action
		// here.
		switch (stroyDialog.dialogPath)
		{
			case DialogPath.Path_ChapterStart:
				break;
			case DialogPath.Path_ChapterEnd:
				Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSuccess);
				SoundManager.self.SetPlayBgAC(false);
				break;
		}
		TimeScale.SetPause(false);
		Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelJuqing);
		Canvas3DManager.Instance.ChangeCamera(0);
		if (stroyDialog.dialogPath == DialogPath.Path_ChapterStart)
		{
			Singleton<UIManager>.mInstance.panelGame.HideAllUI(false);
            // Only while controlKind is 0. Setting it to 1 means later chapter starts skip the
            // mode panel.
            if (DataManager.Instance.controlKind == 0)
            {
				DataManager.Instance.controlKind = 1;
				Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelChangeMode);
			}
        }
		CameraManager.Instance.ShowCameraBlur(false);
	}

	/// <summary>
	/// Stops any running cycle for that side before starting a new one, so two cycles never swap
	/// the same image.
	/// </summary>
	void ChangeBlyTrue(bool isLeft)
	{
		if (isLeft)
		{
			if (blyLeftCo != null) StopCoroutine(blyLeftCo);
			blyLeftCo = StartCoroutine(BlyImgLeft());
		}
		else
		{
			if (blyRightCo != null) StopCoroutine(blyRightCo);
			blyRightCo = StartCoroutine(BlyImgRight());
		}
	}

	IEnumerator BlyImgLeft()
	{
		// Shows frames 3 to 7 in turn. The index advances after each frame is shown, so each wait
		// uses the next frame's slot. After frame 3 it waits blyTime[1]; after frame 7 it wraps to
		// 3 and waits blyTime[0]. The flag is checked only between waits.
		int index = 3;
		while (isLeftBly)
		{
			imgLeft.sprite = spProtrait[index];
			index++;
			if (index >= 8)
			{
				index = 3;
			}

			float time = Time.unscaledTime + blyTime[index - 3];
			while (Time.unscaledTime < time)
			{
				yield return null;
			}
		}
	}

	IEnumerator BlyImgRight()
	{
		int index = 3;
		while (isRightBly)
		{
			imgRight.sprite = spProtrait[index];
			index++;
			if (index >= 8)
			{
				index = 3;
			}

			float time = Time.unscaledTime + blyTime[index - 3];
			while (Time.unscaledTime < time)
			{
				yield return null;
			}
		}
	}

	/// <summary>
	/// Hides both scan images, then sweeps the speaker's image from y = -150 up to 120 again and
	/// again for time seconds. It moves 270 units per 1.2 s, so one 270-unit sweep takes about 1.2
	/// s.
	/// </summary>
	IEnumerator ScanLight(int index, float time)
	{
		foreach (var item in scanLight)
		{
			item.gameObject.SetActive(false);
		}
		float timeTemp = Time.unscaledTime + time;

		while (Time.unscaledTime < timeTemp)
		{
			Tool.SetLocalPositionY(scanLight[index].transform, -150f);
			scanLight[index].gameObject.SetActive(true);
			float tt = Time.unscaledTime;
			while (scanLight[index].transform.localPosition.y < 120)
			{
				Tool.SetLocalPositionY(scanLight[index].transform, scanLight[index].transform.localPosition.y + 270f * (Time.unscaledTime - tt) / 1.2f);
				tt = Time.unscaledTime;
				if (isGoingNext[0])
				{
					isGoingNext[0] = false;
					break;
				}
				yield return null;
			}
			// Flag 2 stops any further sweeps. Flag 0 above only cuts the current sweep short,
			// after which the outer loop would start a new one.
			if (isGoingNext[2])
			{
				isGoingNext[2] = false;
				break;
			}
		}
	}
}
