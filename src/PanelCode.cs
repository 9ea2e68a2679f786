/*
 * Lets the player type a redemption code and sends it through LAldenia.Instance.GetCDKeyData. On
 * success, Sure parses the JSON "data" array into itemGet rewards and shows them in PanelGetNew;
 * on failure it shows a localized message in panelMain's activity area. While the panel is
 * enabled, it keeps a hide action on UIManager.Instance.PanelAction, and OnDisable pops it again.
 * The panel hides itself as soon as the request is sent, so the result always appears through
 * another panel.
 */
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class PanelCode : MonoBehaviour
{
    public InputField cdkeyInput;
    public GameObject exit;
    public GameObject sure;
    public PanelMain panelMain;
    private bool isHavePassChapter = false;
    void Awake()
    {
        EventTriggerListener.Get(exit).SetEventHandle(EnumTouchEventType.OnClick, Exit);
        EventTriggerListener.Get(sure).SetEventHandle(EnumTouchEventType.OnClick, Sure);
    }
    private void OnEnable()
    {
        // Clears the input each time the panel opens, so a previous code is not resubmitted.
        cdkeyInput.text = string.Empty;

        // Pushes a hide action for this panel, which OnDisable later pops.
        UIManager.Instance.PanelAction.Add(() =>
        {
            gameObject.SetActive(false);
        });
    }
    private void OnDisable()
    {
        // Guards against an empty list. RemoveAt takes whatever entry is last, so this only pops
        // this panel's own action if nothing was pushed after it.
        if(UIManager.Instance.PanelAction.Count >= 1)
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
        // Empties the shared list so rewards from an earlier redemption are not shown again.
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
                    // Entries are underscore-separated. For example, "1_5_20" gives type "1", item
                    // id 5 cast to ItemIdEnum, and count 20. Entries whose first field is not "1"
                    // are skipped, and int.Parse throws on non-numeric fields.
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

                // The reward panel is opened first and then looked up, so GetUIObject can find it.
                UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
                UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(itemGetNews.ToArray());
            }
            else
            {
                panelMain.activityRect.gameObject.SetActive(true);
                panelMain.activityText.text = LanguageManager.instance.GetString("兑换码无效");
            }
        });

        // Runs right after the request is issued, without waiting for the callback, which also
        // triggers OnDisable's pop.
        gameObject.SetActive(false);
    }
}
