/*
 * Drives whole missions through GameRun. Each test starts a fresh game, most of them already
 * inside the first mission, and feeds it taps, waits and swipes through Run and Swipe. It then
 * checks the screen stack in Scene.Screens, label text through Value, the engine log and the
 * game's data interfaces fetched with Get. FindSwap picks a swap from a board, and its flag
 * chooses between one that makes a match and one that does not. Fuel and move counts assume the
 * same starting game, so each test disposes its GameRun at the end.
 */
using System.Linq;
using Xunit;

/// <summary>Jobs 5 to 11: a mission from its start to its end.</summary>
public class PlayTests {
  [Fact]
  public void StartingAMissionTakesFuelAndSetsUpTheGame() {
    using (GameRun game = GameRun.InFirstMission()) {
      string log = game.Log.ToString();
      Assert.True(log.IndexOf("Displayed Loading") < log.IndexOf("Displayed Game"));
      Assert.Equal(new[] { MenuState.Game }, game.Scene.Screens);
      // Fuel 8 is the starting 10 less the mission's cost of 2: the fuel-alert test leaves 1 after
      // removing 9, and the mission screen shows a fuel of 2.
      Assert.Equal(8, game.Get<IPlayerData>().GetFuel());
      Assert.Equal("20", game.Value("Game/LimitView/limit"));
      Assert.Equal("0/6", game.Value("Game/ProgressView/taskContainer/taskPrefab(Clone)/label"));
      Assert.Equal("40", game.Value("Game/CombatView/enemyHealth"));
      Assert.Equal(8, game.Board().Length);
      // Passing a string to Assert.Null puts "no swap" in the failure message; the check is that a
      // fresh board offers at least one swap that makes no match.
      Assert.Null(GameRun.FindSwap(game.Board(), false) == null ? "no swap" : null);
    }
  }

  [Fact]
  public void TooLittleFuelOpensTheFuelAlert() {
    using (GameRun game = new GameRun()) {
      // Removing 9 of the starting 10 leaves 1, below the mission's cost of 2, so DisplayGame
      // stops at the fuel alert over the mission screen and takes no fuel.
      game.Get<IPlayerCommand>().RemoveFuel(9);
      game.Run("tap MainMenu.DisplayShelter", "tap MissionMenu.DisplayGame");
      Assert.Equal(new[] { MenuState.Mission, MenuState.FuelAlert }, game.Scene.Screens);
      Assert.Equal(1, game.Get<IPlayerData>().GetFuel());
    }
  }

  [Fact]
  public void MatchingSwapCountsAMoveAndANonMatchingSwapSwapsBack() {
    using (GameRun game = GameRun.InFirstMission()) {
      int[][] board = game.Board();
      // Both swaps are found on the board as first read. A non-matching swap puts the pieces back,
      // so the board and the 20 moves stay as they were.
      game.Swipe(GameRun.FindSwap(board, false));
      Assert.Equal(board, game.Board());
      Assert.Equal(20, game.Get<ILimitData>().GetLimit());

      // A matching swap changes the board, uses one move (20 to 19) and earns exp, and the
      // refilled board must still offer a match.
      game.Swipe(GameRun.FindSwap(board, true));
      Assert.NotEqual(board, game.Board());
      Assert.Equal(19, game.Get<ILimitData>().GetLimit());
      Assert.True(game.Get<IResourceData>().GetExp() > 0);
      Assert.Null(GameRun.FindSwap(game.Board(), true) == null ? "stuck" : null);

      // Left idle for 6 seconds, the board fires the Tip trigger on exactly two item views.
      game.Run("wait 6");
      Assert.Equal(2, UnityEngine.Engine.ActiveBehaviours().OfType<ItemView>().Count(i => i.GetComponent<UnityEngine.Animator>().LastTrigger == "Tip"));
    }
  }

