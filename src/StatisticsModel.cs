/*
 * Counts how often each mission ID was started, failed and completed, with each kind in its own
 * dictionary behind paired increment and read methods. It also carries a mission limit and a
 * revive counter as plain fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class StatisticsModel {
	public int missionLimit;
	public int reviveUsedCounter;
	private Dictionary<string, int> missionStartCounter;
	private Dictionary<string, int> missionFailCounter;
	private Dictionary<string, int> missionCompleteCounter;

	public StatisticsModel() {
		missionStartCounter = new Dictionary<string, int>();
		missionFailCounter = new Dictionary<string, int>();
		missionCompleteCounter = new Dictionary<string, int>();
	}

	public void IncMissionStartCounter(string missionID) {
		IncMissionCounter(missionID, missionStartCounter);
	}

	public void IncMissionFailCounter(string missionID) {
		IncMissionCounter(missionID, missionFailCounter);
	}

	public void IncMissionCompleteCounter(string missionID) {
		IncMissionCounter(missionID, missionCompleteCounter);
	}

	public int GetMissionStartCounter(string missionID) {
		return GetMissionCounter(missionID, missionStartCounter);
	}

	public int GetMissionFailCounter(string missionID) {
		return GetMissionCounter(missionID, missionFailCounter);
	}

	public int GetMissionCompleteCounter(string missionID) {
		return GetMissionCounter(missionID, missionCompleteCounter);
	}

	/// <summary>
	/// A first increment stores 1, so two starts of one mission read back 2.
	/// </summary>
	private void IncMissionCounter(string missionID, Dictionary<string, int> dict) {
		if (dict.ContainsKey(missionID)) {
			dict[missionID] += 1;
		} else {
			dict[missionID] = 1;
		}
	}

	/// <summary>
	/// An unknown ID reads as 0 without adding a key.
	/// </summary>
	private int GetMissionCounter(string missionID, Dictionary<string, int> dict) {
		if (dict.ContainsKey(missionID)) {
			return dict[missionID];
		}

		return 0;
	}
}
