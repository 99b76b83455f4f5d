/*
 * Serializable save record of free points, partial stat points, current stat levels and the levels
 * already applied to the player.
 */
using System;

[Serializable]
public class UpgradeModel
{
    public int points;
    public int healthPoints;
    public int armorPoints;
    public int damagePoints;
    public int healthLevel;
    public int armorLevel;
    public int damageLevel;
    public int lastHealthLevel;
    public int lastArmorLevel;
    public int lastDamageLevel;
}
