/*
 * Serializable armor state: the last viewed ID, the current ID, and two ID lists that are empty
 * rather than null when created.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ArmorModel
{
    public string lastViewedArmorID;
    public string armorID;
    public List<string> armorIDs;
    public List<string> unlockIDs;

    public ArmorModel()
    {
        armorIDs = new List<string>();
        unlockIDs = new List<string>();
    }
}
