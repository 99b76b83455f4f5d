/*
 * Gives the rest of the game one entry point to leaderboards, achievements, sign-in and the rating
 * prompt, and forwards each call to an IGameCenterPlatform chosen from Application.platform.
 * PostConstruct must run before anything else. It loads the scriptable data, builds the platform
 * with its leaderboard ID, and starts authentication. The show calls forward to the platform and
 * then raise this class's own events, while onAuth subscriptions pass straight through to the
 * platform.
 */
using UnityEngine;
using Assets.Source.ScriptableObjectWrapper;

public class GameCenterController : IGameCenterData, IGameCenterListener, IGameCenterCommand
{
    private IGameCenterPlatform platform;
    private ScriptableObjectWrapper<GameCenterScriptableData> scriptableData;

    /// <summary>
    /// Handlers are attached to the platform's own event, so subscribing only works once
    /// PostConstruct has assigned platform. They fire when that platform reports a successful
    /// sign-in.
    /// </summary>
    public event GameDelegate onAuth
    {
        add
        {
            platform.onAuth += value;
        }
        remove
        {
            platform.onAuth -= value;
        }
    }

    /// <summary>
    /// Starting with an empty delegate lets Invoke run with no null check when nobody has
    /// subscribed.
    /// </summary>
    private event GameDelegate leaderboardsShown = delegate { };
    public event GameDelegate onShowLeaderboards
    {
        add
        {
            leaderboardsShown += value;
        }
        remove
        {
            leaderboardsShown -= value;
        }
    }

    private event GameDelegate achievementsShown = delegate { };
    public event GameDelegate onShowAchievements
    {
        add
        {
            achievementsShown += value;
        }
        remove
        {
            achievementsShown -= value;
        }
    }

    public bool IsAuthenicated()
    {
        return platform.IsAuthenicated;
    }

    public void ShowLeaderboards()
    {
        platform.ShowLeaderboards();
        // Raised after every call, even when the platform opened no UI, as when it starts a
        // sign-in instead.
        leaderboardsShown.Invoke();
    }

    public void ShowAchievements()
    {
        platform.ShowAchievements();
        achievementsShown.Invoke();
    }

    public void SubmitAchievemnt(string id)
    {
        platform.SubmitAchievement(id);
    }

    public void ReportScore(long score)
    {
        platform.ReportScore(score);
    }

    public void RateUs()
    {
        platform.RateUs();
    }

    /// <summary>
    /// Order matters. Each platform reads its leaderboard ID from the scriptable data, and
    /// Authenticate needs a platform.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        LoadScriptableData();
        LoadPlatform();
        Authenticate();
    }

    private void LoadScriptableData()
    {
        scriptableData = new ScriptableObjectWrapper<GameCenterScriptableData>();
    }

    private void LoadPlatform()
    {
        var core = Application.platform;
        switch (core)
        {
            case RuntimePlatform.IPhonePlayer: LoadIOSPlatform(); break;
            case RuntimePlatform.Android: LoadAndroidPlatform(); break;
            default: LoadDefaultPlatform(); break;
        }
    }

    private void LoadIOSPlatform()
    {
        platform = new GameCenterPlatformIos(scriptableData.Data.LeaderboardIDIos);
    }

    private void LoadAndroidPlatform()
    {
        platform = new GameCenterPlatformAndroid(scriptableData.Data.LeaderboardIDAndroid);
    }

    private void LoadDefaultPlatform()
    {
        platform = new GameCenterPlatformDefault();
    }

    private void Authenticate()
    {
        platform.Authenticate();
    }
}
