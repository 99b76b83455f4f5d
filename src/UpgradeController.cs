/*
 * Tracks upgrade progress for three player stats, health, armor and damage, and applies it to the
 * player. Free points arrive through AddPoints, mostly from the player level event. AddHealthPoint
 * and its siblings move one free point into a stat, and once that stat holds Step points the
 * matching level method turns them into a level. Levels above the last saved level are pending:
 * SavePoints pushes their summed value to the player through PlayerCommand and marks them applied,
 * while ClearPoints refunds them and any partial stat points back to the free pool. Changes
 * persist the shared UpgradeModel through SaveCommand and raise the matching event.
 */
using UnityEngine;

public class UpgradeController : IUpgradeData, IUpgradeCommand, IUpgradeListener
{
    private const string UpgradeModel = "UpgradeModel";

    private UpgradeModel upgradeModel;

    /// <summary>
    /// Each backing delegate starts as a no-op lambda, so events are raised without a null check.
    /// Subscribers added and removed through the accessors below never remove that private lambda,
    /// so the field never becomes null.
    /// </summary>
    private GameDelegate onPointsEvent = () => { };
    private GameDelegate onSaveEvent = () => { };
    private GameDelegate onClearEvent = () => { };
    private GameDelegate onHealthLevelEvent = () => { };
    private GameDelegate onArmorLevelEvent = () => { };
    private GameDelegate onDamageLevelEvent = () => { };

    public event GameDelegate onPoints
    {
        add
        {
            onPointsEvent += value;
        }
        remove
        {
            onPointsEvent -= value;
        }
    }

    public event GameDelegate onSave
    {
        add
        {
            onSaveEvent += value;
        }
        remove
        {
            onSaveEvent -= value;
        }
    }

    public event GameDelegate onClear
    {
        add
        {
            onClearEvent += value;
        }
        remove
        {
            onClearEvent -= value;
        }
    }

    public event GameDelegate onHealthLevel
    {
        add
        {
            onHealthLevelEvent += value;
        }
        remove
        {
            onHealthLevelEvent -= value;
        }
    }

    public event GameDelegate onArmorLevel
    {
        add
        {
            onArmorLevelEvent += value;
        }
        remove
        {
            onArmorLevelEvent -= value;
        }
    }

    public event GameDelegate onDamageLevel
    {
        add
        {
            onDamageLevelEvent += value;
        }
        remove
        {
            onDamageLevelEvent -= value;
        }
    }

    /// <summary>
    /// These dependencies are set through the Inject attribute. upgradeModel stays null until
    /// PostConstruct calls Load, so reading the model before that throws NullReferenceException.
    /// </summary>
    [Inject]
    public IConfigData ConfigData { get; set; }
    [Inject]
    public ISaveCommand SaveCommand { get; set; }
    [Inject]
    public IPlayerCommand PlayerCommand { get; set; }
    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    public int GetPoints()
    {
        return upgradeModel.points;
    }

    /// <summary>
    /// Per-stat counts are partial progress toward the next level; the level methods reduce them
    /// modulo Step once they reach Step.
    /// </summary>
    public int GetHealthPoints()
    {
        return upgradeModel.healthPoints;
    }

    public int GetArmorPoints()
    {
        return upgradeModel.armorPoints;
    }

    public int GetDamagePoints()
    {
        return upgradeModel.damagePoints;
    }

    /// <summary>
    /// Current levels include pending ones that SavePoints has not yet applied to the player.
    /// </summary>
    public int GetHealthLevel()
    {
        return upgradeModel.healthLevel;
    }

    public int GetArmorLevel()
    {
        return upgradeModel.armorLevel;
    }

    public int GetDamageLevel()
    {
        return upgradeModel.damageLevel;
    }

    /// <summary>
    /// Sums level * step for each pending level, from lastHealthLevel + 1 up to healthLevel.
    /// Example: last level 2, current 4 and step 5 give 3*5 + 4*5 = 35. When no level is pending
    /// the loop never runs and the result is 0.
    /// </summary>
    public int GetHealthValue()
    {
        var healthLevel = GetHealthLevel();
        var healthStep = GetHealthStep();
        var healthValue = 0;

        for (int level = upgradeModel.lastHealthLevel + 1; level <= healthLevel; level++)
        {
            healthValue += level * healthStep;
        }

        return healthValue;
    }

    /// <summary>
    /// Same sum as GetHealthValue, over the pending armor levels with the armor step.
    /// </summary>
    public int GetArmorValue()
    {
        var armorLevel = GetArmorLevel();
        var armorStep = GetArmorStep();
        var armorValue = 0;

        for (int level = upgradeModel.lastArmorLevel + 1; level <= armorLevel; level++)
        {
            armorValue += level * armorStep;
        }

        return armorValue;
    }

