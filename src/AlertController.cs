/*
 * Keeps a saved list of menu alert states and displays them one at a time. PostConstruct loads the
 * saved AlertModel, or creates and saves a new one, then subscribes to level, chest, unlock and
 * prize events. Each handler may add a state to the front of the list, skipping duplicates, and
 * raises onAlert. Every change to the list is saved at once. DisplayAlert takes the newest state
 * and shows it through MenuCommand; when the list is empty, it clears the shop and garage flags
 * instead.
 */
using System;
using System.Collections.Generic;

public class AlertController : IAlertData, IAlertCommand, IAlertListener
{
    private const string AlertModel = "AlertModel";
    private AlertModel alertModel;

    event GameDelegate alert = delegate { };
    public event GameDelegate onAlert
    {
        add { alert += value; }
        remove { alert -= value; }
    }

    [Inject]
    public IPlayerData PlayerData { get; set; }

    [Inject]
    public IResourceData ResourceData { get; set; }

    [Inject]
    public ISaveCommand SaveCommand { get; set; }

    [Inject]
    public IMenuCommand MenuCommand { get; set; }

    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    [Inject]
    public IHelmetListener HelmetListener { get; set; }

    [Inject]
    public IWeaponListener WeaponListener { get; set; }

    [Inject]
    public IArmorListener ArmorListener { get; set; }

    [Inject]
    public ITransportListener TransportListener { get; set; }

    [Inject]
    public IChestListener ChestListener { get; set; }

    [Inject]
    public IResourceListener ResourceListener { get; set; }

    public bool HasAlert()
    {
        return alertModel.alerts.Count > 0;
    }

    public bool CheckShopAlert()
    {
        return alertModel.shopAlert;
    }

    public bool CheckGarageAlert()
    {
        return alertModel.garageAlert;
    }

    public void DisplayAlert()
    {
        // States are shown one per call, newest first. An empty list is the only case in which the
        // flags are reset.
        bool alert = HasAlert();
        if (alert)
        {
            MenuState state = GetState();
            MenuCommand.Display(state, false);
        }
        else
        {
            ClearAlert();
        }
    }

    public void ClearAlert()
    {
        alertModel.alerts.Clear();
        alertModel.garageAlert = false;
        alertModel.shopAlert = false;
        Save();
    }

    [PostConstruct]
    public void PostConstruct()
    {
        // Load must run before Listen so that no handler runs against a null model.
        Load();
        Listen();
    }

    private void Load()
    {
        bool load = SaveCommand.Load(AlertModel, out alertModel);
        if (!load)
        {
            // A failed load falls back to an empty model and saves it.
            alertModel = new AlertModel();
            Save();
        }
    }

    private void Save()
    {
        SaveCommand.Save<AlertModel>(AlertModel, alertModel);
    }

    private void Listen()
    {
        PlayerListener.onLevel += OnLevelChange;
        ResourceListener.onAllChests += OnAddChests;
        TransportListener.onUnlock += OnUnlockTransport;
        HelmetListener.onUnlock += OnUnlockEquipment;
        WeaponListener.onUnlock += OnUnlockEquipment;
        ArmorListener.onUnlock += OnUnlockEquipment;
        ResourceListener.onPrize += OnMissionPrize;
    }

    private void OnLevelChange()
    {
        ShopAlert();
        GarageAlert();
        LevelAlert();
    }

    private void OnMissionPrize()
    {
        RewardAlert();
    }

    private void OnAddChests()
    {
        ChestAlert();
    }

    private void OnUnlockTransport(IDataObject data)
    {
        TransportAlert();
    }

    private void OnUnlockEquipment(IDataObject data)
    {
        EquipmentAlert();
    }

    private void LevelAlert()
    {
        AddState(MenuState.LevelAlert);
        alert();
    }

    private void GarageAlert()
    {
        int level = PlayerData.GetLevel();

        // This fires only when the level is exactly 3. Setting garageAlert drops any pending
        // TransportAlert and blocks new ones until ClearAlert runs.
        if (level == 3)
        {
            alertModel.garageAlert = true;
            AddState(MenuState.GarageAlert);
            RemoveState(MenuState.TransportAlert);
            alert();
        }
    }

    private void ShopAlert()
    {
        int level = PlayerData.GetLevel();

        // At exactly level 2, shopAlert likewise drops a pending EquipmentAlert and blocks new
        // ones until cleared.
        if (level == 2)
        {
            alertModel.shopAlert = true;
            AddState(MenuState.ShopAlert);
            RemoveState(MenuState.EquipmentAlert);
            alert();
        }
    }

    private void ChestAlert()
    {
        AddState(MenuState.ChestAlert);
        alert();
    }

    private void EquipmentAlert()
    {
        bool shopAlert = CheckShopAlert();
        if (!shopAlert)
        {
            AddState(MenuState.EquipmentAlert);
            alert();
        }
    }

    private void TransportAlert()
    {
        bool garageAlert = CheckGarageAlert();
        if (!garageAlert)
        {
            AddState(MenuState.TransportAlert);
            alert();
        }
    }

    private void RewardAlert()
    {
        string prize = ResourceData.GetPrizeType();

        // Prize types other than money and vimers add no state, but onAlert is still raised.
        switch (prize)
        {
            case "money":
                AddState(MenuState.MoneyReward);
                break;
            case "vimers":
                AddState(MenuState.VimersReward);
                break;
        }

        alert();
    }

    private MenuState GetState()
    {
        // The caller must ensure the list is not empty; DisplayAlert does this through HasAlert.
        MenuState state = alertModel.alerts.First.Value;
        alertModel.alerts.RemoveFirst();
        Save();
        return state;
    }

    private void AddState(MenuState state)
    {
        bool check = CheckState(state);
        if (!check)
        {
            // Adding at the front makes the latest alert the next one GetState returns.
            alertModel.alerts.AddFirst(state);
            Save();
        }
    }

    private void RemoveState(MenuState state)
    {
        alertModel.alerts.Remove(state);
        Save();
    }

    private bool CheckState(MenuState state)
    {
        return alertModel.alerts.Contains(state);
    }
}
