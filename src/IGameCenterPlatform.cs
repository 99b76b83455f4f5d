/// <summary>
/// Platform layer: onAuth, an IsAuthenicated property, Authenticate, and the display, score,
/// achievement and rate-us calls.
/// </summary>
public interface IGameCenterPlatform
{
    event GameDelegate onAuth;
    bool IsAuthenicated { get; }

    void Authenticate();

    void ShowLeaderboards();

    void ShowAchievements();

    void ReportScore(long score);

    void SubmitAchievement(string id);

    void RateUs();
}
