/*
 * Drives whole runs of the game through GameRun. Each test starts a fresh run with its own save
 * file, sends the host's commands ("tap Menu.Method", "wait seconds", "swipe x y direction",
 * "background seconds") and reads the results back through the injected data interfaces, the
 * values `show` prints for a path, and the captured log. Some tests change a saved value or a
 * loaded ScriptableObject between frames to move the clock or the calendar, then run frames so the
 * game picks up the change. game.Start() restarts the game on the same saved data, which is how
 * the persistence tests check what survives.
 */
using System;
using System.Linq;
using Assets.Source.ApplicationEventController;
using Assets.Source.SaveController;
using Xunit;

/// <summary>Jobs 17 and 22 to 28: fuel over time, tutorials, sound, tools, language, saving, alerts, sessions.</summary>
public class LifeTests {
  [Fact]
  public void FuelComesBackOnePerPeriodUpToABiggerTanksCapacity() {
    using (GameRun game = new GameRun()) {
      game.Get<IPlayerCommand>().AddSkull(7);
      game.Run("tap MainMenu.DisplayShelter", "tap ShelterHelpMenu.CloseShelterHelp", "tap ShelterMenu.DisplayGarage", "tap GarageHelpMenu.CloseGarageHelp",
        "tap GarageMenu.DisplayTransportShop", "tap TransportShopMenu.Buy");
      ITransportData transport = game.Get<ITransportData>();
      int capacity = transport.GetCapacity(transport.GetTransportID());
      Assert.True(capacity > 10);
      // Opening the purchase screen and waiting lets it print its refuel countdown, which has text
      // while the tank is below capacity.
      game.Run("tap ShelterMenu.DisplayIAP", "wait 1.5");
      Assert.NotEqual("", game.Value("Purchase/refuelTime"));

      // The saved last refuel time is moved back two periods plus five seconds, so the next check
      // finds two whole periods and adds two fuel; with 12 expected, the tank holds 10 before this
      // step.
      SavedValue<DateTime> last = new SavedValue<DateTime>(DateTime.MaxValue, "RefuelController.LastRefuelDate");
      // A period is ten minutes divided by the tank's refuel rate; for example, a rate of 2 gives
      // five minutes.
      TimeSpan period = TimeSpan.FromMinutes(10 / transport.GetRefuel(transport.GetTransportID()));
      last.Value = last.Value - period * 2 - TimeSpan.FromSeconds(5);
      game.Run("wait 1.5");
      Assert.Equal(12, game.Get<IPlayerData>().GetFuel());

      // A hundred more periods would add far more fuel than the tank holds, so the fuel must stop
      // at capacity and the countdown text must go empty.
      last.Value = last.Value - period * 100;
      game.Run("wait 1.5");
      Assert.Equal(capacity, game.Get<IPlayerData>().GetFuel());
      Assert.Equal("", game.Value("Purchase/refuelTime"));
    }
  }

  [Fact]
  public void TutorialStepsDriveTheBoardAndHelpPanelsShowOnce() {
    using (GameRun game = new GameRun()) {
      game.Run("tap MainMenu.DisplayShelter", "tap MissionMenu.DisplayMap");
      game.Get<IMissionCommand>().UnlockAll();
      game.Run("tap MissionView#1.OnPointerClick", "tap MissionMenu.DisplayGame", "wait 1");
      ITutorialData tutorial = game.Get<ITutorialData>();
      int[][] board = game.Board();
      Assert.Equal(new[] { 101, 101, 103, 101, 105, 101 }, board[0]);
      Assert.Equal(0, tutorial.GetTutorialID());

      // While step 0 is shown, this swap is refused and the board stays as it was; step 1 only
      // begins once the tutorial panel is tapped.
      game.Swipe("swipe 2 0 right");
      Assert.Equal(board, game.Board());
      game.Run("tap TutorialView.OnPointerClick", "wait 0.5");
      Assert.Equal(1, tutorial.GetTutorialID());
      game.Swipe("swipe 0 1 right");
      Assert.Equal(board, game.Board());
      // The same swap that step 0 refused is accepted in step 1: it changes the board and ends the
      // tutorial.
      game.Swipe("swipe 2 0 right");
      Assert.NotEqual(board, game.Board());
      Assert.False(tutorial.HasTutorial());
      Assert.Equal(19, game.Get<ILimitData>().GetLimit());

      game.Get<IPlayerCommand>().AddSkull(7);
      game.Run("tap GameMenu.DisplayPause", "tap PauseMenu.DisplayMap");
      Assert.True(game.Scene.Screens.Contains(MenuState.ShelterHelp), string.Join(",", game.Scene.Screens));
      // Going to the location screen and back to the shelter must not show the help panel again,
      // because it was closed once already.
      game.Run("tap ShelterHelpMenu.CloseShelterHelp", "tap ShelterMenu.DisplayLocation", "tap LocationMenu.DisplayShelter");
      Assert.DoesNotContain(MenuState.ShelterHelp, game.Scene.Screens);
    }
  }

