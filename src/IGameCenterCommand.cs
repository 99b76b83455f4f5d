/// <summary>
/// Calls to show leaderboards and achievements, submit an achievement by ID, report a long score
/// and rate us.
/// </summary>
public interface IGameCenterCommand
{
    void ShowLeaderboards();
    void ShowAchievements();
    void SubmitAchievemnt(string id);
    void ReportScore(long score);
    void RateUs();
}
