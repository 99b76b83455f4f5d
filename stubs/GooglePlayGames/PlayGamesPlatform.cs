// Stand-in for Google Play Games: no Google service; sign-in succeeds, and each call (scores,
// achievements, the UIs) prints one line with what it received. Also the plug-in's own types that
// the plug-in pieces in the game's tree name.
using System;
using UnityEngine;

namespace GooglePlayGames {
  public class PlayGamesPlatform {
    private bool authenticated;

    static PlayGamesPlatform() {
      Engine.Resetting += () => Instance = new PlayGamesPlatform();
    }

    public static PlayGamesPlatform Instance { get; private set; } = new PlayGamesPlatform();

    public static PlayGamesPlatform Activate() {
      Debug.Log("[PlayGames] Activate");
      return Instance;
    }

    public void Authenticate(Action<bool> callback) {
      authenticated = true;
      Debug.Log("[PlayGames] Authenticate");
      callback(true);
    }

    public bool IsAuthenticated() {
      return authenticated;
    }

    public void ShowLeaderboardUI() {
      Debug.Log("[PlayGames] ShowLeaderboardUI");
    }

    public void ShowAchievementsUI() {
      Debug.Log("[PlayGames] ShowAchievementsUI");
    }

    public void ReportScore(long score, string board, Action<bool> callback) {
      Debug.Log("[PlayGames] ReportScore " + score + " to " + board);
      callback(authenticated);
    }

    public void ReportProgress(string achievementID, double progress, Action<bool> callback) {
      Debug.Log("[PlayGames] ReportProgress " + achievementID + " " + progress);
      callback(authenticated);
    }
  }
}

namespace GooglePlayGames.Native.PInvoke {
  public class PlatformConfiguration {
  }
}

namespace GooglePlayGames.BasicApi {
  public enum ResponseStatus {
    Success = 1,
    InternalError = -2,
  }
}

namespace GooglePlayGames.BasicApi.Events {
  public interface IEvent {
  }
}

namespace GooglePlayGames.BasicApi.Nearby {
  public struct EndpointDetails {
  }
}

namespace GooglePlayGames.BasicApi.Multiplayer {
  public class Invitation {
  }

  public class TurnBasedMatch {
  }
}

namespace Com.Google.Android.Gms.Common.Api {
  public class Status {
  }
}