    /// <summary>
    /// Same sum over the pending damage levels with the damage step.
    /// </summary>
    public int GetDamageValue()
    {
        var damageLevel = GetDamageLevel();
        var damageStep = GetDamageStep();
        var damageValue = 0;

        for (int level = upgradeModel.lastDamageLevel + 1; level <= damageLevel; level++)
        {
            damageValue += level * damageStep;
        }

        return damageValue;
    }

    /// <summary>
    /// Value the next health level would add, which is the term the GetHealthValue loop adds for
    /// level healthLevel + 1. Example: level 2 with step 5 gives 15.
    /// </summary>
    public int GetUpgradeHealthValue()
    {
        var healthLevel = GetHealthLevel();
        var healthStep = GetHealthStep();

        return (healthLevel + 1) * healthStep;
    }

    public int GetUpgradeArmorValue()
    {
        var armorLevel = GetArmorLevel();
        var armorStep = GetArmorStep();

        return (armorLevel + 1) * armorStep;
    }

    public int GetUpgradeDamageValue()
    {
        var damageLevel = GetDamageLevel();
        var damageStep = GetDamageStep();

        return (damageLevel + 1) * damageStep;
    }

    /// <summary>
    /// Per-level multipliers for each stat come from the upgrade config; they are separate from the
    /// private GetStep, which is how many stat points one level costs.
    /// </summary>
    public int GetHealthStep()
    {
        var upgrade = ConfigData.GetUpgrade();

        return upgrade.Health;
    }

    public int GetArmorStep()
    {
        var upgrade = ConfigData.GetUpgrade();

        return upgrade.Armor;
    }

    public int GetDamageStep()
    {
        var upgrade = ConfigData.GetUpgrade();

        return upgrade.Damage;
    }

    /// <summary>
    /// CheckPoints gates spending a free point; the other three report whether a stat holds any
    /// partial progress.
    /// </summary>
    public bool CheckPoints()
    {
        return upgradeModel.points > 0;
    }

    public bool CheckHealthPoints()
    {
        return upgradeModel.healthPoints > 0;
    }

    public bool CheckArmorPoints()
    {
        return upgradeModel.armorPoints > 0;
    }

    public bool CheckDamagePoints()
    {
        return upgradeModel.damagePoints > 0;
    }

    /// <summary>
    /// True once a stat has collected Step points, which is when AddHealthLevel raises its level.
    /// </summary>
    public bool CheckHealthLevel()
    {
        var step = GetStep();
        var healthPoints = GetHealthPoints();

        return healthPoints >= step;
    }

    public bool CheckArmorLevel()
    {
        var step = GetStep();
        var armorPoints = GetArmorPoints();

        return armorPoints >= step;
    }

    public bool CheckDamageLevel()
    {
        var step = GetStep();
        var damagePoints = GetDamagePoints();

        return damagePoints >= step;
    }

    /// <summary>
    /// Spends one free point on health when one is available, then tries a level-up. AddHealthLevel
    /// runs even when no point was spent and does nothing unless health points reached Step.
    /// Example with step 3: the third accepted point makes healthPoints 3, the level rises by 1 and
    /// healthPoints becomes 0.
    /// </summary>
    public void AddHealthPoint()
    {
        var canAddHealthPoint = CheckPoints();

        if (canAddHealthPoint == true)
        {
            // RemovePoints clamps at zero, saves and raises onPoints; onPoints is raised again
            // after the stat count changes so listeners see both values updated.
            RemovePoints(1);
            upgradeModel.healthPoints += 1;
            onPointsEvent();
        }

        AddHealthLevel();
    }

    /// <summary>
    /// Same flow as AddHealthPoint, for armor.
    /// </summary>
    public void AddArmorPoint()
    {
        var canAddArmorPoint = CheckPoints();

        if (canAddArmorPoint == true)
        {
            RemovePoints(1);
            upgradeModel.armorPoints += 1;
            onPointsEvent();
        }

        AddArmorLevel();
    }

    /// <summary>
    /// Same flow as AddHealthPoint, for damage.
    /// </summary>
    public void AddDamagePoint()
    {
        var canAddDamagePoint = CheckPoints();

        if (canAddDamagePoint == true)
        {
            RemovePoints(1);
            upgradeModel.damagePoints += 1;
            onPointsEvent();
        }

        AddDamageLevel();
    }

    /// <summary>
    /// Keeps only the remainder beyond Step and raises the level by one; because points arrive one
    /// at a time, the remainder is 0.
    /// </summary>
    public void AddHealthLevel()
    {
        var healthLevel = CheckHealthLevel();

        if (healthLevel == true)
        {
            var step = GetStep();
            var healthPoints = GetHealthPoints();

            upgradeModel.healthPoints = healthPoints % step;
            upgradeModel.healthLevel += 1;
            onHealthLevelEvent();
        }
    }

    public void AddArmorLevel()
    {
        var armorLevel = CheckArmorLevel();

        if (armorLevel == true)
        {
            var step = GetStep();
            var armorPoints = GetArmorPoints();

            upgradeModel.armorPoints = armorPoints % step;
            upgradeModel.armorLevel += 1;
            onArmorLevelEvent();
        }
    }

