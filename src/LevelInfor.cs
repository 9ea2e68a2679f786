using UnityEngine;

/// <summary>
/// One chapter's settings (LevelManger.levelInfors / levelStarsInfors, inspector data).
/// </summary>
[System.Serializable]
public class LevelInfor
{
    // Name of the chapter scene to load.
    public string chapterName;
    public int ChapterLevel;
    public int RecommendPower;
    public LevelGoal[] levelGoals;
    public AudioClip level_bgfight;
    public bool IsRacingMode;
    public bool bePlayerOnPet;
    public bool isStrongPlayer;
    public float strongMultiple;
    public bool isHaveCameraProperty;
    public CameraProperty cameraProperty;
}
