/*
 * Serializable records of progress for each mission, whose ID is fixed at construction, plus a
 * model that holds a current mission ID and missions keyed by string.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Mission {

  private string id;
  public string ID { get { return id; } }

  public int skull;
  public int score;
  public bool pass;
  public bool complete;

  public Mission(string id) {
    this.id = id;
  }
}

[Serializable]
public class MissionModel {
  public string missionID;
  public Dictionary<string, Mission> missions;
  
  public MissionModel() {
    missions = new Dictionary<string, Mission>();
  }
}