  [Fact]
  public void MatchesAttackTheEnemyAndTheEnemyAttacksBackAndTheNextEnemyShowsItsHealth() {
    using (GameRun game = GameRun.InFirstMission()) {
      game.Get<IMissionCommand>().UnlockAll();
      // The taps pass through the pause and the map, start the mission and close its tutorial.
      game.Run("tap GameMenu.DisplayPause", "tap PauseMenu.DisplayMap", "tap MissionView#1.OnPointerClick", "tap MissionMenu.DisplayGame", "wait 1",
        "tap TutorialView.OnPointerClick", "wait 0.5");
      // A grenade combination makes the first hit a super attack.
      game.Get<IResourceCommand>().AddTurn("combination_grenade", 1);
      // The same fixed swipe follows every closed tutorial in these tests, and no exception may
      // reach the log after it.
      game.Swipe("swipe 2 0 right");
      Assert.DoesNotContain("Exception", game.Log.ToString());
      bool playerHit = false;
      int enemies = 0;
      // The loop runs at most 20 moves and stops early once the game is over.
      for (int moves = 0; moves < 20 && !game.Get<IGameData>().CheckOver(); ++moves) {
        int health = game.Get<ICombatData>().GetEnemyHealth();
        game.Swipe(GameRun.FindSwap(game.Board(), true));
        // A player health below 100 or a durability below 50 on the bars means the enemy has hit
        // back at least once.
        playerHit |= Bar(game, "playerHealth") < 100 || Bar(game, "playerDurability") < 50;
        int now = game.Get<ICombatData>().GetEnemyHealth();
        // Enemy health rising between two moves means a new enemy has come in with its full
        // health.
        enemies += now > health ? 1 : 0;
        // After each move the enemy bar shows the enemy's current health, unless that health is 0.
        Assert.True(now == 0 || now == Bar(game, "enemyHealth"));
      }
      Assert.True(playerHit);
      Assert.True(enemies > 0);
    }
  }

  /// <summary>
  /// The invariant culture makes a decimal point parse the same on any machine. When Value gives
  /// null, the result is 1000, which fails both the below-100 and below-50 checks.
  /// </summary>
  private static float Bar(GameRun game, string name) {
    return float.Parse(game.Value("Game/CombatView/" + name) ?? "1000", System.Globalization.CultureInfo.InvariantCulture);
  }

  [Fact]
  public void WonMissionGivesItsRewardsKeepsItsSkullsAndUnlocksTheNext() {
    using (GameRun game = GameRun.InFirstMission()) {
      // The extra damage lets PlayToTheEnd end on the win screen.
      game.Get<IPlayerCommand>().AddDamage(200);
      int money = game.Get<IPlayerData>().GetMoney();
      game.PlayToTheEnd();

      IResourceData tally = game.Get<IResourceData>();
      Assert.Equal(new[] { MenuState.Win, MenuState.MoneyReward }, game.Scene.Screens.Take(2));
      Assert.Equal(tally.GetMoney().ToString(), game.Value("Win/moneyReward"));
      // The first skull's mark stands at its exp along the bar from the mission's minimum: (40 - 20) / (300 - 20).
      UnityEngine.Transform skull = UnityEngine.Engine.ActiveBehaviours().OfType<WinMenu>().First().transform.Find("skulls0");
      Assert.Equal(20f / 280f, skull.GetComponent<UnityEngine.RectTransform>().anchorMin.x, 4);
      Assert.True(tally.GetSkull() > 0);
      // The player gains the tally's money plus the mission prize of 50, the money prize that
      // ResourceTests reads from the tally.
      Assert.Equal(money + tally.GetMoney() + 50, game.Get<IPlayerData>().GetMoney());
      Assert.Equal(tally.GetExp(), game.Get<IPlayerData>().GetExp());
      Assert.Equal(tally.GetSkull(), game.Get<IMissionData>().GetSkull("mission_1_1"));
      Assert.Equal(tally.GetExp(), game.Get<IMissionData>().GetScore("mission_1_1"));
      Assert.True(game.Get<IMissionData>().CheckUnlock("mission_1_2"));
      Assert.Equal(tally.GetSkull(), game.Get<IPlayerData>().GetSkull());

      // Replaying the won mission leaves the player's skulls equal to the mission's own count, so
      // skulls earned again are not added twice.
      game.Run("tap WinMenu.RestartMission", "tap MissionMenu.DisplayGame", "wait 1");
      game.PlayToTheEnd();
      Assert.Equal(game.Get<IMissionData>().GetSkull("mission_1_1"), game.Get<IPlayerData>().GetSkull());
    }
  }

