/*
 * Plays the board's animations and side effects from the field actions that FieldData hands out. A
 * coroutine started at PostConstruct takes each pending action, waits the current `delay` unless
 * the action is forced, and then passes it to ExecuteAction. ExecuteAction hands the same action
 * to a chain of handlers: the visual ones move, spawn or retire pooled ItemViews, DelayAction sets
 * the wait before the next action, and the rest forward it to the sound, limit, loot, resource,
 * combat, wow, explode, tutorial and bonus-effect commands. Item views are tracked by instance ID
 * and taken from and returned to a pool. Clicks on slots reach Select, which requests a swap, and
 * the blocker keeps input off from a swap until the next Generate or a revive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;
using Assets.Source.BonusEffectController;

public class FieldView : View
{
  [Header("Blocker")]
  [SerializeField]
  private GameObject blocker;

  [Header("Spawns")]
  [SerializeField]
  private UISpawn[] spawns;

  [Header("Slots")]
  [SerializeField]
  private UISlot[] slots;

  [Header("Items")]
  [SerializeField]
  private ItemView itemPrefab;
  [SerializeField]
  private Transform itemContainer;
  [SerializeField]
  private int poolCapacity;

  /// <summary>
  /// Maps an item instance ID to the view now showing it. GenerateItem and SpawnItem overwrite
  /// entries, ClearField empties the map, and GetItem throws KeyNotFoundException for an ID that
  /// was never added.
  /// </summary>
  private Dictionary<int, ItemView> items;
  private PoolContainer<ItemView> pool;

  [Header("Speed")]
  [SerializeField]
  private float compressSpeed;
  [SerializeField]
  private float shiftSpeed;
  [SerializeField]
  private float spawnSpeed;

  [Header("Tip")]
  [SerializeField]
  private float tipDelay;

  /// <summary>
  /// Kept so Generate can stop the previous tip timer before starting a new one; otherwise each
  /// Generate would add another timer calling Tip.
  /// </summary>
  private IEnumerator tipRoutine;

  [SerializeField]
  private LootView lootView;

  #region Delays
  /// <summary>
  /// Fixed waits in seconds, applied by DelayAction as the pause before the next non-forced action.
  /// </summary>
  [Header("Delay")]
  [SerializeField]
  private float generateDuration;
  [SerializeField]
  private float tipDuration;
  [SerializeField]
  private float swapDuration;
  [SerializeField]
  private float pingpongDuration;
  [SerializeField]
  private float matchDuration;
  [SerializeField]
  private float compressDuration;
  [SerializeField]
  private float shiftDuration;
  [SerializeField]
  private float spawnDuration;
  [SerializeField]
  private float passDuration;
  [SerializeField]
  private float bonusDuration;
  [SerializeField]
  private float bonusTimeDuration;
  [SerializeField]
  private float successDuration;
  [SerializeField]
  private float failedDuration;
  [SerializeField]
  private float superBonusDuration;
  [SerializeField]
  private float enjoyBonusDuration;
  [SerializeField]
  private float stableDuration;
  [SerializeField]
  private float specialDuration;
  [SerializeField]
  private float fireDuration;
  [SerializeField]
  private float shuffleDuration;
  [SerializeField]
  private float destructDuration;
  [SerializeField]
  private float explodeDuration;
  [SerializeField]
  private float createDuration;
  [SerializeField]
  private float removeDuration;
  /// <summary>
  /// Delay passed to ItemView.Remove while the bonus phase has begun; outside it items are removed
  /// with zero delay.
  /// </summary>
  [SerializeField]
  private float removeIfBonusDelay;
  [SerializeField]
  private float rewardDuration;
  #endregion

  /// <summary>
  /// True after a valid first pick, whose position is held in `from`, until the second pick or a
  /// click off the board.
  /// </summary>
  private bool select;
  private Position from;
  private Position to;
  /// <summary>
  /// Wait before the next non-forced action, set by the last action that changes it. States that
  /// DelayAction does not list, such as Complete, leave it as it is, so they reuse the previous
  /// wait.
  /// </summary>
  private float delay;
  private Queue<IDataObject> actionQueue;
  /// <summary>
  /// Per-column count of items in the current Spawn or Special action; rebuilt by SpawnCount and
  /// read by GetSpawn.
  /// </summary>
  private int[] spawnCount;

  [Inject]
  public IGameData GameData { get; set; }
  [Inject]
  public IFieldData FieldData { get; set; }
  [Inject]
  public ICombatData CombatData { get; set; }
  [Inject]
  public ITutorialData TutorialData { get; set; }
  [Inject]
  public IFieldCommand FieldCommand { get; set; }
  [Inject]
  public IResourceCommand ResourceCommand { get; set; }
  [Inject]
  public IWowCommand WowCommand { get; set; }
  [Inject]
  public IExplodeCommand ExplodeCommand { get; set; }
  [Inject]
  public ICombatCommand CombatCommand { get; set; }
  [Inject]
  public ILimitCommand LimitCommand { get; set; }
  [Inject]
  public ITutorialCommand TutorialCommand { get; set; }
  [Inject]
  public ISoundCommand SoundCommand { get; set; }
  [Inject]
  public IGameListener GameListener { get; set; }
  [Inject]
  public IBonusEffectCommand BonusEffectCommand { get; set; }
  [Inject]
  public IBonusEffectData BonusEffectData { get; set; }
  
  /// <summary>
  /// Runs after the properties above are injected, so Load can already read FieldData when the
  /// coroutine starts.
  /// </summary>
  [PostConstruct]
  public void PostConstruct()
  {
    Load();
    Listen();
  }

  private void Load()
  {
    // data
    actionQueue = new Queue<IDataObject>();
    pool = new PoolContainer<ItemView>(itemPrefab, poolCapacity, itemContainer);
    items = new Dictionary<int, ItemView>();

    foreach (var slot in slots)
      slot.SetCallback(Select);

    // Runs for the lifetime of this behaviour; there is no code here that stops it.
    StartCoroutine(ActionRoutine());
  }

  #region Listeners
  private void Listen()
  {
    // Failed disables input, so a revive has to turn it back on here.
    GameListener.onRevive += OnReviveGame;
  }

  private void OnReviveGame()
  {
    EnableControl();
  }
  #endregion

  private IEnumerator ActionRoutine()
  {
    while (true)
    {
      // Drains every pending action before yielding to the next frame. Each wait uses the delay
      // set by the previous action: after Swap sets swapDuration, say 0.3 s, a following Match
      // waits 0.3 s. Forced actions skip the wait, so several can run in the same frame.
      while (FieldData.HasAction())
      {
        // cache action
        FieldAction fieldAction = FieldData.GetAction();

        // delay
        if (!fieldAction.Force)
          yield return new WaitForSeconds(delay);
        
        // handle action
        ExecuteAction(fieldAction);
      }
      
      // Polls once per frame while nothing is pending.
      yield return null;
    }
  }

  private IEnumerator TipRoutine()
  {
    float tipTime = 0;

    while (true)
    {
      bool hasTutorial = TutorialData.HasTutorial();
      bool hasAction = FieldData.HasAction() || CombatData.HasAction();
      // Any pending action or a running tutorial resets the idle time to zero. With tipDelay 5,
      // Tip is called after 5 s of continuous idle, and the count then starts again.
      tipTime = !hasAction && !hasTutorial ? tipTime + Time.deltaTime : 0;

      if (tipTime >= tipDelay)
      {
        FieldCommand.Tip();
        tipTime = 0;
      }

      yield return null;
    }

  }

  /// <summary>
  /// The order matters. FieldAction runs before DelayAction, so for Compress, Shift, Spawn and
  /// Special the delay computed from the animations is kept, because DelayAction leaves those
  /// states alone or only lengthens it. Destruct, Explode, Create and Remove can only lengthen the
  /// current delay.
  /// </summary>
  private void ExecuteAction(FieldAction fieldAction)
  {
    SoundAction(fieldAction);
    FieldAction(fieldAction);
    DelayAction(fieldAction);
    LimitAction(fieldAction);
    LootAction(fieldAction);
    CollectAction(fieldAction);
    SpecialAction(fieldAction);
    CombatAction(fieldAction);
    ControlAction(fieldAction);
    ExplodeAction(fieldAction);
    WowAction(fieldAction);
    DropAction(fieldAction);
    TutorialAction(fieldAction);
    BonusEffectAction(fieldAction);
  }

  private void SoundAction(FieldAction fieldAction)
  {
    SoundCommand.Play(fieldAction);
  }

  /// <summary>
  /// Picks the board animation for the state. Success, Failed, Complete, EnjoyBonus, HExplode and
  /// VExplode have no board animation here; only the other handlers react to them.
  /// </summary>
  private void FieldAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      case FieldState.Generate:
        // Visual feedback. Logical action cannot be triggered.
        ClearField();
        Generate(fieldAction);
        break;

      case FieldState.Tip:
        Tip(fieldAction);
        break;

      case FieldState.Swap:
        Swap(fieldAction);
        break;

      case FieldState.Pingpong:
        Pingpong(fieldAction);
        break;

      case FieldState.Match:
        Match(fieldAction);
        break;

      case FieldState.Compress:
        Compress(fieldAction);
        break;

      case FieldState.Shift:
        Shift(fieldAction);
        break;

      case FieldState.Spawn:
        Spawn(fieldAction);
        break;

      case FieldState.Pass:
        Pass(fieldAction);
        break;

      case FieldState.Bonus:
        Bonus(fieldAction);
        break;

      case FieldState.BonusTime:
        // Uses the same animation as Bonus; the two states differ only in the delay DelayAction
        // sets.
        Bonus(fieldAction);
        break;

      case FieldState.SuperBonus:
        SuperBonus(fieldAction);
        break;

      case FieldState.Stable:
        Stable(fieldAction);
        break;

      case FieldState.Special:
        Special(fieldAction);
        break;

      case FieldState.Fire:
        Fire(fieldAction);
        break;

      case FieldState.Shuffle:
        Shuffle(fieldAction);
        break;

      // Visual feedback without any animation
      case FieldState.Destruct:
        Destruct(fieldAction);
        break;

      case FieldState.Explode:
        Explode(fieldAction);
        break;

      case FieldState.Create:
        Create(fieldAction);
        break;

      case FieldState.Remove:
        Remove(fieldAction);
        break;
    }
  }

  /// <summary>
  /// Line explosions, Remove and both bonus states go to ExplodeCommand; every other state is
  /// ignored here.
  /// </summary>
  private void ExplodeAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      case FieldState.HExplode:
      case FieldState.VExplode:
      case FieldState.Remove:
      case FieldState.BonusTime:
      case FieldState.Bonus:
        ExplodeCommand.Explode(fieldAction);
        break;
    }
  }

  private void BonusEffectAction(FieldAction fieldAction)
  {
    BonusEffectCommand.ProcessAction(fieldAction);
  }

  /// <summary>
  /// Every item action of every state, including an empty list, is offered to
  /// ResourceCommand.Collect.
  /// </summary>
  private void CollectAction(FieldAction fieldAction)
  {
    foreach (IAction itemAction in fieldAction.Actions)
    {
      ResourceCommand.Collect(itemAction);
    }
  }
  
  /// <summary>
  /// After a new board or a settled board, FieldCommand.Special is asked to act.
  /// </summary>
  private void SpecialAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      case FieldState.Generate:
      case FieldState.Stable:
        FieldCommand.Special();
        break;
    }
  }

  /// <summary>
  /// Example: if the previous delay is 0.2 and destructDuration is 0.5, Destruct makes it 0.5; if
  /// Compress had computed 0.8, a following Destruct keeps 0.8.
  /// </summary>
  private void DelayAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      case FieldState.Generate:
        delay = generateDuration;
        break;

      case FieldState.Tip:
        delay = tipDuration;
        break;

      case FieldState.Swap:
        delay = swapDuration;
        break;

      case FieldState.Pingpong:
        delay = pingpongDuration;
        break;

      case FieldState.Match:
        delay = matchDuration;
        break;

      // Compress, Shift and Spawn fall through here so the delay their handlers computed from the
      // item animations is kept.
      case FieldState.Compress:
        break;

      case FieldState.Shift:
        break;

      case FieldState.Spawn:
        break;

      case FieldState.Pass:
        delay = passDuration;
        break;

      case FieldState.Success:
        delay = successDuration;
        break;

      case FieldState.Failed:
        delay = failedDuration;
        break;

      case FieldState.SuperBonus:
        delay = superBonusDuration;
        break;

      case FieldState.EnjoyBonus:
        delay = enjoyBonusDuration;
        break;

      case FieldState.Bonus:
        delay = bonusDuration;
        break;
        
      case FieldState.BonusTime:
        delay = bonusTimeDuration;
        break;

      case FieldState.Stable:
        delay = stableDuration;
        break;

      case FieldState.Special:
        // The Special handler has already set delay to at least specialDuration, so this leaves
        // its computed value.
        delay = Mathf.Max(delay, specialDuration);
        break;

      case FieldState.Fire:
        delay = fireDuration;
        break;

      case FieldState.Shuffle:
        delay = shuffleDuration;
        break;

      // Visual feedback without any animation
      case FieldState.Destruct:
        delay = Mathf.Max(delay, destructDuration);
        break;

      case FieldState.Explode:
        delay = Mathf.Max(delay, explodeDuration);
        break;

      case FieldState.Create:
        delay = Mathf.Max(delay, createDuration);
        break;

      case FieldState.Remove:
        delay = Mathf.Max(delay, removeDuration);
        break;
    }
  }

  /// <summary>
  /// Each swap and each super bonus uses up one move from the limit.
  /// </summary>
  private void LimitAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      case FieldState.Swap:
      case FieldState.SuperBonus:
        LimitCommand.Decrement();
        break;
    }
  }

  private void WowAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      case FieldState.Complete:
        {
          // The wow for Complete is shown only when the enemy health check reports a kill.
          bool killed = CombatData.CheckEnemyHealth();

          if (killed)
          {
            WowCommand.Wow(state);
          }
        }
        break;

      case FieldState.EnjoyBonus:
      case FieldState.Success:
      case FieldState.Failed:
        WowCommand.Wow(state);
        break;

      case FieldState.Stable:
        // The plain wow after a settled board is skipped once the game is over.
        bool gameOver = GameData.CheckOver();

        if (!gameOver)
        {
          WowCommand.Wow();
        }
        break;
    }
  }

  private void CombatAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      case FieldState.Stable:
        // Combat is triggered only once the board has settled.
        CombatCommand.Combat();
        break;
    }
  }

  private void DropAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      // A settled board clears the turns, health, durability and damage values held by
      // ResourceCommand.
      case FieldState.Stable:
        ResourceCommand.ClearTurns();
        ResourceCommand.ClearHealth();
        ResourceCommand.ClearDurability();
        ResourceCommand.ClearDamage();
        break;
    }
  }

  /// <summary>
  /// Input stays blocked from a swap until the next Generate or a revive; Success and Failed block
  /// it as well.
  /// </summary>
  private void ControlAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      case FieldState.Generate:
        EnableControl();
        break;

      case FieldState.Swap:
      case FieldState.Success:
      case FieldState.Failed:
        DisableControl();
        break;
    }
  }

  private void TutorialAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      // Any swap completes the current tutorial step.
      case FieldState.Swap:
        TutorialCommand.Complete();
        break;
    }
  }

  /// <summary>
  /// Only states that retire or create items are passed to the loot view.
  /// </summary>
  private void LootAction(FieldAction fieldAction)
  {
    FieldState state = fieldAction.State;

    switch (state)
    {
      case FieldState.Pass:
      case FieldState.Bonus:
      case FieldState.Match:
      case FieldState.Explode:
      case FieldState.Remove:
        lootView.ExecuteAction(fieldAction);
        break;
    }
  }

  #region Field Action
  private void ClearField()
  {
    // Each view in pool.Items is reset to its default look and pushed back so the next Generate
    // can pop it.
    pool.Clear();

    foreach (var item in pool.Items)
    {
      item.Default();
      pool.Push(item);
    }

    items.Clear();
  }

  private void Generate(FieldAction fieldAction)
  {
    // Each item gets a pooled view placed directly on its slot.
    foreach (var itemAction in fieldAction.Actions)
    {
      ItemView item = GenerateItem(itemAction);
      item.Generate();
    }

    // Restarts the idle timer so a fresh board starts with zero idle time.
    if (tipRoutine != null)
    {
      StopCoroutine(tipRoutine);
    }

    tipRoutine = TipRoutine();
    StartCoroutine(tipRoutine);
  }

  private void Tip(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      ItemView item = GetItem(instanceId);
      item.Tip();
    }
  }

  /// <summary>
  /// Handles a slot click. A click outside the board cancels any pending pick. The first valid
  /// click is stored; the second one ends the selection, and a swap is requested only when
  /// Position.Distance between the two is 1. For example, with a pick at (2,3), a second pick at
  /// (2,4) gives distance 1 and requests a swap, while (4,3) drops both picks, so the next click
  /// starts a new selection.
  /// </summary>
  private void Select(Position position)
  {
    int width = FieldData.GetWidth();
    int height = FieldData.GetHeight();
    bool xActive = position.x >= 0 && position.x < width;
    bool yActive = position.y >= 0 && position.y < height;

    if (xActive && yActive)
    {
      if (!select)
      {
        select = true;
        from = position;
      }
      else
      {
        select = false;
        to = position;

        // parse
        int distance = Position.Distance(from, to);

        if (distance == 1)
        {
          FieldCommand.Swap(from, to);
        }
      }
    }
    else
    {
      select = false;
    }
  }

  /// <summary>
  /// Each view animates to the slot of its new position. SetAsFirstSibling moves it to the start of
  /// the container's children, so in UI drawing order it is drawn beneath later siblings.
  /// </summary>
  private void Swap(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      Position position = itemAction.Position;
      ItemView item = GetItem(instanceId);
      Vector3 from = GetSlotPosition(position);
      item.Swap(from);
      item.transform.SetAsFirstSibling();
    }
  }

  private void Pingpong(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      Position position = itemAction.Position;
      ItemView item = GetItem(instanceId);
      Vector3 from = GetSlotPosition(position);
      item.Pingpong(from);
      item.transform.SetAsFirstSibling();
    }
  }

  /// <summary>
  /// The pool check stops a view from being animated and pushed twice when its ID appears more than
  /// once or has already been retired in this action.
  /// </summary>
  private void Match(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      ItemView item = GetItem(instanceId);

      if (!pool.Contains(item))
      {
        // match feedback
        item.Match();
        pool.Push(item);
      }
    }
  }

  /// <summary>
  /// The delay starts at compressDuration and rises to the longest item duration: with a base of
  /// 0.2 and items taking 0.35 and 0.5, it becomes 0.5.
  /// </summary>
  private void Compress(FieldAction fieldAction)
  {
    delay = compressDuration;

    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      Position position = itemAction.Position;
      ItemView item = GetItem(instanceId);
      Vector3 from = GetSlotPosition(position);
      float instanceDelay = item.Compress(from, compressSpeed);

      delay = Mathf.Max(delay, instanceDelay);
    }

    delay = Mathf.Max(delay, delay);
  }

  private void Shift(FieldAction fieldAction)
  {
    // Same rule as Compress: the longest of shiftDuration and every item's shift time.
    delay = shiftDuration;

    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      Position position = itemAction.Position;
      ItemView item = GetItem(instanceId);
      Vector3 from = GetSlotPosition(position);
      float instanceDelay = item.Shift(from, shiftSpeed);

      delay = Mathf.Max(delay, instanceDelay);
    }
  }

  private void Spawn(FieldAction fieldAction)
  {
    delay = spawnDuration;
    // Must run before SpawnItem, because GetSpawn reads the per-column counts built here.
    SpawnCount(fieldAction.Actions);

    foreach (var itemAction in fieldAction.Actions)
    {
      ItemView item = SpawnItem(itemAction);
      Position position = itemAction.Position;
      Vector3 from = GetSlotPosition(position);
      float instanceDelay = item.Spawn(from, spawnSpeed);

      delay = Mathf.Max(delay, instanceDelay);
    }
  }

  private void Pass(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      ItemView item = GetItem(instanceId);

      if (!pool.Contains(item))
      {
        item.Pass();
        pool.Push(item);
      }
    }
  }

  private void Bonus(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      ItemView item = GetItem(instanceId);

      if (!pool.Contains(item))
      {
        item.Bonus();
        pool.Push(item);
      }
    }
  }

  private void SuperBonus(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      ItemView item = GetItem(instanceId);

      // A super bonus retires its items with the match animation.
      if (!pool.Contains(item))
      {
        // bonus feedback
        item.Match();
        pool.Push(item);
      }
    }
  }

  private void Stable(FieldAction fieldAction)
  {

  }

  private void Fire(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      ItemView item = GetItem(instanceId);

      if (!pool.Contains(item))
      {
        // Fired items are removed at once with zero delay and returned to the pool.
        item.Remove(0);
        pool.Push(item);
      }
    }
  }

  /// <summary>
  /// Replaces each item that is still on the board: the old view is removed and pooled, then a new
  /// view comes from the spawn point to the same slot. The delay becomes the longest of
  /// specialDuration and the spawn times.
  /// </summary>
  private void Special(FieldAction fieldAction)
  {
    delay = specialDuration;
    SpawnCount(fieldAction.Actions);

    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      ItemView item = GetItem(instanceId);

      if (!pool.Contains(item))
      {
        item.Remove(0);
        pool.Push(item);

        item = SpawnItem(itemAction);
        Position position = itemAction.Position;
        Vector3 from = GetSlotPosition(position);
        float instanceDelay = item.Spawn(from, spawnSpeed);

        delay = Mathf.Max(delay, instanceDelay);
      }
    }
  }

  private void Shuffle(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      Position position = itemAction.Position;
      ItemView item = GetItem(instanceId);
      Vector3 from = GetSlotPosition(position);
      // Views keep their instance IDs and only move to the slots of their new positions.
      item.Shuffle(from);
    }
  }

  private void Destruct(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      ItemView item = GetItem(instanceId);

      if (!pool.Contains(item))
      {
        item.Destruct();
        pool.Push(item);
      }
    }
  }

  private void Explode(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      ItemView item = GetItem(instanceId);

      if (!pool.Contains(item))
      {
        item.Explode();
        pool.Push(item);
      }
    }
  }

  private void Create(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      ItemView item = GenerateItem(itemAction);
      item.Create();
    }
  }

  private void Remove(FieldAction fieldAction)
  {
    foreach (var itemAction in fieldAction.Actions)
    {
      int instanceId = itemAction.InstanceID;
      ItemView item = GetItem(instanceId);

      if (!pool.Contains(item))
      {
        // While the bonus phase has begun, removals wait removeIfBonusDelay before they play.
        if (BonusEffectData.BonusPhaseBegun())
        {
          item.Remove(removeIfBonusDelay);
        }
        else
        {
          item.Remove(0);
        }
        
        pool.Push(item);
      }
    }
  }
  #endregion

  #region Pool
  /// <summary>
  /// Pops a view, parents it under the container while keeping its local transform values, then
  /// sets its world position to the slot. It takes the icon for the instance ID and registers the
  /// view under that ID, replacing any earlier entry.
  /// </summary>
  private ItemView GenerateItem(ItemAction itemAction)
  {
    // parse
    int instanceId = itemAction.InstanceID;
    int itemId = itemAction.ItemID;
    Position position = itemAction.Position;

    Vector3 from = GetSlotPosition(position);

    // create
    ItemView item;
    item = pool.Pop();
    item.transform.SetParent(itemContainer, false);
    item.transform.position = from;

    // icon
    Sprite icon = FieldData.GetItemIcon(instanceId);
    item.SetIcon(icon);

    // add
    items[instanceId] = item;

    return item;
  }

  /// <summary>
  /// Same as GenerateItem, except that the view starts at the spawn point GetSpawnPosition picks
  /// for its column, and the caller animates it down to its slot.
  /// </summary>
  private ItemView SpawnItem(ItemAction itemAction)
  {
    // parse
    int instanceId = itemAction.InstanceID;
    int itemId = itemAction.ItemID;
    Position position = itemAction.Position;

    Vector3 from = GetSpawnPosition(position);

    // create
    ItemView item;
    item = pool.Pop();
    item.transform.SetParent(itemContainer, false);
    item.transform.position = from;

    // icon
    Sprite icon = FieldData.GetItemIcon(instanceId);
    item.SetIcon(icon);

    // add
    items[instanceId] = item;

    return item;
  }
  #endregion

  #region GetSet
  private ItemView GetItem(int instanceID)
  {
    return items[instanceID];
  }

  private void SetItem(int instanceID, ItemView item)
  {
    items[instanceID] = item;
  }

  private UISlot GetSlot(Position position)
  {
    int width = FieldData.GetWidth();
    // Row-major index: on a board 7 wide, position (3,2) maps to 2 * 7 + 3 = 17.
    int index = position.y * width + position.x;
    UISlot slot = slots[index];

    return slot;
  }

  private Vector3 GetSlotPosition(Position position)
  {
    UISlot slot = GetSlot(position);
    Vector3 result = slot.transform.position;
    return result;
  }

  private UISpawn GetSpawn(Position position)
  {
    int x = position.x;
    int count = spawnCount[position.x];
    // Stacks the new items in a column above the board in reverse order. With 3 items spawning in
    // a column at y = 0, 1 and 2, the rows are |0-3|-1 = 2, |1-3|-1 = 1 and |2-3|-1 = 0, so the
    // item for the top cell starts the farthest away.
    int y = Mathf.Abs(position.y - count) - 1;
    int width = FieldData.GetWidth();
    int index = y * width + x;

    // Logs the inputs when the index falls outside the spawns array; the array access below then
    // throws IndexOutOfRangeException.
    if (index >= spawns.Length || index < 0)
    {
      Debug.Log("ERROR INDEX: " + index + " ERROR COUNT: " + count + " ERROR Y: " + y + " ERROR POSITION: " + position + " ERROR WIDTH: " + width);
    }

    UISpawn spawn = spawns[index];

    return spawn;
  }

  private Vector3 GetSpawnPosition(Position position)
  {
    UISpawn spawn = GetSpawn(position);
    Vector3 result = spawn.transform.position;
    return result;
  }

  private void SpawnCount(List<ItemAction> itemActions)
  {
    int width = FieldData.GetWidth();
    // A new zeroed array for each call, one entry per column, so counts never carry over from an
    // earlier action.
    spawnCount = new int[width];

    foreach (var itemAction in itemActions)
    {
      Position position = itemAction.Position;
      spawnCount[position.x]++;
    }
  }
  #endregion

  #region Block
  private void EnableControl()
  {
    // Hiding the blocker lets clicks reach the slots again.
    blocker.SetActive(false);
  }

  private void DisableControl()
  {
    blocker.SetActive(true);
  }
  #endregion
}
