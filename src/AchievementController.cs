/*
 * Turns game events into achievement submissions by keeping saved counters and comparing them, or
 * live values read from data services, against fixed tiers. Init subscribes to combat, game,
 * mission and application events, then evaluates the play streak once. Each handler updates
 * AchievementModel and then checks every tier in its group. As a result, lower tiers are submitted
 * again whenever a higher one is reached or any event in the group fires. Damage, durability,
 * skulls, completed locations and per-game money are read fresh at each check rather than stored.
 */
using System;
using Assets.Source.ApplicationEventController;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using System.Linq;
using Assets.Source.ConfigController;

public class AchievementController : IAchievementCommand, IAchievementListener, IAchievementData
{
    /// <summary>
    /// Holds every counter this controller accumulates; all handlers read and write this one
    /// instance.
    /// </summary>
    private AchievementModel achievementModel = new AchievementModel();

    [Inject]
    public IGameCenterCommand GameCenterCommand { get; set; }

    [Inject]
    public IMissionData MissionData { get; set; }

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public IResourceData ResourceData { get; set; }

    [Inject]
    public ICombatData CombatData { get; set; }

    [Inject]
    public ILocationData LocationData { get; set; }

    [Inject]
    public ICombatListener CombatListener { get; set; }

    [Inject]
    public IGameListener GameListener { get; set; }

    [Inject]
    public IResourceListener ResourceListener { get; set; }

    [Inject]
    public ILocationListener LocationListener { get; set; }

    [Inject]
    public IMissionListener MissionListener { get; set; }

    [Inject]
    public IApplicationEventListener ApplicationEventListener { get; set; }

    [PostConstruct]
    public void Init()
    {
        // Subscribing first and then calling OnNewSession directly evaluates the streak at
        // construction, without waiting for a later NewSessionStarted event.
        Subscribe();
        OnNewSession();
    }

    private void Subscribe()
    {
        CombatListener.onEnemyDead += OnEnemyDead;
        GameListener.onFinish += OnGameFinished;
        CombatListener.onPlayerAttack += OnPlayerAttack;
        CombatListener.onPlayerDurability += OnPlayerDurability;
        MissionListener.onComplete += OnMissionComplete;
        ApplicationEventListener.AppWentBackground += OnAppWendBackground;
        ApplicationEventListener.NewSessionStarted += OnNewSession;
    }

