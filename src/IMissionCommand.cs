/// <summary>
/// Mission actions: set the skull or score, select or pass by ID, and parameterless start,
/// complete, unlock and unlock all.
/// </summary>
public interface IMissionCommand
{
    void SetSkull(int value);
    void SetScore(int value);
    void Select(string missionID);
    void Pass(string missionID);
    void Start();
    void Complete();
    void Unlock();
    void UnlockAll();
}
