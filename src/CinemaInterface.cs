/// <summary>
/// Implemented by the script beside a CinemaMgr: StartAction runs when its cutscene starts and
/// EndAction when it finishes or is skipped.
/// </summary>
public interface CinemaInterface
{
    void StartAction();

    void EndAction();
}