  [Fact]
  public void WinningLocationOneLevelsUpOnceAndTheShelterThenLeadsToLocationTwo() {
    using (GameRun game = GameRun.InFirstMission()) {
      IPlayerData player = game.Get<IPlayerData>();
      game.Get<IPlayerCommand>().AddDamage(200);
      // The loop plays at most five missions, each to a win and then on to the next, until the
      // player reaches level 2. A tutorial at a mission's start is closed and answered with the
      // fixed swipe.
      for (int missions = 0; missions < 5 && player.GetLevel() == 1; ++missions) {
        game.PlayToTheEnd();
        Assert.Equal(MenuState.Win, game.Scene.Screens[0]);
        // After each win, the player's skulls equal the total over all missions.
        Assert.Equal(game.Get<IMissionData>().GetTotalSkull(), player.GetSkull());
        game.Run("tap WinMenu.NextMission", "tap MissionMenu.DisplayGame", "wait 1");
        if (game.Get<ITutorialData>().HasTutorial()) {
          game.Run("tap TutorialView.OnPointerClick", "wait 0.5");
          game.Swipe("swipe 2 0 right");
        }
      }
      Assert.Equal(2, player.GetLevel());
      // The level points counted in the tally become the points to spend on upgrades.
      Assert.Equal(game.Get<IResourceData>().GetLevelPoints(), game.Get<IUpgradeData>().GetPoints());

      // The test adds fuel for the next mission, then restarts the game from the main menu.
      game.Get<IPlayerCommand>().AddFuel(10);
      game.Start();
      game.Run("tap MainMenu.DisplayShelter", "tap ShelterMenu.DisplayLocation", "tap UIScrollCenter#4.Right", "wait 0.5");
      Assert.Equal("Location 2", game.Value("Location/title"));
      game.Run("tap UIScrollCenter#4.Left", "wait 0.5");
      Assert.Equal("Location 1", game.Value("Location/title"));
      game.Run("tap UIScrollCenter#4.Right", "wait 0.5", "tap LocationMenu.DisplayMap", "tap MissionView#3.OnPointerClick", "tap MissionMenu.DisplayGame", "wait 1");
      Assert.Equal(new[] { MenuState.Game }, game.Scene.Screens);
      Assert.Equal("mission_2_1", game.Get<IGameData>().GetMissionID());
    }
  }

  [Fact]
  public void OutOfMovesLosesAndARevivePaidInMoneyGivesMovesBack() {
    using (GameRun game = GameRun.InFirstMission()) {
      // Taking 19 of the 20 moves leaves one, so a single matching swipe runs out the limit and
      // ends on the lose screen.
      game.Get<ILimitCommand>().Remove(19);
      game.Swipe(GameRun.FindSwap(game.Board(), true));
      Assert.Equal(MenuState.Lose, game.Scene.Screens.Last());
      Assert.True(game.Get<IGameData>().CheckLimitExpire());

      int money = game.Get<IPlayerData>().GetMoney();
      // The revive costs 50 money, gives back 5 moves and returns to the game screen with the game
      // no longer over.
      game.Run("tap LoseMenu.Revive", "tap ReviveMenu.Revive", "wait 1");
      Assert.Equal(money - 50, game.Get<IPlayerData>().GetMoney());
      Assert.Equal(5, game.Get<ILimitData>().GetLimit());
      Assert.Contains(MenuState.Game, game.Scene.Screens);
      Assert.False(game.Get<IGameData>().CheckOver());
    }
  }

  [Fact]
  public void ReviveWithoutTheMoneyShowsTheAlert() {
    using (GameRun game = GameRun.InFirstMission()) {
      // Removing 1000 money leaves less than the revive's price.
      game.Get<IPlayerCommand>().RemoveMoney(1000);
      game.Get<ILimitCommand>().Remove(19);
      game.Swipe(GameRun.FindSwap(game.Board(), true));
      game.Run("tap LoseMenu.Revive", "tap ReviveMenu.Revive");
      Assert.Equal(MenuState.MoneyAlert, game.Scene.Screens.Last());
      Assert.True(game.Get<IGameData>().CheckOver());
    }
  }

