// Stand-in for the Chartboost ads SDK: no ad network; each call prints one line, cached ads are
// ready and, as with the SDK's autocache, stay cached after a show, and a shown rewarded video
// reports that it was completed.
using System;
using UnityEngine;

namespace ChartboostSDK {
  public class CBLocation {
    public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");
    public static readonly CBLocation LevelComplete = new CBLocation("Level Complete");
    public static readonly CBLocation GameOver = new CBLocation("Game Over");
    public static readonly CBLocation RewardVideo = new CBLocation("Reward Video");

    private readonly string name;

    private CBLocation(string name) {
      this.name = name;
    }

    public override string ToString() {
      return name;
    }
  }

  public static class Chartboost {
    private static readonly System.Collections.Generic.HashSet<CBLocation> cached = new System.Collections.Generic.HashSet<CBLocation>();

    public static event Action<CBLocation, int> didCompleteRewardedVideo;

    static Chartboost() {
      Engine.Resetting += () => {
        cached.Clear();
        didCompleteRewardedVideo = null;
      };
    }

    public static void cacheInterstitial(CBLocation location) {
      cached.Add(location);
    }

    public static bool hasInterstitial(CBLocation location) {
      return cached.Contains(location);
    }

    public static void showInterstitial(CBLocation location) {
      Debug.Log("[Chartboost] showInterstitial " + location);
    }

    public static void cacheRewardedVideo(CBLocation location) {
      cached.Add(location);
    }

    public static bool hasRewardedVideo(CBLocation location) {
      return cached.Contains(location);
    }

    public static void showRewardedVideo(CBLocation location) {
      Debug.Log("[Chartboost] showRewardedVideo " + location);
      didCompleteRewardedVideo?.Invoke(location, 1);
    }
  }
}
