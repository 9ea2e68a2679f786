/// <summary>
/// One movement entry of an AnimationEventPoint. Nothing reads its contents yet.
/// </summary>
[System.Serializable]
public class MovePoint
{
}
