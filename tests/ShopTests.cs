using System.Linq;
using Xunit;

/// <summary>Jobs 12 to 16: equipment, chests, boosts' shop and skill upgrades.</summary>
public class ShopTests {
  /// <summary>A level 2 player in the Shelter, its first-visit help closed.</summary>
  private static GameRun InShelter() {
    GameRun game = new GameRun();
    game.Get<IPlayerCommand>().AddSkull(3);
    game.Run("tap MainMenu.DisplayShelter", "tap ShelterHelpMenu.CloseShelterHelp");
    return game;
  }

  [Fact]
  public void BuyingEquipmentTakesThePriceEquipsItAndTooLittleMoneyOpensTheAlert() {
    using (GameRun game = InShelter()) {
      IPlayerData player = game.Get<IPlayerData>();
      int money = player.GetMoney();
      int health = player.GetHealth();
      game.Run("tap ShelterMenu.DisplayShop", "tap ShopHelpMenu.CloseShopHelp", "tap ShopMenu.DisplayHelmetShop", "tap HelmetShopMenu.Buy");
      Assert.Equal(money - 400, player.GetMoney());
      Assert.Equal("helmet_2", game.Get<IHelmetData>().GetHelmetID());
      Assert.Equal(health + 20, player.GetHealth());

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
      game.Get<IHelmetCommand>().Buy("helmet_1");
      int money = player.GetMoney();
      game.Run("tap ShelterMenu.DisplayTrailer", "tap TrailerHelpMenu.CloseTrailerHelp", "tap TrailerMenu.DisplayHelmet");
      game.Flick<HelmetMenu>();
      game.Run("tap HelmetMenu.Sell");
      Assert.True(game.Get<IHelmetData>().CheckOwned("helmet_1"));
      game.Run("tap HelmetMenu.Unequip");
      Assert.Equal("helmet_0", game.Get<IHelmetData>().GetHelmetID());
      Assert.Equal(health, player.GetHealth());
      game.Run("tap HelmetMenu.Sell");
      Assert.False(game.Get<IHelmetData>().CheckOwned("helmet_1"));
      Assert.Equal(money + 50, player.GetMoney());
    }
  }
}
