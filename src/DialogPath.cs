/// <summary>
/// Where a dialog sits in a chapter: start, middle or end.
/// </summary>
public enum DialogPath
{
    Path_ChapterStart,
    Path_ChapterMiddle,
    Path_ChapterEnd
}
