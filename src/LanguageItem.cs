/*
 * On Start, sets the sibling Text's text to the LanguageManager string for key; without a Text
 * component it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageItem : MonoBehaviour
{
    public string key;
    void Start()
    {
        if (GetComponent<Text>() == null)
        {
            return;
        }
        else
        {
            GetComponent<Text>().text = LanguageManager.instance.GetString(key);
        }
    }

}
