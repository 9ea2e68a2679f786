/*
 * Maps each EnumUIType value to the path of its UI prefab by appending the panel's name to
 * UI_PREFAB, so PanelShop yields "UI/PanelShop". The folder constants are public so other code can
 * build paths the same way. A value with no case gets an error logged and an empty path back
 * rather than an exception.
 */
using System;
using UnityEngine;

public static class UIPathDefines
{

    /// <summary>
    /// Root folder for every panel path built in GetPrefabPathByType, so changing it moves all of
    /// those paths at once. For example, "Panels/" would turn PanelMain into "Panels/PanelMain".
    /// </summary>
    public const string UI_PREFAB = "UI/";

    /// <summary>
    /// Starts with "UIPrefab/" rather than UI_PREFAB, so control prefabs sit outside the panel
    /// folder.
    /// </summary>
    public const string UI_CONTROLS_PREFAB = "UIPrefab/Control/";

    /// <summary>
    /// Sub-UI prefabs share the "UIPrefab/" root with controls, not the panel root.
    /// </summary>
    public const string UI_SUBUI_PREFAB = "UIPrefab/SubUI/";

    /// <summary>
    /// This folder lies inside the panel root: "UI/" plus "Icon/".
    /// </summary>
    public const string UI_IOCN_PATH = "UI/Icon/";

    /// <summary>
    /// Each case appends a literal that matches the enum member's name exactly. A new enum member
    /// therefore needs its own matching case here; without one it falls to default.
    /// </summary>
    public static string GetPrefabPathByType(EnumUIType _uiType)
    {
        // Starts as string.Empty, so an unmatched type returns "" rather than null; callers should
        // treat an empty result as not found.
        string path = string.Empty;
        switch (_uiType)
        {
            case EnumUIType.PanelMain:
                path = UI_PREFAB + "PanelMain";
                break;
            case EnumUIType.PanelGameSetting:
                path = UI_PREFAB + "PanelGameSetting";
                break;
            case EnumUIType.PanelSelectAoteman:
                path = UI_PREFAB + "PanelSelectAoteman";
                break;
            case EnumUIType.PanelSelectPet:
                path = UI_PREFAB + "PanelSelectPet";
                break;
            case EnumUIType.PanelSelectChapter:
                path = UI_PREFAB + "PanelSelectChapter";
                break;
            case EnumUIType.PanelGift:
                path = UI_PREFAB + "PanelGift";
                break;
            case EnumUIType.PanelWeapon:
                path = UI_PREFAB + "PanelWeapon";
                break;
            case EnumUIType.PanelHoly:
                path = UI_PREFAB + "PanelHoly";
                break;
            case EnumUIType.PanelShop:
                path = UI_PREFAB + "PanelShop";
                break;
            case EnumUIType.PanelDraw:
                path = UI_PREFAB + "PanelDraw";
                break;
            case EnumUIType.PanelBossChallenge:
                path = UI_PREFAB + "PanelBossChallenge";
                break;
            case EnumUIType.PanelParadiseLost:
                path = UI_PREFAB + "PanelParadiseLost";
                break;
            case EnumUIType.PanelVip:
                path = UI_PREFAB + "PanelVip";
                break;
            case EnumUIType.PanelIsBuy:
                path = UI_PREFAB + "PanelIsBuy";
                break;
            // The digit is part of the prefab name, so PanelAotemanUpdate2 resolves to
            // "UI/PanelAotemanUpdate2" with no further change.
            case EnumUIType.PanelAotemanUpdate2:
                path = UI_PREFAB + "PanelAotemanUpdate2";
                break;
            case EnumUIType.PanelPetUpdate:
                path = UI_PREFAB + "PanelPetUpdate";
                break;
            case EnumUIType.PanelLackFragment:
                path = UI_PREFAB + "PanelLackFragment";
                break;
            case EnumUIType.PanelChapterGoal:
                path = UI_PREFAB + "PanelChapterGoal";
                break;
            case EnumUIType.PanelSkill:
                path = UI_PREFAB + "PanelSkill";
                break;
            // Names without the Panel prefix follow the same rule: GamePanel gives "UI/GamePanel".
            case EnumUIType.GamePanel:
                path = UI_PREFAB + "GamePanel";
                break;
            case EnumUIType.PanelSuccess:
                path = UI_PREFAB + "PanelSuccess";
                break;
            case EnumUIType.PanelFailure:
                path = UI_PREFAB + "PanelFailure";
                break;
            case EnumUIType.PanelAchieve:
                path = UI_PREFAB + "PanelAchieve";
                break;
            case EnumUIType.PanelSevenLogin:
                path = UI_PREFAB + "PanelSevenLogin";
                break;
            case EnumUIType.PanelLoading:
                path = UI_PREFAB + "PanelLoading";
                break;
            // Top gives "UI/Top".
            case EnumUIType.Top:
                path = UI_PREFAB + "Top";
                break;
            case EnumUIType.PanelJuqing:
                path = UI_PREFAB + "PanelJuqing";
                break;
            case EnumUIType.PanelChangeMode:
                path = UI_PREFAB + "PanelChangeMode";
                break;
            case EnumUIType.PanelTanChu:
                path = UI_PREFAB + "PanelTanChu";
                break;
            case EnumUIType.PanelTutorial:
                path = UI_PREFAB + "PanelTutorial";
                break;
            case EnumUIType.PanelGetNew:
                path = UI_PREFAB + "PanelGetNew";
                break;
            case EnumUIType.PanelPassCG:
                path = UI_PREFAB + "PanelPassCG";
                break;
            case EnumUIType.PanelSuitUp:
                path = UI_PREFAB + "PanelSuitUp";
                break;
            case EnumUIType.PanelPetUpdate2:
                path = UI_PREFAB + "PanelPetUpdate2";
                break;
            case EnumUIType.PanelNewRoleBuyPanel:
                path = UI_PREFAB + "PanelNewRoleBuyPanel";
                break;
            case EnumUIType.PanelNewSecondGiftPanel:
                path = UI_PREFAB + "PanelNewSecondGiftPanel";
                break;
            case EnumUIType.PanelGongGao:
                path = UI_PREFAB + "PanelGongGao";
                break;
            case EnumUIType.PanelXiaoTanChuang:
                path = UI_PREFAB + "PanelXiaoTanChuang";
                break;
            case EnumUIType.PackageDsc:
                path = UI_PREFAB + "PackageDsc";
                break;
            case EnumUIType.MonthlyPackage:
                path = UI_PREFAB + "MonthlyPackage";
                break;
            // Logs the unknown type to the Unity console and still returns, leaving path empty.
            default:
                Debug.LogError("Not Find EnumUIType! type: " + _uiType);
                break;
        }
        return path;
    }

    public static Type GetUIScriptByType(EnumUIType _uiType)
    {
        Type st = null;
        return st;
    }
}
