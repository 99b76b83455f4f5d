/*
 * Implements the platform interface on Google Play Games. Scores go to the single leaderboard ID
 * given at construction, achievements are reported at full progress, and the rating prompt is a
 * native Android dialog. Sign-in is asynchronous, and its callback raises onAuth only on success.
 */
using GooglePlayGames;
using UnityEngine;

public class GameCenterPlatformAndroid : IGameCenterPlatform
{
    private const string RATE_US_URL = "https://play.google.com/store/apps/details?id=com.melvifen.missionz";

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

    public GameCenterPlatformAndroid(string leaderboardID)
    {
        this.leaderboardID = leaderboardID;
    }

    public bool IsAuthenicated
    {
        get
        {
            return PlayGamesPlatform.Instance.IsAuthenticated();
        }
    }

    public void ShowLeaderboards()
    {
        // When the player is not signed in, the first request starts sign-in instead of opening
        // the UI, and the caller has to ask again after onAuth.
        if (IsAuthenicated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI();
        }
        else
        {
            Authenticate();
        }
    }

    public void ShowAchievements()
    {
        if (IsAuthenicated)
        {
            PlayGamesPlatform.Instance.ShowAchievementsUI();
        }
        else
        {
            Authenticate();
        }
    }

    public void ReportScore(long score)
    {
        // The result callback is empty, so a failed report goes unnoticed.
        PlayGamesPlatform.Instance.ReportScore(score, leaderboardID, (success) => { });
    }

    public void SubmitAchievement(string id)
    {
        PlayGamesPlatform.Instance.ReportProgress(id, 100.0, (success) => { });
    }

    public void Authenticate()
    {
        // Skipped when already signed in, so a signed-in player is not prompted again.
        if (!IsAuthenicated)
        {
            PlayGamesPlatform.Activate();
            PlayGamesPlatform.Instance.Authenticate(OnAuthenticate);
        }
    }

    public void RateUs()
    {
        var content = AndroidDialog.Create("Enjoying Mission-Z?", " Rate your experience. Thanks for your support!", "Yes", "No, thanks");
        content.ActionComplete += OnRateUs;
    }

    private void OnAuthenticate(bool success)
    {
        if(success)
        {
            authenticated.Invoke();
        }
    }

    /// <summary>
    /// Only YES opens the store rating page at RATE_US_URL; any other result does nothing here.
    /// </summary>
    private void OnRateUs(AndroidDialogResult result)
    {
        switch(result)
        {
            case AndroidDialogResult.YES: AndroidNativeUtility.OpenAppRatingPage(RATE_US_URL); break;
        }
    }
}
