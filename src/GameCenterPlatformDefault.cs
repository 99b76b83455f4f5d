/// <summary>
/// Serves every platform that is neither iPhone nor Android. Every member does nothing,
/// IsAuthenicated is always false, and authenticated is never invoked, so onAuth handlers are never
/// called. It also carries a ReportScore(double) overload beside the long one.
/// </summary>
public class GameCenterPlatformDefault : IGameCenterPlatform
{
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
