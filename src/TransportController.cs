/*
 * Keeps the player's owned, equipped and newly unlocked transports in a saved TransportModel, and
 * reads static transport attributes from the config data on every lookup. PostConstruct loads the
 * model through the save command, or builds one that owns and equips the default transport from
 * the equipment config, then subscribes to player level changes. Buy, Sell, Equip, Unequip,
 * ViewNew and the level handler change the model, save it and raise their events, and Buy goes on
 * into Equip. The model must be loaded before any member other than the config lookups is used.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;

public class TransportController : ITransportData, ITransportCommand, ITransportListener
{
	
	/// <summary>
	/// Save slot key used both to load and to save the model.
	/// </summary>
	private const  string TransportModel = "TransportModel";
	private TransportModel transportModel;

    [Inject]
    public IConfigData ConfigData { get; set; }

    [Inject]
    public ISpriteData SpriteData { get; set; }

    [Inject]
	public IPlayerData PlayerData { get; set; }

    [Inject]
    public ILocalizationData LocalizationData { get; set; }

    [Inject]
	public ISaveCommand SaveCommand { get; set; }

	[Inject]
	public IPlayerCommand PlayerCommand { get; set; }

	[Inject]
	public IPlayerListener PlayerListener { get; set; }

    /// <summary>
    /// Each event starts with an empty delegate, so raising it when nothing else has subscribed
    /// does not throw.
    /// </summary>
    public event DataEvent onBuy = delegate(IDataObject data) { };
    public event DataEvent onSell = delegate(IDataObject data) { };
    public event DataEvent onEquip = delegate(IDataObject data) { };
    public event DataEvent onUnequip = delegate(IDataObject data) { };
    public event DataEvent onUnlock = delegate(IDataObject data) { };
    public event DataEvent onViewNew = delegate(IDataObject data) { };
    public event GameDelegate onView = delegate() { };

    public string GetTitle(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        return LocalizationData.GetLocalizedString(transportInfo.Title);
    }

    public Sprite GetIcon(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        return SpriteData[transportInfo.Icon];
    }

    public Sprite GetImage(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        return SpriteData[transportInfo.Image];
    }

    public int GetMoney(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        return transportInfo.Money;
    }

    public int GetVimers(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        return transportInfo.Vimers;
    }

    public int GetSell(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        return transportInfo.Sell;
    }

    public int GetLevel(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        return transportInfo.Level;
    }

    public int GetCapacity(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        return transportInfo.Capacity;
    }

    public float GetConsumption(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        return transportInfo.Consumption;
    }

    public float GetRefuel(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        return transportInfo.Refuel;
    }

    public string GetTransportID()
    {
        return transportModel.transportID;
    }

    public string GetLastViewedID()
    {
        return transportModel.lastViewedTransportID;
    }

    public List<string> GetTransportIDs()
    {
        // Returns a copy, so a caller that changes the list does not change the model.
        return new List<string>(transportModel.transportIDs);
    }

    /// <summary>
    /// Lists every configured transport except the default from the equipment config, in config
    /// order, whether it is owned or not.
    /// </summary>
    public List<string> GetAllTransportIDs()
    {
        List<string> copies = new List<string>();

        TransportInfo[] transports = ConfigData.GetTransports();

        foreach(var transportInfo in transports)
        {
            string transportID = transportInfo.ID;
            bool isDefault = CheckDefault(transportID);
            if(isDefault) continue;
            copies.Add(transportID);
        }

        return copies;
    }
        
    public bool CheckLevel(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
		int playerLevel = PlayerData.GetLevel();
		int transportLevel = transportInfo.Level;
		// The requirement is inclusive: a level-3 transport passes for a player at level 3 or
		// higher.
		return playerLevel >= transportLevel;
    }

    public bool CheckMoney(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        int playerMoney = PlayerData.GetMoney();
        int transportMoney = transportInfo.Money;
        return playerMoney >= transportMoney;
    }

    public bool CheckVimers(string transportID)
    {
        var transportInfo = ConfigData.GetTransport(transportID);
        int playerVimers = PlayerData.GetVimers();
        int transportVimers = transportInfo.Vimers;
        return playerVimers >= transportVimers;
    }

    public bool CheckDefault(string transportID)
    {
        var equipmentInfo = ConfigData.GetEquipment();
        return equipmentInfo.Transport == transportID;
    }
    
    public bool CheckOwned(string transportID)
    {
        return transportModel.transportIDs.Contains(transportID);
    }

    public bool CheckEquip(string transportID)
    {
        return transportModel.transportID == transportID;
    }

    /// <summary>
    /// Unlike CheckLevel this needs an exact match: a level-3 transport counts as unlocking only
    /// while the player is at level 3, not at level 4.
    /// </summary>
    public bool CheckUnlock(string transportID)
    {
        int playerLevel = PlayerData.GetLevel();
        int transportLevel = GetLevel(transportID);
        return playerLevel == transportLevel;
    }

    public bool HasNew()
    {
        return transportModel.unlockIDs.Count > 0;
    }

    public bool CheckNew(string transportID)
    {
        return transportModel.unlockIDs.Contains(transportID);
    }

    /// <summary>
    /// All four checks must pass; an owned ID, a level too low, or too little money or vimers makes
    /// the call return without doing anything.
    /// </summary>
    public void Buy(string transportID)
    {
        bool isOwned = CheckOwned(transportID);
        bool hasLevel = CheckLevel(transportID);
        bool hasMoney = CheckMoney(transportID);
        bool hasVimers = CheckVimers(transportID);

        if (!isOwned && hasLevel && hasMoney && hasVimers)
        {
            // The model is saved with the new ID before the money and vimers costs are taken
            // through the player command.
            transportModel.transportIDs.Add(transportID);
            Save();
            
            var transportInfo = ConfigData.GetTransport(transportID);
            PlayerCommand.RemoveMoney(transportInfo.Money);
            PlayerCommand.RemoveVimers(transportInfo.Vimers);

            var data = new DataObject();
            data.PutString("transportID", transportID);

            onBuy(data);

            // A new purchase is equipped at once, so a buy raises onBuy, then onUnequip for the
            // previous transport, then onEquip.
            Equip(transportID);
        }
    }

    /// <summary>
    /// The equipped transport and the default cannot be sold; a sale pays the configured Sell
    /// value, not the price that was paid.
    /// </summary>
    public void Sell(string transportID)
    {
        bool isOwned = CheckOwned(transportID);
        bool isEquipped = CheckEquip(transportID);
        bool isDefault = CheckDefault(transportID);

        if (isOwned && !isEquipped && !isDefault)
        {
            transportModel.transportIDs.Remove(transportID);
            Save();
            
            var transportInfo = ConfigData.GetTransport(transportID);
            PlayerCommand.AddMoney(transportInfo.Sell);
            
            var data = new DataObject();
            data.PutString("transportID", transportID);


            if(onSell != null)
                onSell(data);
        }
    }

    /// <summary>
    /// Does nothing for an ID that is not owned or is already equipped. The order is: remove the
    /// old transport's stats, announce it, switch the ID, add the new stats, announce, then save
    /// once. AddStats and RemoveStats have empty bodies, so only the events and the saved ID
    /// change.
    /// </summary>
    public void Equip(string transportID)
    {
        bool isOwned = CheckOwned(transportID);
        bool isEquipped = CheckEquip(transportID);

        if (isOwned && !isEquipped)
        {
            RemoveStats(transportModel.transportID);

            var removeData = new DataObject();
            // onUnequip carries the ID of the transport being replaced.
            removeData.PutString("transportID", transportModel.transportID);

            if(onUnequip != null)
                onUnequip(removeData);

            transportModel.transportID = transportID;

            AddStats(transportID);

            var addData = new DataObject();
            addData.PutString("transportID", transportID);

            if(onEquip != null)
                onEquip(addData);

            Save();
        }
    }

    /// <summary>
    /// Falls back to the default from the equipment config. If the default itself is equipped, it
    /// is unequipped and equipped again, and both events are raised.
    /// </summary>
    public void Unequip(string transportID)
    {
        bool isOwned = CheckOwned(transportID);
        bool isEquipped = CheckEquip(transportID);

        if (isOwned && isEquipped)
        {
            RemoveStats(transportID);

            var removeData = new DataObject();
            removeData.PutString("transportID", transportID);

            onUnequip(removeData);

            transportModel.transportID = GetDefault();

            AddStats(transportModel.transportID);

            var addData = new DataObject();
            addData.PutString("transportID", transportModel.transportID);

            onEquip(addData);

            Save();
        }
    }

    /// <summary>
    /// Removes one ID from the new list. onViewNew carries no data, so listeners have to ask HasNew
    /// or CheckNew.
    /// </summary>
    public void ViewNew(string transportID)
    {
        bool isUnlocked = transportModel.unlockIDs.Contains(transportID);

        if (isUnlocked)
        {
            transportModel.unlockIDs.Remove(transportID);
            Save();
            onViewNew(DataObject.Empty);
        }
    }

    /// <summary>
    /// Not saved here; the value is stored only when a later call saves the model.
    /// </summary>
    public void View(string transportID)
    {
        transportModel.lastViewedTransportID = transportID;
        onView();
    }

    [PostConstruct]
	public void PostConstruct ()
	{
		Load ();
		Listen ();
	}
	
	/// <summary>
	/// SaveCommand.Load fills transportModel through the out argument. If nothing is loaded, the
	/// default becomes both owned and equipped, which Sell's and Unequip's default handling relies
	/// on.
	/// </summary>
	private void Load ()
	{
		bool hasLoaded = SaveCommand.Load (TransportModel, out transportModel);
		
		if (!hasLoaded) 
		{
			var equipmentInfo = ConfigData.GetEquipment ();
			transportModel = new TransportModel ();
			transportModel.transportID = equipmentInfo.Transport;
			transportModel.transportIDs.Add (equipmentInfo.Transport);
			Save ();
		}
	}

	private void Save ()
	{
		SaveCommand.Save (TransportModel, transportModel);
	}
	
	private void Listen ()
	{
		PlayerListener.onLevel += OnLevelChange;
	}

	/// <summary>
	/// Marks as new each non-default transport whose level equals the new player level. A jump from
	/// level 2 to 4 marks only level-4 transports. The model is saved and onUnlock raised once, and
	/// only if at least one ID was added.
	/// </summary>
	private void OnLevelChange ()
	{
		int playerLevel = PlayerData.GetLevel ();
		List<string> transportIDs = GetAllTransportIDs();
		bool isMessageNeeded = false;

		foreach (var transportID in transportIDs) 
		{
			int transportLevel = GetLevel (transportID);
			if (playerLevel == transportLevel) 
			{
				transportModel.unlockIDs.Add(transportID);
				isMessageNeeded = true;
			}
		}

		if (isMessageNeeded)
		{
			Save ();
			onUnlock(DataObject.Empty);
		}
	}

	private string GetDefault()
	{
		var equipmentInfo = ConfigData.GetEquipment();
		return equipmentInfo.Transport;
	}

	/// <summary>
	/// Empty body; Equip and Unequip call this and RemoveStats on every swap.
	/// </summary>
	private void AddStats(string transportID)
	{
	}

	private void RemoveStats(string transportID)
	{
	}

}
