/*
 * Shows interstitial and rewarded video ads and grants the reward after a finished video.
 * PostConstruct loads AdsInfo from config, subscribes to game end, initializes Unity Ads and
 * pre-caches Chartboost interstitials for three locations. Interstitials go through Chartboost and
 * are skipped for players with any purchase or when SessionNumber is not positive. End-of-game
 * interstitials also wait for a configured number of finished games. Rewarded videos go through
 * Unity Ads, and a finished one stamps a saved time that RewardedVideoTimeLeft counts down from.
 */
using System;
using Assets.Source.ApplicationEventController;
using Assets.Source.ConfigController.Configs;
using Assets.Source.SaveController;
using ChartboostSDK;
using strange.extensions.mediation.impl;
using UnityEngine.Advertisements;

public class AdController : IAdCommand, IAdData, IAdListener
{
    private const string IntersitialZone = "defaultZone";
    private const string RewardedVideoZone = "rewardedVideoZone";
    private const int DoNotShowAdsFirstNSessions = 0;

    private readonly CBLocation homeInterstitialLocation = CBLocation.HomeScreen;
    private readonly CBLocation levelCompletedInterstitialLocation = CBLocation.LevelComplete;
    private readonly CBLocation levelFailedInterstitialLocation = CBLocation.GameOver;
    private readonly CBLocation rewardedVideoLocation = CBLocation.RewardVideo;

    /// <summary>
    /// MinValue as the default puts the last video far in the past, so no wait applies before the
    /// first one.
    /// </summary>
    private readonly SavedValue<DateTime> lastRewardedVideoDate = new SavedValue<DateTime>(DateTime.MinValue, "AdController.LastRewardedVideoDate");

    private AdsInfo adsInfo;
    private int gameOverCounter = 0;

    [Inject]
    public IPlayerCommand PlayerCommand { get; set; }

    [Inject]
    public IApplicationEventData ApplicationEventData { get; set; }

    [Inject]
    public IPurchaseData PurchaseData { get; set; }

    [Inject]
    public IConfigData ConfigData { get; set; }

    [Inject]
    public IGameListener GameListener { get; set; }

    [Inject]
    public IGameData GameData { get; set; }

    public TimeSpan RewardedVideoTimeDifference
    {
        get
        {
            // Duration() makes the span non-negative, so a clock set earlier than the stamp still
            // yields a positive difference.
            TimeSpan timeSpan = (DateTime.UtcNow - lastRewardedVideoDate.Value).Duration();
            return timeSpan;
        }
    }

    public int VimmersPrizeAfterRewardedVideo
    {
        get
        {
            return adsInfo.RewardedVideoVimmers;
        }
    }

    public TimeSpan RewardedVideoTimeLeft
    {
        get
        {
            TimeSpan difference = RewardedVideoTimeDifference;
            // Example: with a delay of 30 minutes and a video finished 10 minutes ago, 10 is not
            // over 30, so 20 minutes are returned. Once more than 30 minutes have passed, the
            // result is zero.
            if (difference.TotalMinutes > adsInfo.RewardedVideoDelayMinutes)
            {
                return TimeSpan.Zero;
            }

            TimeSpan time = new TimeSpan(0, 0, adsInfo.RewardedVideoDelayMinutes, 0);
            return time - RewardedVideoTimeDifference;
        }
    }

    /// <summary>
    /// The empty delegate lets the event be raised without a null check when nobody has subscribed.
    /// </summary>
    event Action rewardedVideoWatched = delegate { };
    public event Action RewardedVideoWatched
    {
        add { rewardedVideoWatched += value; }
        remove { rewardedVideoWatched -= value; }
    }

    [PostConstruct]
    public void PostConstruct()
    {
        // Every member that reads adsInfo relies on this assignment having run first.
        adsInfo = ConfigData.GetAdsInfo();
        GameListener.onFinish += OnGameFinished;

        // Debug builds pass true as the test-mode flag to Unity Ads.
        Advertisement.Initialize(adsInfo.UnityAdsIOS, UnityEngine.Debug.isDebugBuild);
        Chartboost.cacheInterstitial(homeInterstitialLocation);
        Chartboost.cacheInterstitial(levelCompletedInterstitialLocation);
        Chartboost.cacheInterstitial(levelFailedInterstitialLocation);
    }