  [Fact]
  public void PauseRightAfterASwipeHoldsTheGameAndRestartStartsTheSameMissionAgain() {
    using (GameRun game = GameRun.InFirstMission()) {
      // The swipe and the pause tap go in one Run call, so the pause lands while the swipe is
      // still playing out. A time scale of 0 marks the paused game.
      game.Run(GameRun.FindSwap(game.Board(), true), "tap GameMenu.DisplayPause");
      Assert.Equal(0f, UnityEngine.Time.timeScale);
      (int, int, int) held = (game.Get<ILimitData>().GetLimit(), game.Get<ICombatData>().GetEnemyHealth(), game.Get<ICombatData>().GetPlayerHealth());
      // Neither waiting nor a swipe under pause changes the moves, the enemy's health or the
      // player's health.
      game.Run("wait 5", GameRun.FindSwap(game.Board(), true));
      Assert.Equal(held, (game.Get<ILimitData>().GetLimit(), game.Get<ICombatData>().GetEnemyHealth(), game.Get<ICombatData>().GetPlayerHealth()));
      game.Run("tap PauseMenu.ClosePause");
      Assert.Equal(1f, UnityEngine.Time.timeScale);
      game.Swipe(GameRun.FindSwap(game.Board(), true));
      // Two counted swipes, the one before the pause and this one, take the moves from 20 to 18.
      Assert.Equal(18, game.Get<ILimitData>().GetLimit());

      // Restarting from the pause goes back to the mission screen and resets the time scale to 1.
      game.Run("tap GameMenu.DisplayPause", "tap PauseMenu.RestartMission");
      Assert.Equal(new[] { MenuState.Mission }, game.Scene.Screens);
      Assert.Equal(1f, UnityEngine.Time.timeScale);
      game.Run("tap MissionMenu.DisplayGame", "wait 1");
      // Fuel 6 is the starting 10 less 2 for each of the two mission starts.
      Assert.Equal(6, game.Get<IPlayerData>().GetFuel());
      Assert.Equal("mission_1_1", game.Get<IGameData>().GetMissionID());
      Assert.Equal(20, game.Get<ILimitData>().GetLimit());
      game.PlayToTheEnd();
      Assert.Contains(game.Scene.Screens[0], new[] { MenuState.Win, MenuState.Lose });
    }
  }

  [Fact]
  public void AMissionWithoutEnemiesKeepsNoEnemyFromTheMissionBefore() {
    using (GameRun game = GameRun.InFirstMission()) {
      // The first mission has an enemy. The second location's first mission must start without
      // one.
      Assert.True(game.Get<ICombatData>().CheckEnemyHealth());
      game.Get<IMissionCommand>().UnlockAll();
      game.Get<IPlayerCommand>().AddSkull(10);
      game.Run("tap GameMenu.DisplayPause", "tap PauseMenu.DisplayMap", "tap ShelterMenu.DisplayLocation", "tap LocationView#1.OnPointerClick",
        "tap MissionView#3.OnPointerClick", "tap SkullAlertMenu.BuyPass", "tap MissionMenu.DisplayGame", "wait 1");
      Assert.Equal("mission_2_1", game.Get<IGameData>().GetMissionID());
      Assert.False(game.Get<ICombatData>().CheckEnemyHealth());
    }
  }

  [Fact]
  public void ABoardThatCannotBeShuffledExitsToTheMap() {
    using (GameRun game = GameRun.InFirstMission()) {
      // After Exit and 0.2 seconds of play, only the map screen is open.
      game.Get<IGameCommand>().Exit();
      game.Run("wait 0.2");
      Assert.Equal(new[] { MenuState.Map }, game.Scene.Screens);
    }
  }

  [Fact]
  public void TasksDoneWithTheEnemyAliveCallToFinishHimThenItsDeathWins() {
    using (GameRun game = GameRun.InFirstMission()) {
      // With the player's damage removed, matches complete the tasks while the enemy stays alive.
      game.Get<IPlayerCommand>().RemoveDamage(1000);
      // Each swipe goes as soon as the board takes input again, as a quick player's does.
      void WaitUntil(System.Func<bool> done) {
        // The game steps in 0.02-second waits until done returns true, for at most 600 steps,
        // which is 12 seconds of game time.
        for (int i = 0; i < 600 && !done(); ++i) {
          game.Run("wait 0.02");
        }
      }
      // At most 19 swipes, inside the 20-move limit, are played until every task is complete.
      for (int moves = 0; moves < 19 && !game.Get<IGameData>().CheckComplete(); ++moves) {
        game.Run(GameRun.FindSwap(game.Board(), true));
        // The test first waits for the board to take the swipe and block input, then for it to
        // take input again.
        WaitUntil(() => game.Blocked);
        WaitUntil(() => !game.Blocked);
      }
      Assert.True(game.Get<IGameData>().CheckComplete());
      Assert.False(game.Get<IGameData>().CheckOver());
      // The input comes back once the finish-him turn has played, so the next swipe's damage counts.
      Assert.False(game.Get<IFieldData>().HasAction() || game.Get<ICombatData>().HasAction());

      // Restoring damage lets the next swipes kill the enemy, and that death wins the mission.
      game.Get<IPlayerCommand>().AddDamage(1000);
      game.PlayToTheEnd();
      Assert.True(game.Get<IGameData>().CheckWin());
      Assert.Equal(MenuState.Win, game.Scene.Screens.First());
    }
  }
}
