/// <summary>
/// Receives the iOS leaderboard ID and keeps it in leaderboardID, but every member here does
/// nothing. IsAuthenicated is always false and authenticated is never invoked, so onAuth
/// subscribers are never called, and ShowLeaderboards, for instance, opens nothing. It also has a
/// ReportScore(double) overload.
/// </summary>
public class GameCenterPlatformIos : IGameCenterPlatform
{
    private readonly string leaderboardID;

    private event GameDelegate authenticated = delegate { };
    public event GameDelegate onAuth
    {
        add
        {
            authenticated += value;
        }
        remove
        {
            authenticated -= value;
        }
    }

    public GameCenterPlatformIos(string leaderboardID)
    {
        this.leaderboardID = leaderboardID;
    }

    public bool IsAuthenicated
    {
        get
        {
            return false;
        }
    }

    public void ShowLeaderboards()
    {
       
    }

    public void ShowAchievements()
    {
        
    }

    public void ReportScore(long score)
    {
        
    }

    public void ReportScore(double score)
    {
        
    }

    public void SubmitAchievement(string id)
    {
        
    }

    public void Authenticate()
    {
        
    }

    public void RateUs()
    {
        
    }
}
