/*
 * A serializable container for a set of player resources. Each count has a paired "last" field,
 * and there is an experience range, a reward pair, item and turn dictionaries, and mission IDs.
 * The constructor creates every collection so none starts null, while reward keeps its default
 * pair.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class ResourceModel
{
    public float multiplier;

    public int health;
    public int durability;
    public int damage;

    public int money;
    public int vimers;
    public int fuel;
    public int chest;

    public int lastHealth;
    public int lastDurability;
    public int lastDamage;

    public int lastMoney;
    public int lastVimers;
    public int lastFuel;
    public int lastChest;

    public int minExp;
    public int maxExp;
    public int exp;

    public int skull;

    /// <summary>
    /// Never set by the constructor, so it starts with a null key and a value of 0.
    /// </summary>
    public KeyValuePair<string, int> reward;
    public Dictionary<string, int> items;
    public Dictionary<string, int> lastItems;

    public Dictionary<string, int> turns;

    public List<string> missionIDs;

    public ResourceModel()
    {
        items = new Dictionary<string, int>();
        lastItems = new Dictionary<string, int>();
        turns = new Dictionary<string, int>();
        missionIDs = new List<string>();
    }
}
