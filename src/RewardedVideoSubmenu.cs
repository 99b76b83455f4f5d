/*
 * A submenu that shows one of several rewarded-video panels, chosen by player level, the ad
 * cooldown and ad availability. The choice is refreshed on Display, after a video is watched, and
 * when a polling coroutine sees the cooldown end. Init subscribes to the static win-close event
 * and the ad listener's watched event, fills both prize labels and hides all panels.
 * ShowBlocksIfAvailable first hides every state panel, then turns on the one set for the chosen
 * case. The win panel is handled apart from these: it is shown after a watch and hidden through
 * the static WinCloseAction.
 */
using System;
using System.Collections;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class RewardedVideoSubmenu : SubMenu
{


    [HeaderAttribute("Rewarded Video Middle")]
    [SerializeField] public GameObject blockRewardedVideoMiddle;
    [SerializeField] public Text rewardedVideoPrizeVimmers;
    [SerializeField] public Text rewardedVideoWinVimmers;

    [HeaderAttribute("Rewarded Video Bottom")]
    [SerializeField] public GameObject blockRewardedVideoBottom;
    [SerializeField] public GameObject blockRewardedVideoNotAvailable;
    [SerializeField] public GameObject blockRewardedVideoAvailable;
    [SerializeField] public GameObject blockRewardedVideoNeedMoreTime;
    [SerializeField] public GameObject blockRewardedVideoWin;
    [SerializeField] public Text rewardedVideoTimeLeft;

    /// <summary>
    /// Seconds between cooldown checks while the countdown is on screen.
    /// </summary>
    private const float CheckingTimerInterval = 5;
    /// <summary>
    /// Handle of the running countdown coroutine; while it is non-null, StartCheckingTimer will not
    /// start a second one.
    /// </summary>
    private IEnumerator checkingTimerCoroutine;
    /// <summary>
    /// Static, so it is shared by all instances: only the first available-video case ever uses the
    /// middle panel, and every later one uses the bottom panel.
    /// </summary>
    private static bool firstTimeDisplayed = true;

    /// <summary>
    /// Static, so CloseSomeWin hides the win panel on every instance that subscribed in Init, not
    /// only on this one.
    /// </summary>
    public static event Action WinCloseAction;

    [Inject]
    public IAdListener AdListener { get; set; }

    [Inject]
    public IAdCommand AdCommand { get; set; }

    [Inject]
    public IAdData AdData { get; set; }

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [PostConstruct]
    public void Init()
    {
        WinCloseAction += OnWinClose;
        AdListener.RewardedVideoWatched += RewardedVideoWatched;

        SetVimmersPrizeText();
        HideEverything();
    }

    public override void Display()
    {
        base.Display();
        ShowBlocksIfAvailable();
    }

    public override void Close()
    {
        base.Close();
    }


    public void OnPlayRewardedVideoMiddlePressed()
    {
        AdCommand.ShowRewardedVideo();
    }

    public void OnCloseRewardedVideoMiddlePressed()
    {
        ShowBlocksIfAvailable();
    }

    public void OnPlayRewardedVideoBottomPressed()
    {
        AdCommand.ShowRewardedVideo();
    }


    private void ShowBlocksIfAvailable()
    {
        HideEverything();

        // Below level 2 nothing is shown, because all panels were already hidden above.
        if (PlayerData.GetLevel() < 2) return;

        // The cooldown check comes before availability, so the countdown is shown even if a video
        // could be played.
        if (AdData.IsMoreTimeNeededToWait())
        {
            blockRewardedVideoBottom.SetActive(true);
            blockRewardedVideoNeedMoreTime.SetActive(true);
            StartCheckingTimer();
            return;
        }

        if (AdData.IsRewardedVideoAvailable())
        {
            if (firstTimeDisplayed)
            { 
                firstTimeDisplayed = false; 
                blockRewardedVideoMiddle.SetActive(true); 
            }
            else 
            { 
                blockRewardedVideoBottom.SetActive(true);
                blockRewardedVideoAvailable.SetActive(true);
            }
            return;
        }

        // Fallback when there is no cooldown and no video is available.
        blockRewardedVideoBottom.SetActive(true);
        blockRewardedVideoNotAvailable.SetActive(true);
    }

    /// <summary>
    /// The win panel is not touched here, so the win shown in RewardedVideoWatched stays visible
    /// through later refreshes.
    /// </summary>
    private void HideEverything()
    {
        blockRewardedVideoMiddle.SetActive(false);

        blockRewardedVideoBottom.SetActive(false);
        blockRewardedVideoAvailable.SetActive(false);
        blockRewardedVideoNotAvailable.SetActive(false);
        blockRewardedVideoNeedMoreTime.SetActive(false);
    }


    /// <summary>
    /// Refresh the panels for the new ad state, then show the win panel over them.
    /// </summary>
    private void RewardedVideoWatched()
    {
        ShowBlocksIfAvailable();
        blockRewardedVideoWin.SetActive(true);
    }

    public void OnWinClose()
    {
        blockRewardedVideoWin.SetActive(false);
    }

    public void CloseSomeWin()
    {
        WinCloseAction();
    }

    private void StartCheckingTimer()
    {
        if (checkingTimerCoroutine != null) return;

        checkingTimerCoroutine = CheckingTimerCoroutine();
        StartCoroutine(checkingTimerCoroutine);
    }



    private IEnumerator CheckingTimerCoroutine()
    {
        while (AdData.IsMoreTimeNeededToWait())
        {
            // One minute is added so the hours:minutes text rounds up; for example 1:29:30 left
            // shows 01:30, and 0:00:20 left shows 00:01 rather than 00:00.
            TimeSpan timeLeft = AdData.RewardedVideoTimeLeft + new TimeSpan(0, 0, 1, 0);
            rewardedVideoTimeLeft.text = timeLeft.Hours.ToString("D2") + ":" + timeLeft.Minutes.ToString("D2");
            yield return new WaitForSeconds(CheckingTimerInterval);
        }
        // The handle is cleared before the refresh, so if the cooldown is active again
        // ShowBlocksIfAvailable can start a new coroutine.
        checkingTimerCoroutine = null;
        ShowBlocksIfAvailable();
    }

    /// <summary>
    /// The offer panel and the win panel show the same amount; it is set only once, from Init.
    /// </summary>
    private void SetVimmersPrizeText()
    {
        string vimmersPerVideo = AdData.VimmersPrizeAfterRewardedVideo.ToString();
        rewardedVideoPrizeVimmers.text = vimmersPerVideo;
        rewardedVideoWinVimmers.text = vimmersPerVideo;
    }
}
