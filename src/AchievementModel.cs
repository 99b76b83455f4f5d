/*
 * Each field is a SavedValue with a default and a distinct name string. DaysPlayedInRowCounter
 * starts at 1, and LastDateEntered starts at the current UTC time including its time of day.
 * Because of that, the first OnNewSession normally matches neither today nor yesterday and sets
 * the streak to 1.
 */
using System;
using Assets.Source.SaveController;

public class AchievementModel
{
    public SavedValue<DateTime> LastDateEntered = new SavedValue<DateTime>(DateTime.UtcNow, "AchievementModel.LastDateEntered");
    public SavedValue<int> ZombieKillsCounter = new SavedValue<int>(0, "AchievementModel.ZombieKillsCounter");
    public SavedValue<int> FoodCollectedCounter = new SavedValue<int>(0, "AchievementModel.FoodCollectedCounter");
    public SavedValue<int> FuelCollectedCounter = new SavedValue<int>(0, "AchievementModel.FuelCollectedCounter");
    public SavedValue<int> ChestCollectedCounter = new SavedValue<int>(0, "AchievementModel.ChestCollectedCounter");
    public SavedValue<int> SafeOpenedCounter = new SavedValue<int>(0, "AchievementModel.SafeOpenedCounter");
    public SavedValue<int> MoneyCollectedCounter = new SavedValue<int>(0, "AchievementModel.MoneyCollectedCounter");
    public SavedValue<int> DaysPlayedInRowCounter = new SavedValue<int>(1, "AchievementModel.DaysPlayedInRowCounter");
}
