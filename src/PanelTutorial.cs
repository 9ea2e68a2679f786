using UnityEngine;

/// <summary>
/// Tutorial overlay. A step lifts its target above the overlay, by moving it under this panel or,
/// for 3D targets, by raising its renderers' sorting order, and shows the step's tip; ending the
/// step puts the target back and closes the panel.
/// </summary>
public class PanelTutorial : MonoBehaviour
{
    //每步的提示，按TeachEnum
    public GameObject[] tips;
    public int teachSortingOrder = 100;

    private TeachStep curStep;

    public void SetStartTeach(TeachStep teachStep)
    {
        RestoreStep();
        curStep = teachStep;
        if (teachStep.TeachTF != null)
        {
            if (teachStep.setSortingOrder)
            {
                Renderer[] renderers = teachStep.TeachTF.GetComponentsInChildren<Renderer>(true);
                teachStep.oriSortingOrder = renderers.Length > 0 ? renderers[0].sortingOrder : 0;
                SetSortingOrder(renderers, teachSortingOrder);
            }
            else
            {
                teachStep.TeachTF.SetParent(transform, true);
            }
        }
        ShowTip(teachStep);
    }

    /// <summary>
    /// Shows only the step's tip, without lifting anything.
    /// </summary>
    public void ShowTip(TeachStep teachStep)
    {
        for (int i = 0; i < tips.Length; i++)
        {
            tips[i].SetActive(i == (int)teachStep.teachEnum);
        }
    }

    public void SetEndTeach()
    {
        RestoreStep();
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelTutorial);
    }

    /// <summary>
    /// Puts the lifted target back: its sorting order, or its parent.
    /// </summary>
    private void RestoreStep()
    {
        if (curStep == null || curStep.TeachTF == null)
        {
            curStep = null;
            return;
        }
        if (curStep.setSortingOrder)
        {
            SetSortingOrder(curStep.TeachTF.GetComponentsInChildren<Renderer>(true), curStep.oriSortingOrder);
        }
        else
        {
            curStep.TeachTF.SetParent(curStep.OriginalParentTF, true);
        }
        curStep = null;
    }

    private void SetSortingOrder(Renderer[] renderers, int sortingOrder)
    {
        foreach (Renderer item in renderers)
        {
            item.sortingOrder = sortingOrder;
        }
    }
}
