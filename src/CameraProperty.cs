/// <summary>
/// The close-up CameraManager.SetCameraNear makes at a chapter's win.
/// </summary>
[System.Serializable]
public class CameraProperty
{
    public float distance;
    public float height;
    public float width;
    public float speed;
    public float timeScale;
    public float waitTm;
}
