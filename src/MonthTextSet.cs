/*
 * Each time the object is enabled, sets its Text to one of two localized confirm labels, depending
 * on DataManager's special-user flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonthTextSet : MonoBehaviour {

    Text text;

	// Use this for initialization
	void Awake()
    {
        text = GetComponent<Text>();
	}

    void OnEnable()
    {
        if(DataManager.Instance.IsSpecialUser)
        {
            text.text = LanguageManager.instance.GetString("确认支付");
        }
        else
        {
            text.text = LanguageManager.instance.GetString("确 认");
        }
    }
}
