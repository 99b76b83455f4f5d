/*
 * Adds fuel over time and reports how long until the next unit. The stored last-refuel time is
 * advanced one period at a time, adding one fuel per period until the tank is full. Init loads the
 * refuel period and fullness, then subscribes so that equipping a transport or changing fuel
 * recomputes them.
 */
using System;
using Assets.Source.SaveController;

public class RefuelController : IRefuelData, IRefuelListener, IRefuelCommand
{
    /// <summary>
    /// DateTime.MaxValue is a marker meaning "full, no countdown running"; GetTimeLeft clamps it to
    /// the current time once fuel is below capacity.
    /// </summary>
    private readonly SavedValue<DateTime> lastRefuelDate = new SavedValue<DateTime>(DateTime.MaxValue, "RefuelController.LastRefuelDate");

    /// <summary>
    /// Stays TimeSpan.MinValue until SetRestoreDuration runs during Init.
    /// </summary>
    private TimeSpan restoreDuration = TimeSpan.MinValue;

    private bool capacityIsFull;

    [Inject]
    public ITransportData TransportData { get; set; }
    [Inject]
    public IConfigData ConfigData { get; set; }
    [Inject]
    public IPlayerData PlayerData { get; set; }


    [Inject]
    public ITransportListener TransportListener { get; set; }
    [Inject]
    public IPlayerListener PlayerListener { get; set; }

    [Inject]
    public IPlayerCommand PlayerCommand { get; set; }


    public TimeSpan GetTimeLeft()
    {
        if (capacityIsFull) { return TimeSpan.Zero; }
        if (lastRefuelDate.Value > DateTime.UtcNow) { lastRefuelDate.Value = DateTime.UtcNow; }
        var temp = DateTime.UtcNow - lastRefuelDate.Value;
        // Example: with a 10-minute period and 25 minutes elapsed, two fuel are added, the stored
        // time moves forward 20 minutes, and 5 minutes is returned. The strict > means exactly one
        // full period is not paid out yet. The loop stops early only when capacityIsFull changes,
        // which happens only through SetCapacity, called here via OnFuel.
        while (temp > restoreDuration && !capacityIsFull) {
            temp -= restoreDuration;
            lastRefuelDate.Value += restoreDuration;
            PlayerCommand.AddFuel(1);
        }
        if (capacityIsFull) { return TimeSpan.Zero; }
        return restoreDuration - temp;
    }

    [PostConstruct]
    public void Init()
    {
        Load();
        Listen();
    }

    private void Load()
    {
        SetRestoreDuration();
        SetCapacity();
    }
    private void Listen()
    {
        TransportListener.onEquip += OnTransportEquip;
        PlayerListener.onFuel += OnFuel;
    }

    private void SetRestoreDuration()
    {
        var time = new TimeSpan(0, 0, ConfigData.GetRefuelInfo().RefuelRestoreRateMinutes(), 0);
        var transportID = TransportData.GetTransportID();
        // The configured minutes are divided by the transport's refuel value: 30 minutes with a
        // value of 3 gives 10 minutes per unit.
        restoreDuration = TimeSpan.FromTicks((long)(time.Ticks / TransportData.GetRefuel(transportID)));
    }
    private void SetCapacity()
    {
        capacityIsFull = PlayerData.GetFuel() >= TransportData.GetCapacity(TransportData.GetTransportID());
    }

    private void OnTransportEquip(IDataObject data)
    {
        SetRestoreDuration();
        SetCapacity();
    }

    private void OnFuel()
    {
        SetCapacity();
        if (capacityIsFull)
        {
            // Stops the countdown while full, so time spent full is not counted as elapsed later.
            lastRefuelDate.Value = DateTime.MaxValue;
        }
    }
}
