/// <summary>
/// Game session reads: mission ID, lose reason, revive title, ID, costs, health, durability and
/// limit, plus bool checks for over, win, lose, complete, player dead, limit expired, and revive
/// money or vimers.
/// </summary>
public interface IGameData
{
    string GetMissionID();

    string GetLoseReason();
    string GetReviveTitle();
    int GetReviveID();
    int GetReviveMoney();
    int GetReviveVimers();
    int GetReviveHealth();
    int GetReviveDurability();
    int GetReviveLimit();

    bool CheckOver();
    bool CheckWin();
    bool CheckLose();
    bool CheckComplete();
    bool CheckPlayerDead();
    bool CheckLimitExpire();
    bool CheckReviveMoney();
    bool CheckReviveVimers();
}
