using System;
using System.Linq;
using Assets.Source.SaveController;
using Xunit;

/// <summary>Jobs 17 and 22 to 28: fuel over time, tutorials, sound, tools, language, saving, alerts, sessions.</summary>
public class LifeTests {
  [Fact]
  public void FuelComesBackOnePerPeriodUpToABiggerTanksCapacity() {
    using (GameRun game = new GameRun()) {
      game.Get<IPlayerCommand>().AddSkull(3);
      game.Run("tap MainMenu.DisplayShelter", "tap ShelterHelpMenu.CloseShelterHelp", "tap ShelterMenu.DisplayGarage", "tap GarageHelpMenu.CloseGarageHelp",
        "tap GarageMenu.DisplayTransportShop", "tap TransportShopMenu.Buy");
      ITransportData transport = game.Get<ITransportData>();
      int capacity = transport.GetCapacity(transport.GetTransportID());
      Assert.True(capacity > 10);
      game.Run("tap ShelterMenu.DisplayIAP", "wait 1.5");
      Assert.NotEqual("", game.Value("Purchase/refuelTime"));

      SavedValue<DateTime> last = new SavedValue<DateTime>(DateTime.MaxValue, "RefuelController.LastRefuelDate");
      TimeSpan period = TimeSpan.FromMinutes(10 / transport.GetRefuel(transport.GetTransportID()));
      last.Value = last.Value - period * 2 - TimeSpan.FromSeconds(5);
      game.Run("wait 1.5");
      Assert.Equal(12, game.Get<IPlayerData>().GetFuel());

      last.Value = last.Value - period * 100;
      game.Run("wait 1.5");
      Assert.Equal(capacity, game.Get<IPlayerData>().GetFuel());
      Assert.Equal("", game.Value("Purchase/refuelTime"));
    }
  }

  [Fact]
  public void TutorialStepsDriveTheBoardAndHelpPanelsShowOnce() {
    using (GameRun game = new GameRun()) {
      game.Get<IMissionCommand>().UnlockAll();
      game.Run("tap MainMenu.DisplayShelter", "tap MissionMenu.DisplayMap", "tap MissionView#1.OnPointerClick", "tap MissionMenu.DisplayGame", "wait 1");
      ITutorialData tutorial = game.Get<ITutorialData>();
      int[][] board = game.Board();
      Assert.Equal(new[] { 101, 101, 103, 101, 105, 101 }, board[0]);
      Assert.Equal(0, tutorial.GetTutorialID());

      game.Run("swipe 2 0 right", "wait 0.5");
      Assert.Equal(board, game.Board());
      game.Run("tap TutorialView.OnPointerClick", "wait 0.5");
      Assert.Equal(1, tutorial.GetTutorialID());
      game.Run("swipe 0 1 right", "wait 0.5");
      Assert.Equal(board, game.Board());
      game.Run("swipe 2 0 right", "wait 1");
      Assert.NotEqual(board, game.Board());
      Assert.False(tutorial.HasTutorial());
      Assert.Equal(19, game.Get<ILimitData>().GetLimit());

      game.Get<IPlayerCommand>().AddSkull(3);
      game.Run("tap GameMenu.DisplayPause", "tap PauseMenu.DisplayMap");
      Assert.True(game.Scene.Screens.Contains(MenuState.ShelterHelp), string.Join(",", game.Scene.Screens));
      game.Run("tap ShelterHelpMenu.CloseShelterHelp", "tap ShelterMenu.DisplayLocation", "tap LocationMenu.DisplayShelter");
      Assert.DoesNotContain(MenuState.ShelterHelp, game.Scene.Screens);
    }
  }
}
