/*
 * Exposes a single parameterless System.Action event, RewardedVideoWatched.
 */
using System;

public interface IAdListener
{
    event Action RewardedVideoWatched;
}
