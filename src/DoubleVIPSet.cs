/*
 * Gathers the ShowBtUIControl, MonthTextShow and BtnDsc components below this object once in
 * Awake. ShowDetials then calls Refresh on all of them in that order.
 */
using UnityEngine;

public class DoubleVIPSet : MonoBehaviour {

    ShowBtUIControl[] showBTUis;
    MonthTextShow[] monthTextShows;
    BtnDsc[] btnDscs;

	// Use this for initialization
	void Awake()
    {
        // Passing true includes inactive children, so components hidden by an earlier Refresh are
        // still found and can turn themselves back on.
        showBTUis = GetComponentsInChildren<ShowBtUIControl>(true);
        monthTextShows = GetComponentsInChildren<MonthTextShow>(true);
        btnDscs = GetComponentsInChildren<BtnDsc>(true);
	}

    public void ShowDetials()
    {
        for(int i = 0; i < showBTUis.Length; i++)
        {
            showBTUis[i].Refresh();
        }
        for (int i = 0; i < monthTextShows.Length; i++)
        {
            monthTextShows[i].Refresh();
        }
        for (int i = 0; i < btnDscs.Length; i++)
        {
            btnDscs[i].Refresh();
        }
    }
}