    public void ShowStartInterstitial()
    {        
        if (PurchaseData.GetPurchaseIDs().Count > 0)
        {
            return;
        }

        if (ApplicationEventData.SessionNumber <= 0)
        {
            return;
        }

        TryShowInterstitial(homeInterstitialLocation);
    }

    public void ShowEndInterstitial()
    {
        if (PurchaseData.GetPurchaseIDs().Count > 0)
        {
            return;
        }

        if (ApplicationEventData.SessionNumber <= 0)
        {
            return;
        }

        // Example: a periodicity of 3 shows an ad on every third finished game and then resets the
        // counter; a periodicity of 1 or less shows one every time.
        gameOverCounter++;
        if (gameOverCounter >= adsInfo.EndGameInterstitialPeriodicity)
        {
            gameOverCounter = 0;

            bool success = GameData.CheckWin();
            // A won game uses the level-complete location and a lost one uses the game-over
            // location.
            CBLocation location = success ? levelCompletedInterstitialLocation : levelFailedInterstitialLocation;

            TryShowInterstitial(location);
        }
    }

    public void ShowRewardedVideo()
    {
        TryShowRewardedVideo(rewardedVideoLocation);
    }

    public bool IsRewardedVideoAvailable()
    {
        bool available = Advertisement.isSupported
            && Advertisement.isInitialized
            && Advertisement.IsReady(RewardedVideoZone);

        return available;
    }

    public bool IsMoreTimeNeededToWait()
    {
        // True while any wait remains; once the delay has passed, the property returns exactly
        // Zero.
        return RewardedVideoTimeLeft != TimeSpan.Zero;
    }

    private bool TryShowInterstitial(CBLocation location)
    {
        return ShowChartboostInterstitial(location);
    }

    private bool ShowUnityInterstitial()
    {
        bool available = Advertisement.isSupported
            && Advertisement.isInitialized
            && Advertisement.IsReady(IntersitialZone);

        if (available)
        {
            Advertisement.Show(IntersitialZone);
            return true;
        }

        return false;
    }

    private bool ShowChartboostInterstitial(CBLocation location)
    {
        bool available = Chartboost.hasInterstitial(location);
        if (available)
        {
            Chartboost.showInterstitial(location);
            return true;
        }

        // When nothing is cached for the location, requesting one now lets a later call find it
        // ready.
        Chartboost.cacheInterstitial(location);
        return false;
    }

    private bool TryShowRewardedVideo(CBLocation location)
    {
        return ShowUnityRewardedVideo();
    }

    private bool ShowUnityRewardedVideo()
    {
        bool available = Advertisement.isSupported
            && Advertisement.isInitialized
            && Advertisement.IsReady(RewardedVideoZone);

        if (available)
        {
            var options = new ShowOptions();
            // The result callback receives the outcome, and the reward is granted only there.
            options.resultCallback += OnUnityRevardedVideo;
            Advertisement.Show(RewardedVideoZone, options);
            return true;
        }

        return false;
    }

    private bool ShowChartboostRewardedVideo(CBLocation location)
    {
        bool available = Chartboost.hasRewardedVideo(location);
        if (available)
        {
            Chartboost.didCompleteRewardedVideo += OnChartboostRewardedVideo;
            Chartboost.showRewardedVideo(rewardedVideoLocation);
            return true;
        }

        Chartboost.cacheRewardedVideo(rewardedVideoLocation);
        return false;
    }

    private void OnChartboostRewardedVideo(CBLocation location, int count)
    {
        // The handler removes itself, so each showing adds exactly one subscription and rewards
        // only once.
        Chartboost.didCompleteRewardedVideo -= OnChartboostRewardedVideo;
        Chartboost.cacheRewardedVideo(rewardedVideoLocation);

        lastRewardedVideoDate.Value = DateTime.UtcNow;
        PlayerCommand.AddVimers(adsInfo.RewardedVideoVimmers);
        rewardedVideoWatched();
    }

    private void OnUnityRevardedVideo(ShowResult result)
    {
        switch (result)
        {
            // Only a finished video stamps the time and grants vimers; a skipped or failed one
            // leaves both the wait and the balance unchanged.
            case ShowResult.Finished:
                lastRewardedVideoDate.Value = DateTime.UtcNow;
                PlayerCommand.AddVimers(adsInfo.RewardedVideoVimmers);
                rewardedVideoWatched();
                break;

            case ShowResult.Skipped:
                break;

            case ShowResult.Failed:
                break;
        }
    }

    private void OnGameFinished()
    {
        ShowEndInterstitial();
    }
}
