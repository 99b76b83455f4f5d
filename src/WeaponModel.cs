/*
 * Serializable save record of the equipped and last viewed weapon IDs, the owned IDs, and newly
 * unlocked IDs awaiting viewing.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class WeaponModel
{
    public string weaponID;
    public string lastViewedWeaponID;
    public List<string> weaponIDs;
    public List<string> unlockIDs;

    public WeaponModel()
    {
        weaponIDs = new List<string>();
        unlockIDs = new List<string>();
    }
}
