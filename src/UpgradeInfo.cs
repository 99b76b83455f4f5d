/*
 * Holds one upgrade entry read from JSON: step, level and the health, armor and damage values. All
 * are integers set once in the constructor and exposed read-only.
 */
using SimpleJSON;

public class UpgradeInfo
{
    private int step;
    private int level;
    private int health;
    private int armor;
    private int damage;
    
    public UpgradeInfo(JSONNode json)
    {
        this.step = json["step"].AsInt;
        this.level = json["level"].AsInt;
        this.health = json["health"].AsInt;
        this.armor = json["armor"].AsInt;
        this.damage = json["damage"].AsInt;
    }
  
    public int Step
    {
        get { return step; }
    }
    
    public int Level
    {
        get { return level; }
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
}
