using System;

/// <summary>
/// One story dialog of a chapter: the lines shown at one point of it (start, middle or end).
/// </summary>
[Serializable]
public class StroyDialog : Dialog
{
    public int chapterI;
    public DialogPath dialogPath;
    public DialogLine[] dialogList;
    // Set once PanelDialog has shown it, so each dialog shows once per scene.
    public bool beShow;

    [Serializable]
    public class DialogLine
    {
        public DialogRole roleType;
        public bool isLeft;
        public string dialogTx;
        public float delaytime;
    }
}
