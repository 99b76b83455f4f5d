/*
 * Read-only chest state: ChestCount, plus an ID, count, frequency, title, icon and type under Last
 * names.
 */
using UnityEngine;

public interface IChestData
{
    string LastID { get; }
    int LastCount { get; }
    int LastFrequency { get; }
    string LastTitle { get; }
    Sprite LastIcon { get; }
    int ChestCount { get; }

    ChestController.ChestType LastChestType { get; }
}
