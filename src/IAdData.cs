/*
 * Reads whether a rewarded video is available, its prize, and wait times as TimeSpan values.
 */
using System;

public interface IAdData
{
    int VimmersPrizeAfterRewardedVideo { get; }
    bool IsRewardedVideoAvailable();
    bool IsMoreTimeNeededToWait();

    TimeSpan RewardedVideoTimeDifference { get; }
    TimeSpan RewardedVideoTimeLeft { get; }
}
