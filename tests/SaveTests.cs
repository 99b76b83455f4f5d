/*
 * Round-trips saved models and a SavedValue through a player-prefs file whose path comes from the
 * PLAYERPREFS_PATH environment variable. The constructor points that variable at a new temp file.
 * xUnit builds a new class instance for every test, so each test starts with empty prefs. The
 * variable is process-wide, so the assembly attribute runs every test in the assembly one at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SaveTests {
  public SaveTests() {
    // A GUID in the file name keeps each test's file apart from every other run's.
    string path = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", path);
  }

  [Fact]
  public void ModelsComeBackWithPrivateFieldsAndCollections() {
    SaveController save = new SaveController();
    // Load reports false for a key that was never saved.
    Assert.False(save.Load("MissionModel", out MissionModel none));

    // Private fields, a dictionary, a linked list, a queue and a key-value pair are each saved and
    // must come back with the same values and order.
    MissionModel missions = new MissionModel { missionID = "mission_1_2" };
    missions.missions["mission_1_1"] = new Mission("mission_1_1") { skull = 2, score = 40, pass = true };
    save.Save("MissionModel", missions);
    PurchaseModel purchases = new PurchaseModel();
    purchases.SetPrice("fuel_pack", "0.99");
    save.Save("PurchaseModel", purchases);
    AlertModel alerts = new AlertModel();
    alerts.alerts.AddLast(MenuState.LevelAlert);
    alerts.alerts.AddLast(MenuState.ChestAlert);
    save.Save("AlertModel", alerts);
    TutorialModel tutorials = new TutorialModel();
    tutorials.tutorial.Enqueue(3);
    tutorials.tutorial.Enqueue(5);
    save.Save("TutorialModel", tutorials);
    ResourceModel resources = new ResourceModel { reward = new KeyValuePair<string, int>("money", 50) };
    save.Save("ResourceModel", resources);

    Assert.True(save.Load("MissionModel", out MissionModel missionsBack));
    Mission mission = missionsBack.missions["mission_1_1"];
    Assert.Equal(("mission_1_1", 2, 40, true), (mission.ID, mission.skull, mission.score, mission.pass));
    Assert.True(save.Load("PurchaseModel", out PurchaseModel purchasesBack));
    Assert.Equal("0.99", purchasesBack.GetPrice("fuel_pack"));
    Assert.True(save.Load("AlertModel", out AlertModel alertsBack));
    Assert.Equal(new[] { MenuState.LevelAlert, MenuState.ChestAlert }, alertsBack.alerts);
    Assert.True(save.Load("TutorialModel", out TutorialModel tutorialsBack));
    Assert.Equal(new[] { 3, 5 }, tutorialsBack.tutorial);
    Assert.True(save.Load("ResourceModel", out ResourceModel resourcesBack));
    Assert.Equal(new KeyValuePair<string, int>("money", 50), resourcesBack.reward);
  }

  [Fact]
  public void SavedValueKeepsExtremeDatesAndResetsWithThePrefs() {
    // The value is built with MaxValue as its default under the key Date, and with nothing saved
    // it reads that default.
    Assets.Source.SaveController.SavedValue<DateTime> date = new Assets.Source.SaveController.SavedValue<DateTime>(DateTime.MaxValue, "Date");
    Assert.Equal(DateTime.MaxValue, date.Value);
    DateTime now = DateTime.UtcNow;
    date.Value = now;
    // A new SavedValue with the same key reads what the first one stored, so the value lives in
    // the prefs and not in the object.
    Assert.Equal(now, new Assets.Source.SaveController.SavedValue<DateTime>(DateTime.MaxValue, "Date").Value);
    date.Value = DateTime.MaxValue;
    Assert.Equal(DateTime.MaxValue, date.Value);
    UnityEngine.PlayerPrefs.DeleteAll();
    // Once the prefs are deleted, a new SavedValue falls back to its default.
    Assert.Equal(DateTime.MaxValue, new Assets.Source.SaveController.SavedValue<DateTime>(DateTime.MaxValue, "Date").Value);
  }
}
