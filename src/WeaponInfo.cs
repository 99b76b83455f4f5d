/*
 * Holds one weapon definition read from JSON: id, title and icon strings plus integer level,
 * price, damage, rate, penetration and four effect values. Each field is set once in the
 * constructor from the JSON member of the same name. It is exposed through a read-only property,
 * so an instance does not change after it is built.
 */
using SimpleJSON;

public class WeaponInfo
{
    private string id;
    private string title;
    private string icon;
    private int level;
    private int money;
    private int vimers;
    private int sell;
    private int damage;
    private int rate;
    private int penetration;
    private int damageEffect;
    private int durabilityEffect;
    private int healthEffect;
    private int moneyEffect;

    /// <summary>
    /// Every numeric member is read with AsInt, so unlike TransportInfo there are no float values
    /// here.
    /// </summary>
    public WeaponInfo(JSONNode json)
    {
        this.id = json["id"].Value;
        this.title = json["title"].Value;
        this.icon = json["icon"].Value;
        this.level = json["level"].AsInt;
        this.money = json["money"].AsInt;
        this.vimers = json["vimers"].AsInt;
        this.sell = json["sell"].AsInt;
        this.damage = json["damage"].AsInt;
        this.rate = json["rate"].AsInt;
        this.penetration = json["penetration"].AsInt;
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
    public int Damage
    {
        get { return damage; }
    }
    public int Rate
    {
        get { return rate; }
    }
    public int Penetration
    {
        get { return penetration; }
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