  [Fact]
  public void TheRightClipAndTrackPlayAndMuteSticksAcrossARestart() {
    // The seed fixes the board, so FindSwap picks the same swipes on every run and the clip order
    // below is repeatable.
    UnityEngine.Random.InitState(7);
    using (GameRun game = new GameRun()) {
      Assert.Equal("music_default", game.Get<IMusicData>().GetMusicID());
      game.Run("tap MainMenu.DisplayShelter", "tap MissionMenu.DisplayGame", "wait 1");
      Assert.Equal("music_battle_1", game.Get<IMusicData>().GetMusicID());
      int seen = game.Log.ToString().Length;
      // A swap that makes no line is played first. The expected clips are therefore the bounce
      // back of that swap, then the swap and the match of the next one. Each clip is the last word
      // of an [Audio] line logged after the mark.
      game.Swipe(GameRun.FindSwap(game.Board(), false));
      game.Swipe(GameRun.FindSwap(game.Board(), true));
      string[] played = game.Log.ToString().Substring(seen).Split('\n').Where(l => l.StartsWith("[Audio]")).Select(l => l.Substring(l.LastIndexOf(' ') + 1)).ToArray();
      Assert.Equal(new[] { "sound_pingpong", "sound_swap", "sound_match" }, played);

      game.Run("tap GameMenu.DisplayPause", "tap VolumeSubMenu.SoundClick true", "tap VolumeSubMenu.MusicClick true");
      Assert.Contains("[Audio] mute ", game.Log.ToString());
      // Start rebuilds the scene from the same saved data, so both mute flags, and every
      // AudioSource under the SoundManager, must come back muted.
      game.Start();
      Assert.True(game.Get<ISoundData>().GetMute());
      Assert.True(game.Get<IMusicData>().GetMute());
      Assert.All(UnityEngine.Engine.ActiveBehaviours().OfType<SoundManager>().Single().GetComponentsInChildren<UnityEngine.AudioSource>(), s => Assert.True(s.mute));
    }
  }

  [Fact]
  public void SettingsToolsUnlockMissionsAndAddResourcesAndSkulls() {
    using (GameRun game = new GameRun()) {
      IPlayerData player = game.Get<IPlayerData>();
      int money = player.GetMoney(), vimers = player.GetVimers(), fuel = player.GetFuel();
      game.Run("tap MainMenu.DisplayShelter", "tap MissionMenu.DisplayMap", "tap MapMenu.DisplaySettings",
        "tap SettingsMenu.UnlockMissions", "tap SettingsMenu.AddResources", "tap SettingsMenu.AddSkulls");
      Assert.True(game.Get<IMissionData>().CheckUnlock("mission_2_3"));
      Assert.True(game.Get<ILocationData>().CheckUnlock("location_2"));
      // Both tuples are shifted so that they compare gains: money goes up 300 (200 + 100), vimers
      // 105 (100 + 5), fuel 1, and one chest is added.
      Assert.Equal((money + 200, vimers + 100, fuel + 1, 1), (player.GetMoney() - 100, player.GetVimers() - 5, player.GetFuel(), game.Get<IChestData>().ChestCount));
      Assert.Equal(10, player.GetSkull());
      Assert.Equal(2, player.GetLevel());
    }
  }

  [Fact]
  public void TextsFollowTheSystemLanguageAndAMissingKeyShowsTheKey() {
    // The culture is kept here and restored in finally, because the game picks its language from
    // the thread's UI culture and later tests must see the original one.
    System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentUICulture;
    try {
      foreach ((string name, string title) in new[] { ("ru-RU", "Миссия 1"), ("zh-CN", "任务 1"), ("en-US", "Mission 1") }) {
        System.Globalization.CultureInfo.CurrentUICulture = new System.Globalization.CultureInfo(name);
        using (GameRun game = new GameRun()) {
          game.Run("tap MainMenu.DisplayShelter");
          Assert.Equal(title, game.Value("Mission/title"));
          // A key with no text gives back the key itself, in every language.
          Assert.Equal("no_such_key", game.Get<ILocalizationData>().GetLocalizedString("no_such_key"));
        }
      }
    }
    finally {
      System.Globalization.CultureInfo.CurrentUICulture = culture;
    }
  }

