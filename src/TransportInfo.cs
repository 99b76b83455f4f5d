/*
 * Holds one transport definition read from JSON. It contains strings for id, title and assets,
 * integer level, price and capacity values, two float values and four integer effect values. Each
 * field is set once in the constructor and exposed through a read-only property, so an instance
 * does not change after it is built.
 */
using SimpleJSON;

public class TransportInfo
{
    private string id;
    private string title;
    private string icon;
    private string image;
    private int level;
    private int money;
    private int vimers;
    private int sell;
    private int capacity;
    private float consumption;
    private float refuel;
    private int damageEffect;
    private int durabilityEffect;
    private int healthEffect;
    private int moneyEffect;

    /// <summary>
    /// Strings come through Value and numbers through AsInt or AsFloat; each JSON member name
    /// matches its field name.
    /// </summary>
    public TransportInfo(JSONNode json)
    {
        this.id = json["id"].Value;
        this.title = json["title"].Value;
        this.icon = json["icon"].Value;
        this.image = json["image"].Value;
        this.level = json["level"].AsInt;
        this.money = json["money"].AsInt;
        this.vimers = json["vimers"].AsInt;
        this.sell = json["sell"].AsInt;
        this.capacity = json["capacity"].AsInt;
        // These two are the only values read with AsFloat, so fractional amounts in the JSON are
        // kept for them.
        this.consumption = json["consumption"].AsFloat;
        this.refuel = json["refuel"].AsFloat;
        this.damageEffect = json["damageEffect"].AsInt;
        this.durabilityEffect = json["durabilityEffect"].AsInt;
        this.healthEffect = json["healthEffect"].AsInt;
        this.moneyEffect = json["moneyEffect"].AsInt;
    }
    
    public string ID
    {
        get { return id; }
    }
    public string Title
    {
        get { return title; }
    }
    public string Icon
    {
        get { return icon; }
    }
    public string Image
    {
        get { return image; }
    }
    public int Level
    {
        get { return level; }
    }
    public int Money
    {
        get { return money; }
    }
    public int Vimers
    {
        get { return vimers; }
    }
    public int Sell
    {
        get { return sell; }
    }
    public int Capacity
    {
        get { return capacity; }
    }
    public float Consumption
    {
        get { return consumption; }
    }
    public float Refuel
    {
        get { return refuel; }
    }
    public int DamageEffect
    {
        get { return damageEffect; }
    }
    public int DurabilityEffect
    {
        get { return durabilityEffect; }
    }
    public int HealthEffect
    {
        get { return healthEffect; }
    }
    public int MoneyEffect
    {
        get { return moneyEffect; }
    }
}
