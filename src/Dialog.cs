/// <summary>
/// What StoryDialogMgr.beShowDialog hands out; the story dialog data is StroyDialog.
/// </summary>
public class Dialog
{
}
