/// <summary>
/// Game flow calls: Start takes a mission ID, while Finish, Exit, Win, Lose and Revive take none.
/// </summary>
public interface IGameCommand
{
    void Start(string missionID);
    void Finish();
    void Exit();
    void Win();
    void Lose();
    void Revive();
}