  [Fact]
  public void ProgressEquipmentBoostsAndCountersComeBackAtTheNextStart() {
    using (GameRun game = new GameRun()) {
      game.Get<IPlayerCommand>().AddSkull(7);
      game.Run("tap MainMenu.DisplayShelter", "tap ShelterHelpMenu.CloseShelterHelp", "tap ShelterMenu.DisplayShop", "tap ShopHelpMenu.CloseShopHelp",
        "tap ShopMenu.DisplayHelmetShop", "tap HelmetShopMenu.Buy");
      game.Get<IBoostCommand>().Buy("slower");
      game.Get<IMissionCommand>().UnlockAll();
      // The counter is read before the restart; starting again must raise it by exactly one.
      int mainShown = UnityEngine.PlayerPrefs.GetInt("MainCounter");
      (int, int, int, int) before = (game.Get<IPlayerData>().GetMoney(), game.Get<IPlayerData>().GetHealth(), game.Get<IPlayerData>().GetLevel(), game.Get<IPlayerData>().GetSkull());

      game.Start();
      Assert.Equal(before, (game.Get<IPlayerData>().GetMoney(), game.Get<IPlayerData>().GetHealth(), game.Get<IPlayerData>().GetLevel(), game.Get<IPlayerData>().GetSkull()));
      Assert.Equal("helmet_2", game.Get<IHelmetData>().GetHelmetID());
      Assert.True(game.Get<IBoostData>().CheckOwned("slower"));
      Assert.True(game.Get<IMissionData>().CheckUnlock("mission_2_3"));
      Assert.Equal(mainShown + 1, UnityEngine.PlayerPrefs.GetInt("MainCounter"));
      game.Run("tap MainMenu.DisplayShelter");
      // The shelter help panel was closed in the first run, so it stays hidden after the restart.
      Assert.DoesNotContain(MenuState.ShelterHelp, game.Scene.Screens);
    }
  }

  [Fact]
  public void QueuedAlertsShowOneAfterAnother() {
    using (GameRun game = GameRun.InFirstMission()) {
      game.Get<IPlayerCommand>().AddDamage(200);
      game.Get<IPlayerCommand>().AddSkull(6);
      game.PlayToTheEnd();
      System.Collections.Generic.List<MenuState> shown = new System.Collections.Generic.List<MenuState>();
      // Screens stacked above the Win screen are closed one at a time and recorded. The cap of ten
      // ends the loop if a screen never closes, so the asserts below still run.
      for (MenuState top = game.Scene.Screens.Last(); top != MenuState.Win && shown.Count < 10; top = game.Scene.Screens.Last()) {
        shown.Add(top);
        game.CloseTop();
      }
      Assert.Equal(MenuState.MoneyReward, shown[0]);
      Assert.Contains(MenuState.LevelAlert, shown);
      Assert.Contains(MenuState.ShopAlert, shown);
      Assert.Equal(shown.Count, shown.Distinct().Count());
    }
  }

  [Fact]
  public void ALongPauseCountsANewSessionAndDaysInARowFeedTheStreak() {
    using (GameRun game = new GameRun()) {
      IApplicationEventData sessions = game.Get<IApplicationEventData>();
      Assert.Equal(1, sessions.SessionNumber);
      // The engine may send a resume at the start, with no pause before it.
      UnityEngine.Engine.Pause(false);
      Assert.Equal(1, sessions.SessionNumber);
      // A pause of 0.1 seconds is under the background threshold, so the session number stays at
      // 1.
      game.Run("background 0.1");
      Assert.Equal(1, sessions.SessionNumber);

      ApplicationEventScriptableData settings = UnityEngine.Resources.Load<ApplicationEventScriptableData>("ApplicationEventScriptableData");
      // -1 makes any pause count as long enough for a new session. Resources caches the loaded
      // asset, so the same object is shared with later tests; the finally block puts the value
      // back.
      settings.NewSessionAfterMinutesBeingInBackground = -1;
      try {
        // The player leaves the game in the evening and comes back the next day.
        UnityEngine.Engine.Pause(true);
        // With the last entered date set to yesterday, the resume counts as a second day in a row,
        // which the streak report below expects.
        new SavedValue<DateTime>(DateTime.UtcNow, "AchievementModel.LastDateEntered").Value = DateTime.UtcNow.Date.AddDays(-1);
        UnityEngine.Engine.Pause(false);
      }
      finally {
        settings.NewSessionAfterMinutesBeingInBackground = 1;
      }
      Assert.Equal(2, sessions.SessionNumber);
      Assert.Contains("[PlayGames] ReportProgress ACHIEVEMENT_ID_DAYS_IN_ROW_2 100", game.Log.ToString());
    }
  }
}
