/*
 * Checks the mission tally through IResourceData and IResourceCommand once a mission has started
 * from a fresh GameRun. Items and money add up, an unknown item counts 0, and skulls follow exp
 * thresholds. A restart clears all of it but keeps a money prize of 50. A second test shows a
 * boost bought in the shelter being spent when the next mission starts.
 */
using Xunit;

/// <summary>The rules of the mission's tally (ResourceController) as the game joins it.</summary>
public class ResourceTests {
  [Fact]
  public void TallyStartsAnewAtEachMissionStartAndCountsSkullsByThreshold() {
    using (GameRun game = new GameRun()) {
      game.Run("tap MainMenu.DisplayShelter", "tap MissionMenu.DisplayGame", "wait 1");
      IResourceData tally = game.Get<IResourceData>();
      IResourceCommand collect = game.Get<IResourceCommand>();
      collect.AddItem("knife", 2);
      collect.AddMoney(5);
      Assert.Equal(0, tally.GetItem("unknown"));
      Assert.Equal(2, tally.GetItem("knife"));

      // Skulls step at exp thresholds: 39 gives none, 40 gives one, and 240 gives three.
      collect.AddExp(39);
      Assert.Equal(0, tally.GetSkull());
      collect.AddExp(1);
      Assert.Equal(1, tally.GetSkull());
      collect.AddExp(200);
      Assert.Equal(3, tally.GetSkull());

      // A restart through the pause menu empties items, money and skulls.
      game.Run("tap GameMenu.DisplayPause", "tap PauseMenu.RestartMission", "tap MissionMenu.DisplayGame", "wait 1");
      Assert.Equal(0, tally.GetItem("knife"));
      Assert.Equal(0, tally.GetMoney());
      Assert.Equal(0, tally.GetSkull());
      Assert.Equal("money", tally.GetPrizeType());
      Assert.Equal(50, tally.GetPrizeCount());
    }
  }

  [Fact]
  public void ABoughtBoostIsUsedUpInTheNextMissionsFight() {
    using (GameRun game = new GameRun()) {
      game.Run("tap MainMenu.DisplayShelter", "tap BoostView#0.OnPointerClick");
      Assert.Equal(MenuState.Boost, game.Scene.Screens[game.Scene.Screens.Count - 1]);
      Assert.Equal("+20%", game.Value("Boost/value"));
      game.Run("tap BoostMenu.Buy");
      // A second boost is added directly; 240 is the money left after the bought one.
      game.Get<IBoostCommand>().AddBoost("slower");
      Assert.Equal(240, game.Get<IPlayerData>().GetMoney());
      Assert.True(game.Get<IBoostData>().CheckOwned("health"));

      game.Run("tap BoostMenu.CloseBoost", "tap MissionMenu.DisplayGame", "wait 1");
      Assert.Equal(20, game.Get<IResourceData>().GetHealthBoost());
      // 120 is a full health of 100 raised by the 20 percent boost. The limit of 25 is 5 above the
      // first mission's 20, with the slower boost owned.
      Assert.Equal(120, game.Get<ICombatData>().GetPlayerMaxHealth());
      Assert.False(game.Get<IBoostData>().CheckOwned("health"));
      Assert.Equal(25, game.Get<ILimitData>().GetLimit());
    }
  }
}
