/*
 * Gives explicit integer codes to each menu, screen, help page, alert and dialog state, numbered
 * from 0 to 60 with no gaps. Because every value is written out, moving a line leaves the codes
 * unchanged, while renumbering changes which name any stored integer maps to.
 */
using UnityEngine;

public enum MenuState : int
{
	Splash = 0,
	Main = 1,
	Shelter = 2,
	/// <summary>
	/// Several help states come right after their screen, for example Shelter 2 and ShelterHelp 3.
	/// </summary>
	ShelterHelp = 3,
	Trailer = 4,
	TrailerHelp = 5,
	Shop = 6,
	ShopHelp = 7,
	Garage = 8,
	GarageHelp = 9,
	Location = 10,
	Map = 11,
	Mission = 12,
	Boost = 13,
	Loading = 14,
	Game = 15,
	Win = 16,
	Lose = 17,
	Pause = 18,
	Character = 19,
	CharacterHelp = 20,
	Upgrade = 21,
	UpgradeHelp = 22,
	Purchase = 23,
	Settings = 24,
	Helmet = 25,
	HelmetHelp = 26,
	HelmetShop = 27,
	HelmetShopHelp = 28,
	Weapon = 29,
	WeaponHelp = 30,
	WeaponShop = 31,
	WeaponShopHelp = 32,
	Armor = 33,
	ArmorHelp = 34,
	ArmorShop = 35,
	ArmorShopHelp = 36,
	Transport = 37,
	TransportHelp = 38,
	TransportShop = 39,
	TransportShopHelp = 40,
	Chest = 41,
	ChestHelp = 42,
	ChestOpenDialog = 43,
	ChestShopHelp = 44,
	HealthRevive = 45,
	LimitRevive = 46,
	/// <summary>
	/// From 47 onward the states are alerts, rewards and Revive.
	/// </summary>
	ShopAlert = 47,
	GarageAlert = 48,
	EquipmentAlert = 49,
	TransportAlert = 50,
	ChestAlert = 51,
	VimersReward = 52,
	MoneyReward = 53,
	LevelAlert = 54,
	MoneyAlert = 55,
	VimersAlert = 56,
	FuelAlert = 57,
	SkullAlert = 58,
	PurchaseAlert = 59,
	Revive = 60
}
