/*
 * Fills the description Text once in Awake by formatting a localized pattern with InitSet's title.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthDscSet : MonoBehaviour {

    public Text dscText;

    string dscFormat = string.Empty;

	// Use this for initialization
	void Awake()
    {
        dscFormat = LanguageManager.instance.GetString("{0}内容说明");
        dscText.text = string.Format(dscFormat, InitSet.instance.title);
	}
}
