/*
 * Checks the game's calls to billing, ads, sign-in, leaderboards and analytics by reading the
 * lines each service writes to game.Log, each line prefixed with the service's name in brackets.
 * Purchases are answered unpaid unless AnswerNextPurchasePaid is called before them, and each paid
 * purchase here follows such a call. Counts are compared with the player's data read before and
 * after each step.
 */
using System.Linq;
using Xunit;

/// <summary>Jobs 18 to 21: packs, ads, sign-in and analytics, on their stand-ins.</summary>
public class ServiceTests {
  [Fact]
  public void PacksAreListedAnUnpaidAnswerGrantsNothingAndAPaidOneGrantsThePack() {
    using (GameRun game = new GameRun()) {
      game.Run("tap MainMenu.DisplayShelter", "tap MissionMenu.DisplayMap", "tap MapMenu.DisplayIAP", "wait 0.5");
      Assert.Equal(MenuState.Purchase, game.Scene.Screens.Last());
      Assert.Contains(game.Scene.Values(), v => v.EndsWith(": Starter pack"));
      Assert.Contains("Purchase/fuelPurchase/price: 0.99 USD", game.Scene.Values());
      IPlayerData player = game.Get<IPlayerData>();
      int money = player.GetMoney(), vimers = player.GetVimers();

      // Without a paid answer, the starter pack leaves money, vimers and chests unchanged and
      // records no purchase ID.
      game.Run("tap PurchaseView#1.OnClick", "wait 0.5");
      Assert.Contains("[Billing] Purchase com.game.starter_pack unpaid", game.Log.ToString());
      Assert.Equal((money, vimers, 0), (player.GetMoney(), player.GetVimers(), game.Get<IChestData>().ChestCount));
      Assert.Empty(game.Get<IPurchaseData>().GetPurchaseIDs());

      AndroidInAppPurchaseManager.Client.AnswerNextPurchasePaid();
      game.Run("tap PurchaseView#1.OnClick", "wait 0.5");
      // A paid starter pack adds 500 money, 50 vimers and 2 chests, and opens the purchase alert.
      Assert.Equal((money + 500, vimers + 50, 2), (player.GetMoney(), player.GetVimers(), game.Get<IChestData>().ChestCount));
      Assert.Equal(MenuState.PurchaseAlert, game.Scene.Screens.Last());

      int fuel = player.GetFuel();
      ITransportData transport = game.Get<ITransportData>();
      AndroidInAppPurchaseManager.Client.AnswerNextPurchasePaid();
      game.Run("tap PurchaseView#0.OnClick", "wait 0.5");
      // The fuel pack adds as much fuel as the current transport holds.
      Assert.Equal(fuel + transport.GetCapacity(transport.GetTransportID()), player.GetFuel());

      // Only log text written after this point is searched: after a purchase, showing the shelter
      // twice writes no interstitial call.
      int seen = game.Log.ToString().Length;
      game.Run("tap MainMenu.DisplayShelter", "tap MainMenu.DisplayShelter");
      Assert.DoesNotContain("showInterstitial", game.Log.ToString().Substring(seen));
    }
  }

  [Fact]
  public void RewardedVideoGivesItsVimersThenWaitsForItsCooldown() {
    using (GameRun game = new GameRun()) {
      game.Run("tap MainMenu.DisplayShelter");
      Assert.Contains("[Chartboost] showInterstitial Home Screen", game.Log.ToString());
      // The trailing newline makes the match end right at the id.
      Assert.Contains("[UnityAds] Initialize ios_game_id\n", game.Log.ToString());
      game.Run("tap MissionMenu.DisplayMap", "tap MapMenu.DisplayIAP");
      int vimers = game.Get<IPlayerData>().GetVimers();
      game.Run("tap RewardedVideoSubmenu.OnPlayRewardedVideoBottomPressed", "wait 0.5");
      // The rewarded video gives 5 vimers, then reports that more waiting is needed.
      Assert.Equal(vimers + 5, game.Get<IPlayerData>().GetVimers());
      Assert.True(game.Get<IAdData>().IsMoreTimeNeededToWait());
    }
  }

  [Fact]
  public void EveryThirdFinishedGameShowsAnInterstitial() {
    using (GameRun game = GameRun.InFirstMission()) {
      // Six restarts at 2 fuel each need 12, more than the 8 left after the first start, hence the
      // extra 10.
      game.Get<IPlayerCommand>().AddFuel(10);
      for (int games = 0; games < 6; ++games) {
        // Each round loses at once with one move left, then restarts from the lose screen, which
        // is first in the stack.
        game.Get<ILimitCommand>().Remove(19);
        game.Swipe(GameRun.FindSwap(game.Board(), true));
        game.Run("wait 1", "tap " + game.Scene.Screens[0] + "Menu.RestartMission", "tap MissionMenu.DisplayGame", "wait 1");
      }
      string log = game.Log.ToString();
      // Interstitials at the home screen are excluded; six finished games give two, one for every
      // three.
      Assert.Equal(2, log.Split('\n').Count(l => l.StartsWith("[Chartboost] showInterstitial") && !l.EndsWith("Home Screen")));
    }
  }

  [Fact]
  public void WonMissionReachesTheLeaderboardAndTheAnalytics() {
    using (GameRun game = GameRun.InFirstMission()) {
      game.Get<IPlayerCommand>().AddDamage(200);
      game.PlayToTheEnd();
      string log = game.Log.ToString();
      Assert.Contains("[PlayGames] Authenticate", log);
      // The score reported to the leaderboard is the mission's exp, and the whole log is the
      // failure message.
      Assert.True(log.Contains("[PlayGames] ReportScore " + game.Get<IResourceData>().GetExp() + " to LEADERBOARD_ID_SCORE"), log);
      Assert.Contains("[DeltaDNA] missionStarted {", log);
      // The search starts at the completion event, so the mission id must appear in that event or
      // after it.
      Assert.Contains("\"missionID\":\"mission_1_1\"", log.Substring(log.IndexOf("[DeltaDNA] missionCompleted")));
      Assert.Contains("[DeltaDNA] newPlayer", log);

      game.Run("tap WinMenu.DisplayMap", "tap MapMenu.DisplaySettings", "tap SettingsMenu.ShowLeaderboard", "tap SettingsMenu.RateUs", "wait 0.2");
      log = game.Log.ToString();
      Assert.Contains("[PlayGames] ShowLeaderboardUI", log);
      Assert.Contains("[AndroidNativeUtility] OpenAppRatingPage", log);
    }
  }
}
