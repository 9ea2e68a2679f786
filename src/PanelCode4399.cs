/*
 * Redemption-code panel with the same submit flow as PanelCode, plus a button that pastes the
 * clipboard into the input and a link button for an external app. The link button logs a page
 * event, then launches the app named by packageName if it is installed. Otherwise it opens
 * PanelTanChu, whose confirm callback opens url in the browser. As in PanelCode, the panel pushes
 * a hide action onto UIManager.Instance.PanelAction when enabled and pops the last entry when
 * disabled, so every enable needs a matching disable.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PanelCode4399 : MonoBehaviour
{
    public InputField cdkeyInput;
    public GameObject exit;
    public GameObject sure;
    public GameObject paste;
    public GameObject apkBtn;
    public PanelMain panelMain;
    /// <summary>
    /// Package identifier passed to both IsPackageInstalled and OpenApp in CheckApk.
    /// </summary>
    const string packageName = "com.m4399.gamecenter";
    /// <summary>
    /// Opened only from the PanelTanChu callback, when the package is not installed.
    /// </summary>
    const string url = "http://app.4399.cn/app-wap.html";
    void Awake()
    {
        EventTriggerListener.Get(exit).SetEventHandle(EnumTouchEventType.OnClick, Exit);
        EventTriggerListener.Get(sure).SetEventHandle(EnumTouchEventType.OnClick, Sure);
        EventTriggerListener.Get(paste).SetEventHandle(EnumTouchEventType.OnClick, Paste);
        EventTriggerListener.Get(apkBtn).SetEventHandle(EnumTouchEventType.OnClick, CheckApk);
    }
    private void OnEnable()
    {
        // Resets the input on every open so an old code is not resent.
        cdkeyInput.text = string.Empty;

        UIManager.Instance.PanelAction.Add(() =>
        {
            gameObject.SetActive(false);
        });
    }
    private void OnDisable()
    {
        // Pops the most recent action only when at least one exists. The pop is by position, so it
        // relies on this panel's push still being last.
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }
    private void Exit(GameObject go, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
    }
    private List<itemGet> itemGetNews = new List<itemGet>();
    private void Sure(GameObject go, object _args, params object[] _params)
    {
        string cdk = cdkeyInput.text;
        // Clears the shared reward list before each request so results do not accumulate across
        // submissions.
        itemGetNews.Clear();
        LAldenia.Instance.GetCDKeyData(cdk, (result, data) =>
        {
            if (result)
            {
                JsonData datas = JsonMapper.ToObject(data);
                JsonData a = datas["data"];
                for (int i = 0; i < a.Count; ++i)
                {
                    string item = a[i].ToString();
                    // Format per entry is type_itemId_count, e.g. "1_5_20" yields ItemIdEnum 5
                    // with cnt 20. Only entries of type "1" become rewards.
                    string[] items = item.Split('_');
                    if (items[0] == "1")
                    {
                        itemGet itemGetNew = new itemGet();
                        ItemIdEnum itemEnum = (ItemIdEnum)int.Parse(items[1]);
                        itemGetNew.cnt = int.Parse(items[2]);
                        itemGetNew.itemEnum = itemEnum;
                        itemGetNews.Add(itemGetNew);
                    }
                }

                UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
                // Passes the collected rewards as an array to the reward panel that was just
                // opened.
                UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(itemGetNews.ToArray());
            }
            else
            {
                panelMain.activityRect.gameObject.SetActive(true);
                panelMain.activityText.text = LanguageManager.instance.GetString("兑换码无效");
            }
        });

        // Hides immediately after sending the request, so the outcome is shown by PanelGetNew or
        // the activity text rather than by this panel.
        gameObject.SetActive(false);

    }
    /// <summary>
    /// Reads the clipboard asynchronously and overwrites the whole input with the returned text.
    /// </summary>
    private void Paste(GameObject go, object _args, params object[] _params)
    {
        LAldenia.Instance.GetClipboardContent((data) =>
        {

            cdkeyInput.text = data;
        });
    }
    static Action wo;
    /// <summary>
    /// Logs the click before branching. If the package is installed it is launched; if not, a
    /// PanelTanChu popup is set up with InitBuy(6, 0, …), and its callback sends the player to url.
    /// </summary>
    private void CheckApk(GameObject go, object _args, params object[] _params)
    {
        Logment.Instance.SetPageLog(false, "4399兑换码界面", "链接按钮", UIManager.Instance.beforePanelName);

        if(LAldenia.Instance.IsPackageInstalled(packageName))
        {
            LAldenia.Instance.OpenApp(packageName);
        }
        else
        {
            UIManager.Instance.OpenUI(EnumUIType.PanelTanChu);
            PanelTanChu panelTc = UIManager.Instance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
            panelTc.InitBuy(6, 0, ()=>
            {
                Application.OpenURL(url);
            });
        }
    }
}