    public void AddDamageLevel()
    {
        var damageLevel = CheckDamageLevel();

        if (damageLevel == true)
        {
            var step = GetStep();
            var damagePoints = GetDamagePoints();

            upgradeModel.damagePoints = damagePoints % step;
            upgradeModel.damageLevel += 1;
            onDamageLevelEvent();
        }
    }

    /// <summary>
    /// The result is clamped at 0, so a negative value can shrink the pool but never below zero.
    /// Each call saves and raises onPoints.
    /// </summary>
    public void AddPoints(int value)
    {
        var points = upgradeModel.points + value;
        upgradeModel.points = Mathf.Max(0, points);
        Save();
        onPointsEvent();
    }

    /// <summary>
    /// Example: 2 points minus 5 leaves 0, not -3.
    /// </summary>
    public void RemovePoints(int value)
    {
        var points = upgradeModel.points - value;
        upgradeModel.points = Mathf.Max(0, points);
        Save();
        onPointsEvent();
    }

    /// <summary>
    /// Values must be computed before the last levels are updated, because the sums run from
    /// lastLevel + 1; copying the levels first would make every sum 0. Afterwards the current
    /// levels count as applied, and ClearPoints can no longer refund them.
    /// </summary>
    public void SavePoints()
    {
        var healthValue = GetHealthValue();
        var armorValue = GetArmorValue();
        var damageValue = GetDamageValue();

        upgradeModel.lastHealthLevel = upgradeModel.healthLevel;
        upgradeModel.lastArmorLevel = upgradeModel.armorLevel;
        upgradeModel.lastDamageLevel = upgradeModel.damageLevel;

        // Only the pending increase is sent, since earlier levels were already added by previous
        // SavePoints calls.
        PlayerCommand.AddHealth(healthValue);
        PlayerCommand.AddArmor(armorValue);
        PlayerCommand.AddDamage(damageValue);

        Save();
        onSaveEvent();
    }

    /// <summary>
    /// Refunds each pending level at Step points apiece plus each stat's partial points, then rolls
    /// the levels back to the last applied ones. Example with step 3: health at last level 1,
    /// current level 3 and 2 partial points returns 2*3 + 2 = 8 points. The six AddPoints calls
    /// each save and raise onPoints before the final Save and onClear.
    /// </summary>
    public void ClearPoints()
    {
        var step = GetStep();
        var healthLevel = GetHealthLevel();
        var armorLevel = GetArmorLevel();
        var damageLevel = GetDamageLevel();
        var healthPoints = GetHealthPoints();
        var armorPoints = GetArmorPoints();
        var damagePoints = GetDamagePoints();

        AddPoints((healthLevel - upgradeModel.lastHealthLevel) * step);
        AddPoints((armorLevel - upgradeModel.lastArmorLevel) * step);
        AddPoints((damageLevel - upgradeModel.lastDamageLevel) * step);

        AddPoints(healthPoints);
        AddPoints(armorPoints);
        AddPoints(damagePoints);

        upgradeModel.healthLevel = upgradeModel.lastHealthLevel;
        upgradeModel.armorLevel = upgradeModel.lastArmorLevel;
        upgradeModel.damageLevel = upgradeModel.lastDamageLevel;

        upgradeModel.healthPoints = 0;
        upgradeModel.armorPoints = 0;
        upgradeModel.damagePoints = 0;

        Save();
        onClearEvent();
    }

    /// <summary>
    /// Load runs before Listen so a level event never reaches AddPoints while upgradeModel is null.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }

    /// <summary>
    /// SaveCommand.Load reports whether stored data exists under the key. If it does not, a fresh
    /// all-zero model replaces whatever the out parameter held and is saved at once.
    /// </summary>
    private void Load()
    {
        var got = SaveCommand.Load(UpgradeModel, out upgradeModel);

        if (got == false)
        {
            upgradeModel = new UpgradeModel();
            Save();
        }
    }

    private void Save()
    {
        SaveCommand.Save(UpgradeModel, upgradeModel);
    }

    private void Listen()
    {
        PlayerListener.onLevel += OnLevelChange;
    }

    /// <summary>
    /// Each player level event grants free points equal to the upgrade Level setting read from
    /// ConfigData, not the player's own level.
    /// </summary>
    public void OnLevelChange()
    {
        var playerLevel = GetLevel();
        AddPoints(playerLevel);
    }

    /// <summary>
    /// Number of stat points one level costs; it is also the refund per level in ClearPoints.
    /// </summary>
    private int GetStep()
    {
        var upgrade = ConfigData.GetUpgrade();

        return upgrade.Step;
    }

    private int GetLevel()
    {
        var upgrade = ConfigData.GetUpgrade();

        return upgrade.Level;
    }
}
