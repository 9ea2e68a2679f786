/*
 * Lazily created singleton that loads a language table from a Resources text asset once, in its
 * constructor, and answers key lookups. Each non-empty line is split on "==" into key and value; a
 * repeated key keeps its first value and is logged. languageType is still at its Chinese default
 * when the constructor reads it, so the Chinese table is the one loaded.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager
{
    private static LanguageManager _instance;

    public static LanguageManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LanguageManager();
            }
            return _instance;
        }
    }

    public LanguageType languageType = LanguageType.Chinese;
    private Dictionary<string, string> dir_lan = new Dictionary<string, string>();
    public LanguageManager()
    {
        dir_lan.Clear();
        TextAsset textAsset = new TextAsset();
        switch (languageType)
        {
            case LanguageType.Chinese:
                textAsset = Resources.Load<TextAsset>("Language/chinese");
                break;
            case LanguageType.English:
                textAsset = Resources.Load<TextAsset>("Language/english");
                break;
            default:
                break;
        }
        string[] lines = textAsset.text.Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            if (!string.IsNullOrEmpty(lines[i]))
            {
                // A line without "==" yields one element, so oneData[1] throws and the catch logs
                // the line; text after a second "==" is dropped.
                string[] oneData = lines[i].Split(new string[] { "==" }, System.StringSplitOptions.None);
                try
                {
                    if (!dir_lan.ContainsKey(oneData[0]))
                    {
                        dir_lan.Add(oneData[0], oneData[1]);
                    }
                    else
                    {
                        Debug.LogError(oneData[0] + "有重复!!!");
                    }
                }
                catch
                {
                    Debug.LogError(oneData[0] + "有问题!!!");
                }
            }
        }
    }
    public string GetString(string key)
    {
        if (!dir_lan.ContainsKey(key))
        {
            Debug.LogError(languageType + "不包含" + key);
            // A missing key is logged and the key itself is returned, so the UI shows the raw key
            // instead of failing.
            return key;
        }
        return dir_lan[key];
    }
}
