/*
 * Exercises the shelter's shops and inventory from InShelter, a fresh game with 7 skulls added and
 * the shelter's help closed. Buying, equipping, unequipping and selling go through menu taps, and
 * Flick moves a menu's page list. Chests and upgrade points are checked against the player's
 * money, vimers, fuel, points and health read before and after.
 */
using System.Linq;
using Xunit;

/// <summary>Jobs 12 to 16: equipment, chests, boosts' shop and skill upgrades.</summary>
public class ShopTests {
  /// <summary>A level 2 player in the Shelter, its first-visit help closed.</summary>
  private static GameRun InShelter() {
    GameRun game = new GameRun();
    game.Get<IPlayerCommand>().AddSkull(7);
    game.Run("tap MainMenu.DisplayShelter", "tap ShelterHelpMenu.CloseShelterHelp");
    return game;
  }

  [Fact]
  public void BuyingEquipmentTakesThePriceEquipsItAndTooLittleMoneyOpensTheAlert() {
    using (GameRun game = InShelter()) {
      IPlayerData player = game.Get<IPlayerData>();
      int money = player.GetMoney();
      int health = player.GetHealth();
      // The helmet shop opens on helmet_2: buying it costs 400, equips it and adds 20 health.
      game.Run("tap ShelterMenu.DisplayShop", "tap ShopHelpMenu.CloseShopHelp", "tap ShopMenu.DisplayHelmetShop", "tap HelmetShopMenu.Buy");
      Assert.Equal(money - 400, player.GetMoney());
      Assert.Equal("helmet_2", game.Get<IHelmetData>().GetHelmetID());
      Assert.Equal(health + 20, player.GetHealth());

      // One page back shows helmet_1, which the money left cannot pay for, so Buy opens the money
      // alert and the helmet stays unowned.
      game.Flick<HelmetShopMenu>(-1);
      game.Run("tap HelmetShopMenu.Buy");
      Assert.Equal(MenuState.MoneyAlert, game.Scene.Screens.Last());
      Assert.False(game.Get<IHelmetData>().CheckOwned("helmet_1"));
    }
  }

  [Fact]
  public void UnequipBringsBackTheDefaultAndOnlyAnUnequippedBoughtItemSells() {
    using (GameRun game = InShelter()) {
      IPlayerData player = game.Get<IPlayerData>();
      int health = player.GetHealth();
      // Buying through the command equips helmet_1, so the first Sell does nothing while the
      // helmet is worn.
      game.Get<IHelmetCommand>().Buy("helmet_1");
      int money = player.GetMoney();
      game.Run("tap ShelterMenu.DisplayTrailer", "tap TrailerHelpMenu.CloseTrailerHelp", "tap TrailerMenu.DisplayHelmet");
      game.Flick<HelmetMenu>();
      game.Run("tap HelmetMenu.Sell");
      Assert.True(game.Get<IHelmetData>().CheckOwned("helmet_1"));
      game.Run("tap HelmetMenu.Unequip");
      Assert.Equal("helmet_0", game.Get<IHelmetData>().GetHelmetID());
      Assert.Equal(health, player.GetHealth());
      // Once unequipped, with helmet_0 back and the starting health restored, the helmet sells for
      // 50.
      game.Run("tap HelmetMenu.Sell");
      Assert.False(game.Get<IHelmetData>().CheckOwned("helmet_1"));
      Assert.Equal(money + 50, player.GetMoney());

      // The list's scroll stays on a page that is there: with one page left, and after the last of
      // three pages is sold.
      UnityEngine.UI.ScrollRect scroll = UnityEngine.Engine.ActiveBehaviours().OfType<HelmetMenu>().First().GetComponentsInChildren<UnityEngine.UI.ScrollRect>()[0];
      // With only helmet_0 left there is one page, and the scroll sits at 0.
      game.Flick<HelmetMenu>();
      Assert.Equal(0f, scroll.horizontalNormalizedPosition);
      game.Get<IPlayerCommand>().AddMoney(1000);
      game.Get<IHelmetCommand>().Buy("helmet_1");
      game.Get<IHelmetCommand>().Buy("helmet_2");
      // Two flicks reach the third page. Selling it leaves two pages, and the scroll moves to the
      // end at 1, showing Helmet 1.
      game.Flick<HelmetMenu>();
      game.Flick<HelmetMenu>();
      game.Run("tap HelmetMenu.Unequip", "tap HelmetMenu.Sell");
      Assert.Equal(1f, scroll.horizontalNormalizedPosition);
      Assert.Equal("Helmet 1", game.Value("Helmet/title"));
    }
  }

  [Fact]
  public void AnOpenedChestIsSpentAndGivesItsPrize() {
    using (GameRun game = InShelter()) {
      // A fixed seed makes the chest's random prize the same on every run.
      UnityEngine.Random.InitState(3);
      game.Get<IChestCommand>().AddChests(1);
      IPlayerData player = game.Get<IPlayerData>();
      int money = player.GetMoney(), vimers = player.GetVimers(), fuel = player.GetFuel(), points = game.Get<IUpgradeData>().GetPoints();
      game.Run("tap ShelterMenu.DisplayTrailer", "tap TrailerHelpMenu.CloseTrailerHelp", "tap TrailerMenu.DisplayChest");
      Assert.Equal(MenuState.ChestOpenDialog, game.Scene.Screens.Last());
      game.Run("tap ChestOpenMenu.ScreenTap", "wait 0.5");

      IChestData chest = game.Get<IChestData>();
      Assert.Equal(0, chest.ChestCount);
      // The gain is measured in the store that LastID names. Any other ID is taken as a boost and
      // counts 1 once owned.
      int gained = chest.LastID == "money" ? player.GetMoney() - money : chest.LastID == "vimers" ? player.GetVimers() - vimers
        : chest.LastID == "fuel" ? player.GetFuel() - fuel : chest.LastID == "levelPoint" ? game.Get<IUpgradeData>().GetPoints() - points
        : chest.LastID == "chest" ? chest.ChestCount : game.Get<IBoostData>().CheckOwned(chest.LastID) ? 1 : 0;
      Assert.Equal(chest.LastCount, gained);
    }
  }

  [Fact]
  public void SpentPointsRaiseTheStatOnSaveAndClearGivesThemBack() {
    using (GameRun game = InShelter()) {
      IPlayerData player = game.Get<IPlayerData>();
      IUpgradeData upgrade = game.Get<IUpgradeData>();
      int points = upgrade.GetPoints();
      int health = player.GetHealth();
      game.Run("tap ShelterMenu.DisplayCharacter", "tap CharacterHelpMenu.CloseCharacterHelpMenu", "tap CharacterMenu.DisplayUpgrade");
      // Points count only once saved: two health points add 10 health and use 2 points.
      game.Run("tap UpgradeMenu.AddHealthPoint", "tap UpgradeMenu.AddHealthPoint", "tap UpgradeMenu.SavePoints");
      Assert.Equal(health + 10, player.GetHealth());
      Assert.Equal(points - 2, upgrade.GetPoints());

      // ClearPoints drops the unsaved damage point, so points and health stay at their saved
      // values.
      game.Run("tap UpgradeMenu.AddDamagePoint", "tap UpgradeMenu.ClearPoints");
      Assert.Equal(points - 2, upgrade.GetPoints());
      Assert.Equal(health + 10, player.GetHealth());
    }
  }
}
