/*
 * Holds one unit definition read from JSON: identity strings, integer stats and a map of named
 * events. The stats are fixed after construction. The public events field is filled by LoadEvents
 * with one UnitEvent per member of the "events" object.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;

public class UnitInfo
{
    private string id;
    private string name;
    private string file;
    private string type;
    private int health;
    private int armor;
    private int damage;
    private int durability;
    private int penetration;
    private int rate;
    private int delay;
    private int speed;
    private int size;

    public Dictionary<string, UnitEvent> events;

    public UnitInfo(JSONNode json)
    {
        this.id = json["id"].Value;
        this.name = json["name"].Value;
        this.file = json["file"].Value;
        this.type = json["type"].Value;
        this.health = json["health"].AsInt;
        this.armor = json["armor"].AsInt;
        this.damage = json["damage"].AsInt;
        this.durability = json["durability"].AsInt;
        this.penetration = json["penetration"].AsInt;
        this.rate = json["rate"].AsInt;
        this.delay = json["delay"].AsInt;
        this.speed = json["speed"].AsInt;
        this.size = json["size"].AsInt;
        LoadEvents(json);
    }

    public string Id
    {
        get { return id; }
    }
    public string Name
    {
        get { return name; }
    }
    public string File
    {
        get { return file; }
    }
    public string Type
    {
        get { return type; }
    }
    public int Health
    {
        get { return health; }
    }
    public int Armor
    {
        get { return armor; }
    }
    public int Damage
    {
        get { return damage; }
    }
    public int Durability
    {
        get { return durability; }
    }
    public int Penetration
    {
        get { return penetration; }
    }
    public int Rate
    {
        get { return rate; }
    }
    public int Delay
    {
        get { return delay; }
    }
    public int Speed
    {
        get { return speed; }
    }
    public int Size
    {
        get { return size; }
    }

    private void LoadEvents(JSONNode json)
    {
        // Allocated before the null check, so events is non-null after construction. A unit whose
        // "events" member is not an object gets an empty map.
        events = new Dictionary<string, UnitEvent>();
        JSONClass eventsNode = json["events"].AsObject;
        if (eventsNode == null)
        {
            return;
        }
        foreach (KeyValuePair<string, JSONNode> pair in eventsNode)
        {
            // Keys are the member names of the events object: {"events":{"k":{...}}} gives
            // events["k"].
            events[pair.Key] = new UnitEvent(pair.Value);
        }
    }
}