    private void OnNewSession()
    {
        // Only UTC calendar days are compared, so the streak changes at UTC midnight, not at local
        // midnight.
        DateTime today = DateTime.UtcNow.Date;
        DateTime lastDate = achievementModel.LastDateEntered.Value;

        // Sessions on the same day skip this block and keep the counter. Example: with the last
        // stamp on day D and today D+1, the counter rises, say from 4 to 5. A stamp on D-1 or
        // earlier resets it to 1.
        if (today != lastDate)
        {
            DateTime yesterday = today - new TimeSpan(1, 0, 0, 0);
            if (yesterday == lastDate)
            {
                achievementModel.DaysPlayedInRowCounter.Value += 1;
            }
            else
            {
                achievementModel.DaysPlayedInRowCounter.Value = 1;
            }

            achievementModel.LastDateEntered.Value = DateTime.UtcNow.Date;
        }

        // Tiers are checked every session, not only when the counter changes, so tiers already
        // reached are submitted again.
        if (achievementModel.DaysPlayedInRowCounter.Value >= 2)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_DAYS_IN_ROW_2");
        }
        if (achievementModel.DaysPlayedInRowCounter.Value >= 5)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_DAYS_IN_ROW_5");
        }
        if (achievementModel.DaysPlayedInRowCounter.Value >= 10)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_DAYS_IN_ROW_10");
        }
    }

    /// <summary>
    /// Stamping today's date on backgrounding means a session that runs past midnight still counts
    /// for the later day, which continues the streak when the last stamp was the day before.
    /// </summary>
    private void OnAppWendBackground()
    {
        if (DateTime.UtcNow.Date - new TimeSpan(1, 0, 0, 0) == achievementModel.LastDateEntered.Value)
        {
            achievementModel.DaysPlayedInRowCounter.Value += 1;
        }
        // Because the stamp is today's date, a later session on the same day sees today equal to
        // lastDate and leaves the counter untouched.
        achievementModel.LastDateEntered.Value = DateTime.UtcNow.Date;
    }

    private void OnEnemyDead()
    {
        // The type of the current mission decides which counter an enemy death feeds. Any type
        // other than the three listed changes nothing but still runs the checks below.
        string missionType = MissionData.GetType(MissionData.GetMissionID());

        switch (missionType)
        {
            case "Limit":
                achievementModel.ZombieKillsCounter.Value += 1;
                break;
            case "Battle":
                achievementModel.ZombieKillsCounter.Value += 1;
                break;
            case "Safe":
                achievementModel.SafeOpenedCounter.Value += 1;
                break;
        }

        // Kill tiers and safe tiers are both checked on every death, whichever counter moved.
        if (achievementModel.ZombieKillsCounter.Value >= 5)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_KILLS_5");
        }
        if (achievementModel.ZombieKillsCounter.Value >= 20)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_KILLS_20");
        }
        if (achievementModel.ZombieKillsCounter.Value >= 100)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_KILLS_100");
        }
        if (achievementModel.SafeOpenedCounter.Value >= 2)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_SAFES_2");
        }
        if (achievementModel.SafeOpenedCounter.Value >= 10)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_SAFES_10");
        }
        if (achievementModel.SafeOpenedCounter.Value >= 50)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_SAFES_50");
        }
    }

    private void OnGameFinished()
    {
        SkullsAchievements();
        ItemsAchievements();
        MoneyAchiements();
    }

    private void OnMissionComplete()
    {
        int finishedCounter = 0;

        // Counts locations whose last listed mission is complete. Last() needs at least one
        // mission ID per location, or it throws InvalidOperationException. Example: four locations
        // with three final missions complete submits LOCATIONS_2 and LOCATIONS_3.
        List<string> locations = LocationData.GetAllLocationIDs();

        foreach (var location in locations)
        {
            var missions = MissionData.GetAllMissionIDs(location);
            string lastMission = missions.Last();

            if (MissionData.CheckComplete(lastMission))
            {
                finishedCounter++;
            }
        }

        if (finishedCounter >= 2)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_LOCATIONS_2");
        }
        if (finishedCounter >= 3)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_LOCATIONS_3");
        }
        if (finishedCounter >= 5)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_LOCATIONS_5");
        }
    }

    private void OnPlayerAttack()
    {
        // Uses the last total damage from CombatData, not a stored maximum, so a single attack of
        // 1200 submits the 500 and 1000 tiers.
        int damage = CombatData.GetPlayerLastTotalDamage();

        if (damage >= 500)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_DAMAGE_500");
        }
        if (damage >= 1000)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_DAMAGE_1000");
        }
        if (damage >= 3000)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_DAMAGE_3000");
        }
    }

    private void OnPlayerDurability()
    {
        // The current durability value is checked as is; 35 submits the 20 and 30 tiers.
        int durability = CombatData.GetPlayerLastTotalDurability();

        if (durability >= 20)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_DURABILITY_20");
        }
        if (durability >= 30)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_DURABILITY_30");
        }
        if (durability >= 50)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_DURABILITY_50");
        }
    }

    private void SkullsAchievements()
    {
        // Skull tiers use the player's current skull count when the game finishes.
        int skulls = PlayerData.GetSkull();

        if (skulls >= 30)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_SKULLS_30");
        }
        if (skulls >= 60)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_SKULLS_60");
        }
        if (skulls >= 120)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_SKULLS_120");
        }
    }

    private void ItemsAchievements()
    {
        var items = ResourceData.GetItemDictionary();

        // Item amounts from the dictionary are added to the saved totals at each game end, and a
        // missing key adds nothing. Example: 4 food per game over three games gives 12 and submits
        // FOOD_10.
        if (items.ContainsKey("food"))
        {
            achievementModel.FoodCollectedCounter.Value += items["food"];
        }
        if (achievementModel.FoodCollectedCounter.Value >= 10)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_FOOD_10");
        }
        if (achievementModel.FoodCollectedCounter.Value >= 50)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_FOOD_50");
        }
        if (achievementModel.FoodCollectedCounter.Value >= 100)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_FOOD_100");
        }

        if (items.ContainsKey("fuel"))
        {
            achievementModel.FuelCollectedCounter.Value += items["fuel"];
        }
        if (achievementModel.FuelCollectedCounter.Value >= 10)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_FUEL_10");
        }
        if (achievementModel.FuelCollectedCounter.Value >= 50)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_FUEL_50");
        }
        if (achievementModel.FuelCollectedCounter.Value >= 100)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_FUEL_100");
        }

        if (items.ContainsKey("chest"))
        {
            achievementModel.ChestCollectedCounter.Value += items["chest"];
        }
        if (achievementModel.ChestCollectedCounter.Value >= 10)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_CHESTS_10");
        }
        if (achievementModel.ChestCollectedCounter.Value >= 50)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_CHESTS_50");
        }
        if (achievementModel.ChestCollectedCounter.Value >= 100)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_CHESTS_100");
        }
    }

    private void MoneyAchiements()
    {
        // This value serves two checks: per-game tiers compare it alone, while total tiers use the
        // running sum. Example: 120 submits MONEY_GAME_50 and MONEY_GAME_100 and adds 120 to the
        // total.
        int money = ResourceData.GetMoney();
        achievementModel.MoneyCollectedCounter.Value += money;

        if (money >= 50)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_MONEY_GAME_50");
        }
        if (money >= 100)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_MONEY_GAME_100");
        }
        if (money >= 250)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_MONEY_GAME_250");
        }
        if (achievementModel.MoneyCollectedCounter.Value >= 1000)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_MONEY_TOTAL_1000");
        }
        if (achievementModel.MoneyCollectedCounter.Value >= 5000)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_MONEY_TOTAL_5000");
        }
        if (achievementModel.MoneyCollectedCounter.Value >= 10000)
        {
            GameCenterCommand.SubmitAchievemnt("ACHIEVEMENT_ID_MONEY_TOTAL_10000");
        }
    }
}
