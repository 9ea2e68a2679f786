using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the UI panels. A panel is the prefab UIPathDefines names for its EnumUIType,
/// created under the UI root when opened and destroyed when closed, so every opening starts the
/// panel afresh; opening a panel that is already open reuses it.
/// </summary>
public class UIManager : Singleton<UIManager>
{
    public static UIManager Instance
    {
        get { return mInstance; }
    }

    public static new UIManager instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Back-key actions: each panel adds its own on enable and removes the last one on disable.
    /// </summary>
    public List<Action> PanelAction;

    /// <summary>
    /// The in-level panel, set whenever GamePanel is created.
    /// </summary>
    public GamePanel panelGame;

    /// <summary>
    /// The panel opened before the current one, for the page logs.
    /// </summary>
    public string beforePanelName;

    private string curPanelName;
    private Dictionary<EnumUIType, GameObject> dicOpenUIs;

    public override void Init()
    {
        PanelAction = new List<Action>();
        dicOpenUIs = new Dictionary<EnumUIType, GameObject>();
        beforePanelName = string.Empty;
        curPanelName = string.Empty;
    }

    /// <summary>
    /// The panel's object while it is open (it may have hidden itself), otherwise null.
    /// </summary>
    public GameObject GetUIObject(EnumUIType uiType)
    {
        GameObject uiObject;
        if (dicOpenUIs.TryGetValue(uiType, out uiObject) && uiObject != null)
        {
            return uiObject;
        }
        return null;
    }

    /// <summary>
    /// Shows the panel on top of the others, creating it from its prefab unless it is open, then
    /// lets Version adjust the screen for it.
    /// </summary>
    public void OpenUI(EnumUIType uiType, params object[] uiParams)
    {
        GameObject uiObject = GetUIObject(uiType);
        if (uiObject == null)
        {
            string path = UIPathDefines.GetPrefabPathByType(uiType);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            GameObject prefab = Resources.Load<GameObject>(path);
            if (prefab == null)
            {
                Debug.LogError("UI prefab not found: " + path);
                return;
            }
            if (UIStart.instance != null)
            {
                uiObject = UnityEngine.Object.Instantiate(prefab, UIStart.instance.transform);
            }
            else
            {
                uiObject = UnityEngine.Object.Instantiate(prefab);
            }
            dicOpenUIs[uiType] = uiObject;
            if (uiType == EnumUIType.GamePanel)
            {
                panelGame = uiObject.GetComponent<GamePanel>();
            }
        }
        else
        {
            uiObject.SetActive(true);
            uiObject.transform.SetAsLastSibling();
        }

        // The top bar is part of other screens, not a page of its own.
        string uiName = uiType.ToString();
        if (uiType != EnumUIType.Top && uiName != curPanelName)
        {
            beforePanelName = curPanelName;
            curPanelName = uiName;
        }

        Singleton<Version>.mInstance.HideButton(uiType);
    }

    /// <summary>
    /// Hides the panel at once (its OnDisable runs now, keeping PanelAction in order) and
    /// destroys it at the end of the frame. A panel that is not open is left alone.
    /// </summary>
    public void CloseUI(EnumUIType uiType)
    {
        GameObject uiObject;
        if (!dicOpenUIs.TryGetValue(uiType, out uiObject))
        {
            return;
        }
        dicOpenUIs.Remove(uiType);
        if (uiObject != null)
        {
            uiObject.SetActive(false);
            UnityEngine.Object.Destroy(uiObject);
        }
    }
}
