/*
 * Covers the game's start: splash before main, a remote config that is downloaded, cached and
 * served at the next start, every screen's help, and the mission map. Tests that need server data
 * build a temp folder with ServerData and pass it to GameRun. StopServer and Start then play a
 * later launch against that data or without the server. Screens are checked through Scene.Screens,
 * whose last entry is the newest screen.
 */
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
      // Splash is displayed before Main, and no exception reaches the log.
      Assert.True(log.IndexOf("Displayed Splash") < log.IndexOf("Displayed Main"));
      Assert.DoesNotContain("Exception", log);

      // With the server stopped, a new start still reaches the main screen within 2 seconds.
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
      // Only the exact text "fuel": 2, becomes "fuel": 7, so a config formatted any other way
      // keeps its fuel.
      File.WriteAllText(Path.Combine(folder, Path.GetFileName(file)), File.ReadAllText(file).Replace("\"fuel\": 2,", "\"fuel\": 7,"));
    }
    return folder;
  }

  [Fact]
  public void ServerConfigIsCachedAndServedAtTheNextStartUnlessItMissesAKey() {
    // There are three cases. With all files served, the next start shows fuel 7. A server missing
    // refuel.json or upgrades.json is not used, so the built-in 2 stays.
    foreach ((string leftOut, string fuel) in new[] { (null, "7"), ("refuel.json", "2"), ("upgrades.json", "2") }) {
      string folder = ServerData(leftOut);
      using (GameRun game = new GameRun(folder)) {
        game.Run("tap MainMenu.DisplayShelter");
        // The first start shows the built-in fuel of 2 while the download runs. WaitForDownload
        // lets the download finish before the restart reads the cache.
        Assert.Equal("2", game.Value("Mission/fuel"));
        game.WaitForDownload();
        game.Start();
        game.Run("tap MainMenu.DisplayShelter");
        Assert.Equal(fuel, game.Value("Mission/fuel"));
      }
      // The folder is removed only after its GameRun has been disposed.
      Directory.Delete(folder, true);
    }
  }

  [Fact]
  public void ScreensOpenWithThePlayersValuesAndEveryHelpOpensAndCloses() {
    using (GameRun game = new GameRun()) {
      // Seven skulls open the shelter, and its help shows on the first visit.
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

      // Each help from its own screen, reached from the Shelter and left back to it.
      (string to, string open, MenuState help, string close, string back)[] helps = {
        ("", "ShelterMenu.DisplayShelterHelp", MenuState.ShelterHelp, "ShelterHelpMenu.CloseShelterHelp", ""),
        ("ShelterMenu.DisplayTrailer TrailerMenu.DisplayHelmet", "HelmetMenu.DisplayHelmetHelp", MenuState.HelmetHelp, "HelmetHelpMenu.CloseHelmetHelp", "HelmetMenu.CloseHelmet TrailerMenu.DisplayShelter"),
        ("ShelterMenu.DisplayShop ShopMenu.DisplayHelmetShop", "HelmetShopMenu.DisplayHelmetShopHelp", MenuState.HelmetShopHelp, "HelmetShopHelpMenu.CloseHelmetShopHelp", "HelmetShopMenu.CloseHelmetShop ShopMenu.DisplayShelter"),
        ("ShelterMenu.DisplayTrailer TrailerMenu.DisplayWeapon", "WeaponMenu.DisplayWeaponHelp", MenuState.WeaponHelp, "WeaponHelpMenu.CloseWeaponHelp", "WeaponMenu.CloseWeapon TrailerMenu.DisplayShelter"),
        ("ShelterMenu.DisplayShop ShopMenu.DisplayWeaponShop", "WeaponShopMenu.DisplayWeaponShopHelp", MenuState.WeaponShopHelp, "WeaponShopHelpMenu.CloseWeaponShopHelp", "WeaponShopMenu.CloseWeaponShop ShopMenu.DisplayShelter"),
        ("ShelterMenu.DisplayTrailer TrailerMenu.DisplayArmor", "ArmorMenu.DisplayArmorHelp", MenuState.ArmorHelp, "ArmorHelpMenu.CloseArmorHelp", "ArmorMenu.CloseArmor TrailerMenu.DisplayShelter"),
        ("ShelterMenu.DisplayShop ShopMenu.DisplayArmorShop", "ArmorShopMenu.DisplayArmorShopHelp", MenuState.ArmorShopHelp, "ArmorShopHelpMenu.CloseArmorShopHelp", "ArmorShopMenu.CloseArmorShop ShopMenu.DisplayShelter"),
        ("ShelterMenu.DisplayGarage GarageMenu.DisplayTransport", "TransportMenu.DisplayTransportHelp", MenuState.TransportHelp, "TransportHelpMenu.CloseTransportHelp", "TransportMenu.CloseTransport GarageMenu.DisplayShelter"),
        ("ShelterMenu.DisplayGarage GarageMenu.DisplayTransportShop", "TransportShopMenu.DisplayTransportShopHelp", MenuState.TransportShopHelp, "TransportShopHelpMenu.CloseTransportShopHelp", "TransportShopMenu.CloseTransportShop GarageMenu.DisplayShelter"),
        ("ShelterMenu.DisplayTrailer TrailerMenu.DisplayChest", "ChestMenu.DisplayChestHelp", MenuState.ChestHelp, "ChestHelpMenu.CloseChestHelp", "ChestMenu.CloseChest TrailerMenu.DisplayShelter"),
        ("ShelterMenu.DisplayCharacter CharacterMenu.DisplayUpgrade", "UpgradeMenu.DisplayUpgradeHelp", MenuState.UpgradeHelp, "UpgradeHelpMenu.CloseUpgradeHelp", "UpgradeMenu.CloseUpgrage CharacterMenu.CloseCharacter"),
        ("ShelterMenu.DisplayCharacter", "CharacterMenu.DisplayCharacterHelp", MenuState.CharacterHelp, "CharacterHelpMenu.CloseCharacterHelpMenu", "CharacterMenu.CloseCharacter"),
        ("ShelterMenu.DisplayGarage", "GarageMenu.DisplayShopHelp", MenuState.GarageHelp, "GarageHelpMenu.CloseGarageHelp", "GarageMenu.DisplayShelter"),
        ("ShelterMenu.DisplayShop", "ShopMenu.DisplayShopHelp", MenuState.ShopHelp, "ShopHelpMenu.CloseShopHelp", "ShopMenu.DisplayShelter"),
        ("ShelterMenu.DisplayTrailer", "TrailerMenu.DisplayTrailerHelp", MenuState.TrailerHelp, "TrailerHelpMenu.CloseTrailerHelp", "TrailerMenu.DisplayShelter"),
      };
      // Each entry lists the taps that reach a screen, the tap that opens its help, the help's
      // screen, the tap that closes it and the taps back to the Shelter, with steps separated by
      // spaces.
      foreach ((string to, string open, MenuState help, string close, string back) in helps) {
        foreach (string step in to.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) {
          game.Run("tap " + step);
          // A screen seen for the first time opens its help over itself. CloseTop shuts that help
          // so the next tap reaches the screen below.
          if (game.Scene.Screens.Last().ToString().EndsWith("Help")) {
            game.CloseTop();
          }
        }
        game.Run("tap " + open);
        // The open tap serves as the failure message, naming the help that did not appear.
        Assert.True(game.Scene.Screens.Last() == help, open);
        game.Run("tap " + close);
        Assert.DoesNotContain(help, game.Scene.Screens);
        foreach (string step in back.Split(' ', System.StringSplitOptions.RemoveEmptyEntries)) {
          game.Run("tap " + step);
        }
        // Each round must end on the Shelter, because the next round's taps start from there.
        Assert.Equal(MenuState.Shelter, game.Scene.Screens.Last());
      }
      // Neither an error nor a tap on a screen that takes no input may reach the log.
      Assert.DoesNotContain("Error", game.Log.ToString());
      Assert.DoesNotContain("takes no input", game.Log.ToString());
    }
  }

  [Fact]
  public void MapListsMissionsAndAMissionNeedingSkullsOffersThePass() {
    using (GameRun game = new GameRun()) {
      game.Run("tap MainMenu.DisplayShelter");
      // The mission screen shows Mission 1 with an objective of 6 and a fuel cost of 2.
      Assert.Equal("Mission 1", game.Value("Mission/title"));
      Assert.Equal("6", game.Value("Mission/objectiveContainer/objectivePrefab(Clone)/target"));
      Assert.Equal("2", game.Value("Mission/fuel"));

      game.Run("tap MissionMenu.DisplayMap");
      Assert.Equal(new[] { MenuState.Map }, game.Scene.Screens);
      // Before UnlockAll, tapping this mission view leaves the map as the only screen.
      game.Run("tap MissionView#1.OnPointerClick");
      Assert.Equal(new[] { MenuState.Map }, game.Scene.Screens);

      game.Get<IMissionCommand>().UnlockAll();
      game.Run("tap MissionView#2.OnPointerClick");
      // Mission view #2 opens the skull alert. Buying the pass opens Mission 3 and leaves 200
      // money.
      Assert.Equal(MenuState.SkullAlert, game.Scene.Screens.Last());
      game.Run("tap SkullAlertMenu.BuyPass");
      Assert.Equal(new[] { MenuState.Mission }, game.Scene.Screens);
      Assert.Equal("Mission 3", game.Value("Mission/title"));
      Assert.Equal(200, game.Get<IPlayerData>().GetMoney());
    }
  }
}
