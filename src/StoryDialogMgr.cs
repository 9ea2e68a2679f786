using UnityEngine;

/// <summary>
/// Holds the chapter scene's story dialogs (inspector data).
/// </summary>
public class StoryDialogMgr : MonoBehaviour
{
    public static StoryDialogMgr self;
    public StroyDialog[] storyDialog;

    void Awake()
    {
        self = this;
    }

    /// <summary>
    /// The not yet shown dialog of this chapter at this point, or null.
    /// </summary>
    public StroyDialog beShowDialog(int chapterI, DialogPath dialogPath)
    {
        for (int i = 0; i < storyDialog.Length; i++)
        {
            if (storyDialog[i].chapterI == chapterI && storyDialog[i].dialogPath == dialogPath && !storyDialog[i].beShow)
            {
                return storyDialog[i];
            }
        }
        return null;
    }
}
