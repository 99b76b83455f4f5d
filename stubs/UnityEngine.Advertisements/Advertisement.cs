// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network; each call prints one line,
// and a shown video reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements {
  public enum ShowResult {
    Failed,
    Skipped,
    Finished,
  }

  public class ShowOptions {
    public Action<ShowResult> resultCallback;
  }

  public static class Advertisement {
    public static bool isSupported { get { return true; } }
    public static bool isInitialized { get; private set; }

    public static void Initialize(string appId, bool testMode) {
      isInitialized = true;
      Debug.Log("[UnityAds] Initialize " + appId + (testMode ? " testMode" : ""));
    }

    public static bool IsReady(string placementId) {
      return isInitialized;
    }

    public static void Show(string placementId) {
      Show(placementId, null);
    }

    public static void Show(string placementId, ShowOptions options) {
      Debug.Log("[UnityAds] Show " + placementId);
      if (options != null && options.resultCallback != null) {
        options.resultCallback(ShowResult.Finished);
      }
    }
  }
}
