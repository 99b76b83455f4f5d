using System;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>Jobs 1 to 4: the start, the remote config, the screens, the choice of a mission.</summary>
public class StartTests {
  [Fact]
  public void StartShowsSplashThenMain() {
    using (GameRun game = new GameRun()) {
      string log = game.Log.ToString();
      Assert.Equal(new[] { MenuState.Main }, game.Scene.Screens);
      Assert.True(log.IndexOf("Displayed Splash") < log.IndexOf("Displayed Main"));
      Assert.DoesNotContain("Exception", log);

      game.StopServer();
      game.Start();
      game.Run("wait 2");
      Assert.Equal(new[] { MenuState.Main }, game.Scene.Screens);
    }
  }

  /// <summary>A server data folder: the game's config with a mission's fuel of 7, less the left-out file.</summary>
  private static string ServerData(string leftOut) {
    string folder = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid());
    Directory.CreateDirectory(folder);
    foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "Config")).Where(f => Path.GetFileName(f) != leftOut)) {
      File.WriteAllText(Path.Combine(folder, Path.GetFileName(file)), File.ReadAllText(file).Replace("\"fuel\": 2,", "\"fuel\": 7,"));
    }
    return folder;
  }

  [Fact]
  public void ServerConfigIsCachedAndServedAtTheNextStartUnlessItMissesAKey() {
    foreach ((string leftOut, string fuel) in new[] { (null, "7"), ("refuel.json", "2") }) {
      string folder = ServerData(leftOut);
      using (GameRun game = new GameRun(folder)) {
        game.Run("tap MainMenu.DisplayShelter");
        Assert.Equal("2", game.Value("Mission/fuel"));
        game.WaitForDownload();
        game.Start();
        game.Run("tap MainMenu.DisplayShelter");
        Assert.Equal(fuel, game.Value("Mission/fuel"));
      }
      Directory.Delete(folder, true);
    }
  }

  [Fact]
  public void ScreensOpenWithThePlayersValuesAndEveryHelpOpensAndCloses() {
    using (GameRun game = new GameRun()) {
      game.Get<IPlayerCommand>().AddSkull(7);
      game.Run("tap MainMenu.DisplayShelter");
      Assert.Equal(new[] { MenuState.Shelter, MenuState.ShelterHelp }, game.Scene.Screens);
      game.Run("tap ShelterHelpMenu.CloseShelterHelp", "tap ShelterMenu.DisplayShop", "tap ShopHelpMenu.CloseShopHelp", "tap ShopMenu.DisplayHelmetShop");
      Assert.Equal(MenuState.HelmetShop, game.Scene.Screens.Last());
      Assert.Equal(game.Get<IPlayerData>().GetMoney().ToString(), game.Value("HelmetShop/playerMoney"));
      game.Run("tap HelmetShopMenu.CloseHelmetShop", "tap ShopMenu.DisplayShelter", "tap ShelterMenu.DisplayTrailer", "tap TrailerHelpMenu.CloseTrailerHelp", "tap TrailerMenu.DisplayCharacter");
      Assert.Contains(MenuState.Character, game.Scene.Screens);
      game.Run("tap CharacterHelpMenu.CloseCharacterHelpMenu", "tap CharacterMenu.CloseCharacter", "tap TrailerMenu.DisplayShelter");
      Assert.Equal(MenuState.Shelter, game.Scene.Screens.Last());

      (string open, MenuState help, string close)[] helps = {
        ("ShelterMenu.DisplayShelterHelp", MenuState.ShelterHelp, "ShelterHelpMenu.CloseShelterHelp"),
        ("HelmetMenu.DisplayHelmetHelp", MenuState.HelmetHelp, "HelmetHelpMenu.CloseHelmetHelp"),
        ("HelmetShopMenu.DisplayHelmetShopHelp", MenuState.HelmetShopHelp, "HelmetShopHelpMenu.CloseHelmetShopHelp"),
        ("WeaponMenu.DisplayWeaponHelp", MenuState.WeaponHelp, "WeaponHelpMenu.CloseWeaponHelp"),
        ("WeaponShopMenu.DisplayWeaponShopHelp", MenuState.WeaponShopHelp, "WeaponShopHelpMenu.CloseWeaponShopHelp"),
        ("ArmorMenu.DisplayArmorHelp", MenuState.ArmorHelp, "ArmorHelpMenu.CloseArmorHelp"),
        ("ArmorShopMenu.DisplayArmorShopHelp", MenuState.ArmorShopHelp, "ArmorShopHelpMenu.CloseArmorShopHelp"),
        ("TransportMenu.DisplayTransportHelp", MenuState.TransportHelp, "TransportHelpMenu.CloseTransportHelp"),
        ("TransportShopMenu.DisplayTransportShopHelp", MenuState.TransportShopHelp, "TransportShopHelpMenu.CloseTransportShopHelp"),
        ("ChestMenu.DisplayChestHelp", MenuState.ChestHelp, "ChestHelpMenu.CloseChestHelp"),
        ("UpgradeMenu.DisplayUpgradeHelp", MenuState.UpgradeHelp, "UpgradeHelpMenu.CloseUpgradeHelp"),
        ("CharacterMenu.DisplayCharacterHelp", MenuState.CharacterHelp, "CharacterHelpMenu.CloseCharacterHelpMenu"),
        ("GarageMenu.DisplayShopHelp", MenuState.GarageHelp, "GarageHelpMenu.CloseGarageHelp"),
        ("ShopMenu.DisplayShopHelp", MenuState.ShopHelp, "ShopHelpMenu.CloseShopHelp"),
        ("TrailerMenu.DisplayTrailerHelp", MenuState.TrailerHelp, "TrailerHelpMenu.CloseTrailerHelp"),
      };
      foreach ((string open, MenuState help, string close) in helps) {
        game.Run("tap " + open);
        Assert.True(game.Scene.Screens.Last() == help, open);
        game.Run("tap " + close);
        Assert.DoesNotContain(help, game.Scene.Screens);
      }
      Assert.DoesNotContain("Error", game.Log.ToString());
    }
  }

  [Fact]
  public void MapListsMissionsAndAMissionNeedingSkullsOffersThePass() {
    using (GameRun game = new GameRun()) {
      game.Run("tap MainMenu.DisplayShelter");
      Assert.Equal("Mission 1", game.Value("Mission/title"));
      Assert.Equal("6", game.Value("Mission/objectiveContainer/objectivePrefab(Clone)/target"));
      Assert.Equal("2", game.Value("Mission/fuel"));

      game.Run("tap MissionMenu.DisplayMap");
      Assert.Equal(new[] { MenuState.Map }, game.Scene.Screens);
      game.Run("tap MissionView#1.OnPointerClick");
      Assert.Equal(new[] { MenuState.Map }, game.Scene.Screens);

      game.Get<IMissionCommand>().UnlockAll();
      game.Run("tap MissionView#2.OnPointerClick");
      Assert.Equal(MenuState.SkullAlert, game.Scene.Screens.Last());
      game.Run("tap SkullAlertMenu.BuyPass");
      Assert.Equal(new[] { MenuState.Mission }, game.Scene.Screens);
      Assert.Equal("Mission 3", game.Value("Mission/title"));
      Assert.Equal(200, game.Get<IPlayerData>().GetMoney());
    }
  }
}
