/*
 * Puts a string into a Text component, either all at once or revealed dialogIndex characters at a
 * time with intervalTime between steps. SetDialogStr restarts the GameObject, which makes OnEnable
 * clear the text and reset dialogani, and the next Update then calls ShowDialog once.
 * showDialogAni is true while a reveal is running, and SetDialogOver ends a reveal early.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DoDialogAni : MonoBehaviour
{
    public Text dialogTX;
    public DialogEnum dialogEnum;
    public bool ignoreTime;
    [VisibilityWithEnum("dialogEnum", true, (int)DialogEnum.Dialog_Word)]
    public float intervalTime;
    [VisibilityWithEnum("dialogEnum", true, (int)DialogEnum.Dialog_Word)]
    public int dialogIndex;
    [System.NonSerialized]
    public bool showDialogAni;

    string dialogStr;
    /// <summary>
    /// Reset in OnEnable so the first Update after each activation starts exactly one display pass.
    /// </summary>
    bool dialogani = false;
    int showWordIndex;

    void OnEnable()
    {
        dialogTX.text = string.Empty;
        dialogani = false;
    }

    void Update()
    {
        if (!dialogani)
        {
            dialogani = true;
            ShowDialog();
        }
    }

    public void SetDialogStr(string str)
    {
        // Deactivating stops any coroutines running on this object, which ends an earlier reveal
        // chain before the new string is set; reactivating then runs OnEnable.
        gameObject.SetActive(false);
        dialogStr = str;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 直接显示完整的语言文字提示，跳过过程
    /// 一般用在刚一开始就点击，跳过语言显示框的过程
    /// </summary>
    public void SetDialogOver()
    {
        dialogTX.text = dialogStr;
        showWordIndex = 0;
        // A pending ShowDialogWord step sees the cleared flag, skips its loop and leaves the full
        // text in place.
        showDialogAni = false;
    }

    void ShowDialog()
    {
        if (dialogEnum == DialogEnum.Dialog_All)
        {
            dialogTX.text = dialogStr;
            showDialogAni = false;
        }
        else
        {
            showWordIndex = 0;
            showDialogAni = true;

            StartCoroutine(ShowDialogWord());
        }
    }

    /// <summary>
    /// Each pass waits once, advances by dialogIndex, then either finishes or starts a fresh copy
    /// of itself and exits. For example, 10 characters with dialogIndex 3 show 3, 6 and 9
    /// characters, and then 12 ≥ 10 shows the whole text and clears showDialogAni.
    /// </summary>
    IEnumerator ShowDialogWord()
    {
        //这里是读秒的时间
        if (ignoreTime)
        {
            // With ignoreTime, GameDelayTime keeps counting while the game is paused.
            yield return StartCoroutine(GameDelayTime(intervalTime));
        }
        else
        {
            yield return new WaitForSeconds(intervalTime);
        }

        while (showDialogAni)
        {
            showWordIndex += dialogIndex;

            if (showWordIndex >= dialogStr.Length)
            {
                showDialogAni = false;
                dialogTX.text = dialogStr;

                yield return null;

                break;
            }
            else
            {
                dialogTX.text = dialogStr.Substring(0, showWordIndex);

                StartCoroutine(ShowDialogWord());

                break;
            }
        }
    }

    /// <summary>
    /// 用unity时间，延时方法，不受time.timescale影响
    /// </summary>
    public IEnumerator GameDelayTime(float delaytime)
    {
        // Real time is used only when timeScale is exactly 0; any other scale goes through scaled
        // WaitForSeconds, so at timeScale 0.5 a 1-second delay lasts 2 real seconds.
        if (Time.timeScale == 0)
        {
            var startTime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < startTime + delaytime)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delaytime);
        }
    }

    [System.Serializable]
    public enum DialogEnum
    {
        /// <summary>
        /// 语言文字一次性显示到位
        /// </summary>
        Dialog_All,
        /// <summary>
        /// 语言文字一个字一个字显示的方式
        /// </summary>
        Dialog_Word,
    }
}
