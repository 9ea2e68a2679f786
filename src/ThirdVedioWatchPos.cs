/// <summary>
/// Positions with explicit values; PanelSuccess and PanelFailed jump to 101 and 201 instead of
/// continuing from 4.
/// </summary>
public enum ThirdVedioWatchPos
{
    HomeEnterVideo = 0,
    PanelMain = 1,
    GamePause = 2,
    PanelSelectRole = 3,
    PanelSelectChapter = 4,
    PanelSuccess = 101,
    PanelFailed = 201
}
