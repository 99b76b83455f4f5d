/*
 * Runs a match-three style board: it keeps a grid of instance IDs that point into an item store,
 * and answers board queries for other parts of the game. Setup happens once: injection, then
 * PostConstruct loads sizes and patterns and subscribes to game events. A game start fills the
 * board, and Swap, Special and the win, lose and complete events start chains of recursive steps
 * (match, compress, spawn, shift, pass, bonus, stable). Each step writes a FieldAction to a shared
 * queue that callers drain through HasAction and GetAction. Item events fired by a step can queue
 * further actions, and these run before the step returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// Controller
public class FieldController : IFieldData, IFieldCommand
{
    #region Data Member
    /// <summary>
    /// Holds all shared board state: the size, the instance-ID grid indexed [y, x], the item store
    /// keyed by instance ID, the patterns, the optional grids and both action queues.
    /// </summary>
    private FieldModel fieldModel; // Model
    /// <summary>
    /// Signature shared by ShiftLeft and ShiftRight. It reports whether any item moved and hands
    /// back the items that did.
    /// </summary>
    private delegate bool ShiftDelegate(out List<Item> items);
    /// <summary>
    /// Shift points these two at ShiftLeft and ShiftRight, or the other way round, so the side that
    /// is tried first changes on every call.
    /// </summary>
    private event ShiftDelegate shiftLeft;
    private event ShiftDelegate shiftRight;
	#endregion Data Member

	#region IFieldData
    #region Inject
    /// <summary>
    /// Set by the injection framework before PostConstruct runs. Load reads ConfigData, so it must
    /// be set by then.
    /// </summary>
    [Inject] public IConfigData ConfigData { get; set; }
    [Inject] public ISpriteData SpriteData { get; set; }
    [Inject] public IGameData GameData { get; set; }
    [Inject] public ITutorialData TutorialData { get; set; }
    [Inject] public IResourceData ResourceData { get; set; }
    [Inject] public ILimitData LimitData { get; set; }
    #endregion Inject

    #region API
    public int GetWidth()
    {
        return fieldModel.width;
    }

    public int GetHeight()
    {
        return fieldModel.height;
    }

    /// <summary>
    /// Takes an instance ID, the key into the item store, not a board position. Use GetItemPosition
    /// to map an instance ID to a cell.
    /// </summary>
    public int GetItemID(int instanceID)
    {
        return fieldModel.items[instanceID].id;
    }

    public string GetItemType(int instanceID)
    {
        return fieldModel.items[instanceID].type;
    }

    /// <summary>
    /// Resolves the icon in two lookups: the item's ID gives its config entry, and that entry's
    /// Icon key indexes SpriteData.
    /// </summary>
    public Sprite GetItemIcon(int instanceID)
    {
        int itemID = fieldModel.items[instanceID].id;
        ItemInfo itemInfo = ConfigData.GetItem(itemID);
        return SpriteData[itemInfo.Icon];
    }

    public string GetItemAction(int instanceID)
    {
        return fieldModel.items[instanceID].action;
    }

    /// <summary>
    /// Scans every column and then every row until the slot grid holds this instance ID. The cost
    /// is width × height, and the result is null when the item is not on the board, for example
    /// after Spawn or Create has put a new instance in its slot.
    /// </summary>
    public Position GetItemPosition(int instanceID)
    {
        // search instanceID
        int width = fieldModel.width;
        int height = fieldModel.height;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                if (instanceID == GetInstanceID(x, y))
                {
                    return new Position(x, y);
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Callers poll this before GetAction, because GetAction dequeues without checking whether the
    /// queue is empty.
    /// </summary>
    public bool HasAction()
    {
        return fieldModel.actions.Count > 0;
    }

    /// <summary>
    /// Hands out recorded actions in the order they were queued. A step's own action comes before
    /// any actions its item events queued during ExecuteSubAction.
    /// </summary>
    public FieldAction GetAction()
    {
        return fieldModel.actions.Dequeue();
    }

    /// <summary>
    /// Searches for a move to suggest. It reports only the first placement found, as a Tip action
    /// holding the pattern's start and end items, and queues nothing when no placement fits.
    /// </summary>
    public void Tip()
    {
        // loop for match patterns
        foreach (TipPattern pattern in fieldModel.tipPatterns)
        {
            // loop for finding positions
            int moveX = fieldModel.width - pattern.Width;
            // Highest top-left origin at which the pattern still fits. On a 7-wide board a 3-wide
            // pattern gives moveX 4, so x takes 0..4. A pattern wider than the board makes moveX
            // negative, and the loop then skips it.
            int moveY = fieldModel.height - pattern.Height;
            for (int x = 0; x <= moveX; x++)
            {
                for (int y = 0; y <= moveY; y++)
                {
                    // calculate position
                    Position position = new Position(x, y);

                    // get start position & end position
                    Item startItem = GetItem(position + pattern.Start);
                    Item endItem = GetItem(position + pattern.End);

                    // check for pattern match
                    List<Item> patternItems = GetPatternItems(position, pattern);
                    bool patternIDMatch = CheckItemID(patternItems);
                    bool patternTip = CheckItemMatch(patternItems);
                    // All three tests must pass: every pattern cell shares one ID, every cell can
                    // match, and both ends of the hinted swap can be swapped.
                    bool posibleSwap = startItem.CanSwap && endItem.CanSwap;
                    if (patternIDMatch)
                    {
                        if (patternTip)
                        {
                            if (posibleSwap)
                            {
                                AddAction(FieldState.Tip, true, startItem, endItem);
                                return;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Does nothing unless both cells allow interaction and both items can swap. If it goes ahead,
    /// it exchanges the two slots and either keeps the swap or swaps back.
    /// </summary>
    public void Swap(Position from, Position to)
    {
        Item fromItem = GetItem(from);
        Item toItem = GetItem(to);
        // With no tutorial running, every cell allows interaction. During a tutorial only cells
        // with a positive value in the interact grid do.
        bool interact = CheckInteract(from) && CheckInteract(to);

        if (interact && fromItem.CanSwap && toItem.CanSwap)
        {
            // swap items
            SwapItem(from, to);

            // complete match
            bool goSuccess = CheckField();
            // A kept swap is recorded first and then starts the Match cascade. Both of these run
            // before Swap returns.
            if (goSuccess)
            {
                AddAction(FieldState.Swap, false, fromItem, toItem);
                Match();
            }
            else
            {
                // Recorded before the swap back, so the positions in this action are the swapped
                // ones. The exchange is then undone and the board is left as it was.
                AddAction(FieldState.Pingpong, false, fromItem, toItem);
                SwapItem(from, to);
            }
        }
    }

    /// <summary>
    /// Turns at most one top-row item per column into a special item. The first spec whose resource
    /// condition holds, and whose top cell can take a special, wins for that column. Each converted
    /// item is collected at once and also gathered into one Special action.
    /// </summary>
    public void Special()
    {
        List<Item> itemList = new List<Item>();

        SpecialInfo[] specs = GetSpecials();
        int width = GetWidth();
        // Random starting column, so the same columns do not always get the first chance.
        int seed = UnityEngine.Random.Range(0, width);
        for (int x = 0; x < width; x++)
        {
            foreach (SpecialInfo spec in specs)
            {
                // Rotates the column order by the seed. With width 5 and seed 3, the columns
                // visited are 3, 4, 0, 1, 2.
                int i = ((x + seed) % width);
                Item item = GetItem(i, 0);
                ICondition condition = spec.Condition;
                Dictionary<string, int> items = ResourceData.GetItemDictionary();
                bool isCondition = condition.Check(items);
                // The condition is checked against the current resource dictionary, fetched again
                // for every spec and column pair.
                if (item.CanSpecial && isCondition)
                {
                    Debug.Log("KEY: " + ResourceData.GetItem("key"));
                    int specID = spec.ID;
                    SpawnInfo spawn = ConfigData.GetSpawn(specID);
                    int itemID = spawn.GetItemID();
                    ItemInfo itemInfo = ConfigData.GetItem(itemID);
                    // Changes the existing item in place: its action, type and ID. The instance ID
                    // and slot stay the same.
                    SetItemAction("Create", item);
                    SetItemType("Item", item);
                    SetItemID(itemID, item);

                    itemList.Add(item);
                    // ExecuteCollect clears each item's action and passes it to
                    // ResourceCommand.Collect. This per-item action is never put in the queue.
                    FieldAction action = CreateAction(FieldState.Special, true, item);
                    ExecuteCollect(action);

                    break;
                }
            }
        }
        // Queued even when the list is empty. By this point ExecuteCollect has already cleared
        // each item's action name, and that cleared name is what gets looked up here.
        AddAction(FieldState.Special, true, itemList);
    }

    /// <summary>
    /// Only used while a tutorial is active, when CheckInteract reads this grid. It is indexed [y,
    /// x], like the slot grid.
    /// </summary>
    public void SetInteract(int[,] interact)
    {
        fieldModel.interact = interact;
    }

    /// <summary>
    /// Replaces the grid that Generate reads, indexed [y, x]. CreateGenerate overwrites it from the
    /// mission only when no tutorial is active.
    /// </summary>
    public void SetGenerate(int[,] generate)
    {
        fieldModel.generate = generate;
    }

    /// <summary>
    /// Replaces the grid that Spawn reads, indexed [y, x]. CreateSpawn overwrites it from the
    /// mission only when no tutorial is active.
    /// </summary>
    public void SetSpawns(int[,] spawns)
    {
        fieldModel.spawns = spawns;
    }

    /// <summary>
    /// Logs the board one row per line, top row first, for example "[ 101, 103, 102 ]".
    /// </summary>
    public void PrintField()
    {
        int width = GetWidth();
        int height = GetHeight();
        string fieldText = string.Empty;
        for (int y = 0; y < height; y++)
        {
            fieldText += string.Format("[ ");
            for (int x = 0; x < width; x++)
            {
                int instanceID = GetInstanceID(x, y);
                // Every printed value is the item ID plus 100.
                int itemID = 100 + GetItemID(instanceID);
                fieldText += string.Format("{0}", itemID);
                if (x < width - 1)
                {
                    fieldText += string.Format(", ");
                }
            }
            fieldText += string.Format(" ]\n");
        }
        Debug.Log(fieldText);
    }
    #endregion API
    #endregion IFieldData

	#region IFieldCommand
    #region Inject
    [Inject] public IGameCommand GameCommand { get; set; }
    [Inject] public IResourceCommand ResourceCommand { get; set; }
    #endregion Inject

    #region API
    #endregion API
    #endregion IFieldCommand

    #region System
    #region Interface
    [Inject] public IGameListener GameListener { get; set; }

    /// <summary>
    /// Load has to run before Listen. A start event needs the board size, the slot grid and the
    /// patterns that Load prepares.
    /// </summary>
    [PostConstruct]
    public void PostConstruct()
    {
        Load();
        Listen();
    }
    #endregion Interface

    #region Load
    /// <summary>
    /// Builds a fresh model and fills it in order. LoadSlots reads the width and height that
    /// LoadField sets, so LoadField must come first.
    /// </summary>
    private void Load()
    {
        fieldModel = new FieldModel();
        LoadField();
        LoadSlots();
        LoadMatchPatterns();
        LoadTipPatterns();
    }

    /// <summary>
    /// Only the board size comes from config here. The generate and spawn grids arrive later, from
    /// the mission or through the setters.
    /// </summary>
    private void LoadField()
    {
        FieldInfo fieldInfo = ConfigData.GetField();

        fieldModel.width = fieldInfo.Width;
        fieldModel.height = fieldInfo.Height;
    }

    /// <summary>
    /// Allocates the slot grid as [height, width], so every later lookup indexes it [y, x].
    /// </summary>
    private void LoadSlots()
    {
        int width = fieldModel.width;
        int height = fieldModel.height;
        fieldModel.instanceIDs = new int[height, width];
    }

    /// <summary>
    /// Turns each configured pattern into the model's match patterns. Match and CheckField try them
    /// in this order.
    /// </summary>
    private void LoadMatchPatterns()
    {
        MatchPatternInfo[] patterns = ConfigData.GetMatchPatterns();
        foreach (MatchPatternInfo patternInfo in patterns)
        {
            MatchPattern pattern = patternInfo.GetMatchPattern();
            fieldModel.matchPatterns.Add(pattern);
        }
    }

    private void LoadTipPatterns()
    {
        TipPatternInfo[] patterns = ConfigData.GetTipPatterns();
        foreach (TipPatternInfo patternInfo in patterns)
        {
            TipPattern pattern = patternInfo.GetTipPattern();
            fieldModel.tipPatterns.Add(pattern);
        }
    }
    #endregion Load

    #region Listen
    /// <summary>
    /// Each game event leads to one entry point: start fills the board, complete and lose record
    /// their state and settle the board, and win starts the bonus sequence.
    /// </summary>
    private void Listen()
    {
        GameListener.onStart += OnStartGame;
        GameListener.onComplete += OnCompleteGame;
        GameListener.onWin += OnWinGame;
        GameListener.onLose += OnLoseGame;
    }

    private void OnStartGame()
    {
        Create();
    }

    private void OnCompleteGame()
    {
        Complete();
    }

    private void OnWinGame()
    {
        Success();
    }

    private void OnLoseGame()
    {
        Failed();
    }
    #endregion Listen
    #endregion System

    #region Logic
    #region Algorithm
    // generate items
    private void Generate()
    {
        // initialize
        Item.ClearCounter();
        // Resets Item's counter and empties the item store, so the board is built again from
        // nothing.
        fieldModel.items.Clear();

        // random match system
        List<Item> itemList;
        // Fills the whole board again and retries until it has no ready-made match and at least
        // one possible move. A level whose grids can never meet both conditions keeps this loop
        // running.
        do
        {
            // generate with level design
            itemList = new List<Item>();
            int width = fieldModel.width;
            int height = fieldModel.height;
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // Each cell's generate ID selects a spawn table. The table picks an item ID
                    // with the resource dictionary as input.
                    int generateID = GetGenerateID(x, y);
                    SpawnInfo spawn = ConfigData.GetSpawn(generateID);
                    Dictionary<string, int> items = ResourceData.GetItemDictionary();
                    int itemID = spawn.GetItemID(items);
                    ItemInfo itemInfo = ConfigData.GetItem(itemID);
                    Item item = new Item(itemInfo.ID, itemInfo.Type);
                    int instanceID = item.instanceID;
                    SetItemAction("Create", item);
                    SetInstanceID(x, y, instanceID);
                    SetItem(instanceID, item);
                    itemList.Add(item);
                }
            }
        } while (CheckField() || CheckStable() == false); // random until no match items & no tip

        // Only the board from the last attempt is recorded. Items from rejected attempts are not
        // queued.
        AddAction(FieldState.Generate, true, itemList);
    }

    // check match on field
    private void Match()
    {
        // local list
        List<Item> completeList = new List<Item>();

        // loop for match patterns
        foreach (MatchPattern pattern in fieldModel.matchPatterns)
        {
            // loop for finding positions
            int moveX = fieldModel.width - pattern.Width;
            int moveY = fieldModel.height - pattern.Height;
            for (int x = 0; x <= moveX; x++)
            {
                for (int y = 0; y <= moveY; y++)
                {
                    // calculate position
                    Position position = new Position(x, y);

                    // check for pattern match
                    List<Item> patternItems = GetPatternItems(position, pattern);
                    bool patternIDMatch = CheckItemID(patternItems);
                    bool patternMatch = CheckItemMatch(patternItems);
                    if (patternIDMatch)
                    {
                        // complete match
                        if (patternMatch)
                        {
                            // The action name must be set before AddAction at the end, which reads
                            // it from each item. MatchCenter then overwrites the name on the
                            // pattern's center item.
                            SetItemAction("Match", patternItems);
                            // Marking matched items as Empty is what lets the following Compress
                            // move them.
                            SetItemType("Empty", patternItems);
                            MatchCenter(position, pattern);
                            // An item covered by more than one matching placement is added once
                            // for each placement, so it can appear in the action more than once.
                            completeList.AddRange(patternItems);
                        }
                    }
                }
            }
        }
        // Queued and executed even when nothing matched. Compress then starts the next step of the
        // cascade.
        AddAction(FieldState.Match, false, completeList);

        // method compress
        Compress();
    }

    // set action for match center
    private void MatchCenter(Position position, MatchPattern pattern)
    {
        // The center cell gets an action name built from the pattern's Match value. A Match value
        // of 4 gives "Match4", and that name selects which event the item fires.
        Position centerPosition = position + pattern.Center;
        Item item = GetItem(centerPosition);
        string matchAction = string.Format("Match{0}", pattern.Match);
        SetItemAction(matchAction, item);
    }

    // check match item & down item type match
    private void Compress()
    {
        // local list
        List<Item> itemList = new List<Item>();

        // loop for columns
        int width = fieldModel.width;
        int height = fieldModel.height;
        // Each column is scanned from the bottom row upward. Cells below are settled first, so an
        // item moving down lands on what is already in place.
        for (int x = 0; x < width; x++)
        {
            for (int y = height - 1; y >= 0; y--)
            {
                CompressDown(x, y, ref itemList);
            }
        }
        // Queued even when no item moved. Spawn then refills the top of each column, and Shift
        // tries diagonal slides.
        AddAction(FieldState.Compress, false, itemList);

        // method spawn
        Spawn();
        Shift();
    }

    // check current item to down item
    private void CompressDown(int x, int y, ref List<Item> items)
    {
        // local int
        int width = fieldModel.width;
        int height = fieldModel.height;

        // store current position
        Position currentPosition = new Position(x, y);
        // toPosition stays equal to currentPosition when the item cannot move down or the cell
        // below is not open, so no swap happens.
        Position toPosition = new Position(x, y);

        // get current item
        Item currentItem = GetItem(x, y);

        // case item can compress down
        if (currentItem.CanCompressDown)
        {
            // loop for downs
            for (int i = y + 1; i < height; i++)
            {
                // get down item
                Item downItem = GetItem(x, i);
                // Follows the unbroken run of open cells below and remembers the lowest one. The
                // first cell that cannot take an item ends the run.
                if (downItem.CanCompressUp)
                {
                    // store down position
                    toPosition = new Position(x, i);
                }
                else
                { // item can not compress up
                    break;
                }
            }
        }

        // case need swap
        if (currentPosition != toPosition)
        {
            // Exchanges the two slots, so the item drops and the open cell moves up into its old
            // place.
            SwapItem(currentPosition, toPosition);
            items.Add(currentItem);
        }
    }

    /// <summary>
    /// Keeps the cascade going. If a diagonal slide moved anything, the board is refilled and
    /// compressed again. Otherwise the chain moves on to Pass.
    /// </summary>
    private void Shift()
    {
        // Flips the side that is tried first on every call, so slides do not always lean the same
        // way.
        fieldModel.shift = !fieldModel.shift;

        if (fieldModel.shift)
        {
            shiftLeft = ShiftLeft;
            shiftRight = ShiftRight;
        }
        else
        {
            shiftLeft = ShiftRight;
            shiftRight = ShiftLeft;
        }

        List<Item> itemList;
        // Because of the short circuit, the second direction is tried only when the first moved
        // nothing. itemList then holds the result of whichever call ran last.
        if (shiftLeft(out itemList) || shiftRight(out itemList))
        {
            // Spawn fills the top cells the slides opened, and Compress then recurses into Spawn
            // and Shift again, until a Shift call moves nothing.
            AddAction(FieldState.Shift, false, itemList);
            Spawn();
            Compress();
        }
        else
        {
            // Reached only when neither direction moved an item, so the columns are settled.
            Pass();
        }
    }

    /// <summary>
    /// A single pass over columns from left to right and rows from the second-lowest upward. Each
    /// item that can move down drops one cell if the cell below is open. If it is not, the item
    /// slides to the cell down and to the left when that cell is open.
    /// </summary>
    private bool ShiftLeft(out List<Item> items)
    {
        items = new List<Item>();

        int width = fieldModel.width;
        int height = fieldModel.height;
        for (int x = 0; x < width; x++)
        {
            // The bottom row is skipped, because it has no row below it.
            for (int y = height - 2; y >= 0; y--)
            {
                // store current position
                Position currentPosition = new Position(x, y);
                Position toPosition = new Position(x, y);

                // get item
                Item currentItem = GetItem(x, y);
                Item toItem = GetItem(x, y);

                // case item can downs
                if (currentItem.CanCompressDown)
                {
                    // check down
                    toPosition = new Position(x, y + 1);
                    toItem = GetItem(x, y + 1);

                    // case down can swap
                    if (toItem.CanCompressUp)
                    {
                        // case swap down
                        SwapItem(currentPosition, toPosition);
                        items.Add(currentItem);
                    }
                    else
                    {
                        // case down can not swap
                        // check left down
                        bool left = x > 0;
                        // Items in column 0 have no cell down and to the left, so they can only
                        // move straight down.
                        if (left)
                        {
                            toPosition = new Position(x - 1, y + 1);
                            toItem = GetItem(x - 1, y + 1);
                            if (toItem.CanCompressUp)
                            {
                                // case swap left down
                                SwapItem(currentPosition, toPosition);
                                items.Add(currentItem);
                            }
                        }
                    }
                }
            }
        }
        // The result tells Shift whether this direction did anything, as judged by CheckFull on
        // the moved items.
        return items.CheckFull();
    }

    /// <summary>
    /// Mirror of ShiftLeft. Columns are scanned from right to left, and the diagonal target is down
    /// and to the right, which does not exist in the last column.
    /// </summary>
    private bool ShiftRight(out List<Item> items)
    {
        items = new List<Item>();

        int width = fieldModel.width;
        int height = fieldModel.height;
        for (int x = width - 1; x >= 0; x--)
        {
            for (int y = height - 2; y >= 0; y--)
            {
                // store current position
                Position currentPosition = new Position(x, y);
                Position toPosition = new Position(x, y);

                // get item
                Item currentItem = GetItem(x, y);
                Item toItem = GetItem(x, y);

                // case item can downs
                if (currentItem.CanCompressDown)
                {
                    // check down
                    toPosition = new Position(x, y + 1);
                    toItem = GetItem(x, y + 1);

                    // case down can swap
                    if (toItem.CanCompressUp)
                    {
                        // case swap down
                        SwapItem(currentPosition, toPosition);
                        items.Add(currentItem);
                    }
                    else
                    {
                        // case down can not swap
                        // check right down
                        bool right = x < width - 1;
                        if (right)
                        {
                            toPosition = new Position(x + 1, y + 1);
                            toItem = GetItem(x + 1, y + 1);
                            if (toItem.CanCompressUp)
                            {
                                // case swap right down
                                SwapItem(currentPosition, toPosition);
                                items.Add(currentItem);
                            }
                        }
                    }
                }
            }
        }
        return items.CheckFull();
    }

    private void Spawn()
    {
        // local list
        List<Item> itemList = new List<Item>();

        // spawn loop
        int width = fieldModel.width;
        int height = fieldModel.height;
        // Walks each column from the top row down. Every cell whose item can be spawned into gets
        // a new item from the spawn table for that cell.
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                Item item = GetItem(x, y);
                if (item.CanSpawn)
                {
                    // SPAWN SPAWN SPAWN !
                    int spawnID = GetSpawnID(x, y);
                    SpawnInfo spawn = ConfigData.GetSpawn(spawnID);
                    Dictionary<string, int> items = ResourceData.GetItemDictionary();
                    int itemID = spawn.GetItemID(items);
                    ItemInfo itemInfo = ConfigData.GetItem(itemID);
                    item = new Item(itemInfo.ID, itemInfo.Type);
                    int instanceID = item.instanceID;
                    SetItemAction("Create", item);
                    SetInstanceID(x, y, instanceID);
                    SetItem(instanceID, item);
                    itemList.Add(item);
                }
                else
                {
                    // Stops the column at its first cell that cannot be spawned into. Only the
                    // unbroken run at the top of a column is refilled.
                    break;
                }
            }
        }
        AddAction(FieldState.Spawn, true, itemList);
    }

    /// <summary>
    /// Items in the bottom row that can pass are marked Pass and Empty, then compressed, which
    /// starts the cascade again. When there are none, the chain moves on to Bonus.
    /// </summary>
    private void Pass()
    {
        int height = fieldModel.height;
        // Row height - 1 is the bottom row, the direction in which Compress moves items.
        List<Item> itemList = GetRowItems(height - 1);
        itemList = TrimPass(itemList);
        bool full = itemList.CheckFull();
        if (full)
        {
            SetItemAction("Pass", itemList);
            SetItemType("Empty", itemList);
            AddAction(FieldState.Pass, false, itemList);
            Compress();
        }
        else
        {
            Bonus();
        }
    }

    /// <summary>
    /// Runs on a win. It records Success and then either spends the remaining limit in SuperBonus
    /// or settles the board.
    /// </summary>
    private void Success()
    {
        AddAction(FieldState.Success, false);
        SuperBonus();
    }

    /// <summary>
    /// Runs on a loss. It records Failed and then settles the board through Stable.
    /// </summary>
    private void Failed()
    {
        AddAction(FieldState.Failed, false);
        Stable();
    }

    /// <summary>
    /// Runs on the complete event. It records Complete and then settles the board through Stable.
    /// </summary>
    private void Complete()
    {
        AddAction(FieldState.Complete, false);
        Stable();
    }

    /// <summary>
    /// When LimitData allows it, clears a random selection of Default items. Each cleared item gets
    /// its own SuperBonus action, followed by EnjoyBonus and BonusTime. Otherwise the board is only
    /// settled.
    /// </summary>
    private void SuperBonus()
    {
        // Check Limit
        bool check = LimitData.CheckLimit();
        if (check)
        {
            // get items that can remove
            List<Item> itemList = GetItemsByType("Default");

            // randomize items
            itemList = Randomize(itemList);

            // get limit
            int limit = LimitData.GetLimit();
            // Clears the smaller of the available count and the limit. Eight Default items with a
            // limit of 5 clear 5, and three items with a limit of 5 clear 3.
            for (int i = 0, count = Mathf.Min(itemList.Count, limit); i < count; i++)
            {
                Item item = itemList[i];
                SetItemAction("SuperBonus", item);
                SetItemType("Empty", item);
                AddAction(FieldState.SuperBonus, false, item);
            }
            AddAction(FieldState.EnjoyBonus, false);
            BonusTime();
        }
        else
        {
            Stable();
        }
    }

    /// <summary>
    /// Clears every Bonus item, gives each one its own BonusTime action, and then compresses, which
    /// runs the full cascade again.
    /// </summary>
    private void BonusTime()
    {
        List<Item> itemList = GetItemsByType("Bonus");
        SetItemAction("Remove", itemList);
        SetItemType("Empty", itemList);
        foreach (Item item in itemList)
        {
            AddAction(FieldState.BonusTime, false, item);
        }
        Compress();
    }

    /// <summary>
    /// Clears every Bonus item as one action and compresses. Items are marked Remove and Empty
    /// before the check, but the action is queued only when CheckFull accepts the list. Otherwise
    /// the chain ends in Stable.
    /// </summary>
    private void Bonus()
    {
        List<Item> itemList = GetItemsByType("Bonus");
        SetItemAction("Remove", itemList);
        SetItemType("Empty", itemList);
        bool full = itemList.CheckFull();
        if (full)
        {
            AddAction(FieldState.Bonus, false, itemList);
            Compress();
        }
        else
        {
            Stable();
        }
    }

    /// <summary>
    /// The last link of every cascade. A ready match restarts Match. With no possible move the
    /// board is shuffled. Otherwise fire may spread once and Stable is recorded.
    /// </summary>
    private void Stable()
    {
        bool field = CheckField();
        bool stable = CheckStable();
        if (field)
        {
            Match();
        }
        else if (stable == false)
        {
            Shuffle();
        }
        else
        {
            Fire();
            AddAction(FieldState.Stable, false);
        }
    }

    /// <summary>
    /// Tries the Fire items in random order. The first one with a neighbor that can burn empties
    /// that neighbor and stops, so fire spreads to at most one cell per call.
    /// </summary>
    private void Fire()
    {
        List<Item> items = GetItemsByType("Fire");
        items = Randomize(items);
        foreach (Item item in items)
        {
            int instanceID = item.instanceID;
            Position position = GetItemPosition(instanceID);
            Item front;
            bool success = FireGrow(position, out front);
            if (success)
            {
                SetItemAction("Fire", front);
                SetItemType("Empty", front);
                AddAction(FieldState.Fire, false, front);
                break;
            }
        }
    }

    /// <summary>
    /// Picks one random neighbor, to the left, right, above or below, that can burn. It reports
    /// true and sets item only when such a neighbor exists.
    /// </summary>
    private bool FireGrow(Position position, out Item item)
    {
        item = null;
        int instanceID = GetInstanceID(position);
        int itemID = GetItemID(instanceID);
        List<Item> items = GetFrontItems(instanceID);
        items = Randomize(items);
        items = TrimFire(items);
        bool full = items.CheckFull();
        if (full)
        {
            item = items[0];
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rearranges Default items until the board has no ready match and at least one possible move,
    /// then records the shuffle and settles again through Stable.
    /// </summary>
    private void Shuffle()
    {
        int count = 0;
        List<Item> itemList;
        while (true)
        {
            itemList = GetItemsByType("Default");
            List<Item> shuffleList = Randomize<Item>(itemList);
            int itemCount = itemList.Count;
            for (int i = 0; i < itemCount; i++)
            {
                // swap item id
                Item fromItem = itemList[i];
                Item toItem = shuffleList[i];
                int fromID = fromItem.instanceID;
                int toID = toItem.instanceID;
                // Each pair swap looks up both items' current positions, so earlier swaps in the
                // same pass change where later items end up.
                SwapItem(fromID, toID);
            }

            bool field = CheckField();
            bool stable = CheckStable();
            if (field || stable == false)
            {
                count++;
                // After 201 failed arrangements the game is exited through GameCommand, and no
                // Shuffle action is recorded.
                if (count > 200)
                {
                    // require fix level design
                    GameCommand.Exit();
                    return;
                }
            }
            else
            {
                break;
            }
        }
        // Stable re-checks the board. Since the loop only ends when there is no match and a move
        // exists, this normally leads to Fire and a Stable record.
        AddAction(FieldState.Shuffle, false, itemList);

        // complete match
        Stable();
    }

    /// <summary>
    /// Marks the neighbors that can be destroyed, to the left, right, above and below, as removed
    /// and empty. It queues a Destruct sub-action only when at least one neighbor qualified.
    /// </summary>
    private void Destruct(int instanceID)
    {
        // local list
        List<Item> itemList = GetFrontItems(instanceID);
        itemList = TrimDestruct(itemList);
        SetItemAction("Remove", itemList);
        SetItemType("Empty", itemList);
        bool empty = itemList.CheckEmpty();
        if (empty == false)
        {
            EnqueueAction(FieldState.Destruct, true, itemList);
        }
    }

    /// <summary>
    /// Clears a shape around the item: a full row or column for "Line", a 3×3 block cut at the
    /// edges for "Rect", or the whole row and column for "Cross". It queues the removal as a
    /// sub-action, followed by a direction record for the item itself.
    /// </summary>
    private void Explode(int instanceID, string explosion)
    {
        // local item
        Item instance = GetItem(instanceID);
        Position position = GetItemPosition(instanceID);

        // local bool
        bool horizontal = CheckHorizontal(instanceID);
        bool vertical = CheckVertical(instanceID);
        // The direction comes from the item sitting in the middle of three equal items in a row or
        // column. When both apply, horizontal wins. When neither applies, a coin flip decides.
        if (horizontal == false && vertical == false)
        {
            // random horizontal or vertical
            horizontal = Mathf.RoundToInt(UnityEngine.Random.value) > 0;
        }
        // The explode direction is recorded separately from the removed items. It feeds only the
        // state of the item's own action.
        FieldState state = (horizontal) ? FieldState.HExplode : FieldState.VExplode;

        // local list
        List<Item> itemList;
        // Only the three shape names are handled. Any other name returns at once, with no removal
        // and no record.
        switch (explosion)
        {
            case "Line": itemList = GetLineItems(position, horizontal); break;
            case "Rect": itemList = GetRectItems(position, 3, 3); break;
            case "Cross": itemList = GetCrossItems(position); break;
            default: return;
        }
        itemList = TrimExplode(itemList);
        SetItemAction("Remove", itemList);
        SetItemType("Empty", itemList);

        // add action
        EnqueueAction(FieldState.Explode, true, itemList);
        // Added through the single-argument AddAction, so it is only queued and its item events do
        // not run.
        FieldAction action = CreateAction(state, true, instance);
        AddAction(action);
    }

    /// <summary>
    /// Puts a new item from config into cell (x, y). The instance that was there drops out of the
    /// slot grid. The creation is queued as a sub-action, so the new item's Create event also runs.
    /// </summary>
    private void Create(int x, int y, int itemID)
    {
        ItemInfo itemInfo = ConfigData.GetItem(itemID);
        Item item = new Item(itemInfo.ID, itemInfo.Type);
        int instanceID = item.instanceID;
        SetItemAction("Create", item);
        SetInstanceID(x, y, instanceID);
        SetItem(instanceID, item);
        EnqueueAction(FieldState.Create, true, item);
    }

    /// <summary>
    /// Removes a random, contiguous slice of the shuffled items that have this ID. The slice size
    /// is percent of the count, but at least min and never more than the count.
    /// </summary>
    private void Remove(int min, int percent, int itemID)
    {
        // get items by item id
        List<Item> itemList = GetItemsByID(itemID);

        // check
        bool check = itemList.CheckFull();

        if (check)
        {
            // random items
            itemList = Randomize<Item>(itemList);

            int count = itemList.Count;
            // Integer math: 10 items at 50% give 5, and 5 items give 2.
            int percentCount = itemList.Count * percent / 100;
            // With min 3 and 4 items, percentCount is 2, so 3 items are taken from a start of
            // Range(0, 1), which is 0. With 2 items, the start range is (0, 0) and both items are
            // taken.
            if (count <= min || percentCount < min)
            {
                percentCount = Mathf.Max(0, count - min); // maxRange
                min = Mathf.Min(count, min);

                int rand = UnityEngine.Random.Range(0, percentCount);
                itemList = itemList.GetRange(rand, min);
            }
            else if (percentCount >= min)
            {
                // With 10 items at 50%, the start is drawn from 0..4 and 5 items are taken, so the
                // slice stays inside the list.
                int rand = UnityEngine.Random.Range(0, count - percentCount);
                itemList = itemList.GetRange(rand, percentCount);
            }

            SetItemAction("Remove", itemList);
            SetItemType("Empty", itemList);
            bool empty = itemList.CheckEmpty();
            if (empty == false)
            {
                EnqueueAction(FieldState.Remove, true, itemList);
            }
        }
    }
    #endregion Algorithm

    #region ActionList
    /// <summary>
    /// Only queues an action that was already built. Its item events do not run.
    /// </summary>
    private void AddAction(FieldAction fieldAction)
    {
        fieldModel.actions.Enqueue(fieldAction);
    }

    /// <summary>
    /// Queues a state-only action. With no items, ExecuteAction has nothing to run, but any
    /// sub-actions still pending are drained.
    /// </summary>
    private void AddAction(FieldState state, bool force)
    {
        FieldAction fieldAction = new FieldAction(state, force);
        fieldModel.actions.Enqueue(fieldAction);
        ExecuteAction(fieldAction);
        ExecuteSubAction();
    }

    /// <summary>
    /// Captures each item's position and event at this moment, so the action name must be set
    /// beforehand. The action is queued before its events run, and it comes ahead of any actions
    /// those events queue.
    /// </summary>
    private void AddAction(FieldState state, bool force, List<Item> items)
    {
        FieldAction fieldAction = new FieldAction(state, force);
        foreach (Item item in items)
        {
            int instanceID = item.instanceID;
            int itemID = item.id;
            Position position = GetItemPosition(instanceID);
            string actionName = item.action;
            ItemInfo itemInfo = ConfigData.GetItem(itemID);
            EventInfo action = itemInfo.GetEvent(actionName);
            fieldAction.AddItem(instanceID, itemID, position, action);
        }
        fieldModel.actions.Enqueue(fieldAction);
        ExecuteAction(fieldAction);
        ExecuteSubAction();
    }

    /// <summary>
    /// Same as the list version, for single items or an explicit set of items.
    /// </summary>
    private void AddAction(FieldState state, bool force, params Item[] items)
    {
        FieldAction fieldAction = new FieldAction(state, force);
        foreach (Item item in items)
        {
            int instanceID = item.instanceID;
            int itemID = item.id;
            Position position = GetItemPosition(instanceID);
            string actionName = item.action;
            ItemInfo itemInfo = ConfigData.GetItem(itemID);
            EventInfo action = itemInfo.GetEvent(actionName);
            fieldAction.AddItem(instanceID, itemID, position, action);
        }
        fieldModel.actions.Enqueue(fieldAction);
        ExecuteAction(fieldAction);
        ExecuteSubAction();
    }

    /// <summary>
    /// Goes into both queues: the main queue for callers, and the sub-action queue so that
    /// ExecuteSubAction runs its items' events later.
    /// </summary>
    private void EnqueueAction(FieldState state, bool force)
    {
        FieldAction fieldAction = new FieldAction(state, force);
        fieldModel.actions.Enqueue(fieldAction);
        fieldModel.subActions.Enqueue(fieldAction);
    }

    /// <summary>
    /// Builds an item action the same way AddAction does, but defers its events to the sub-action
    /// queue instead of running them at once.
    /// </summary>
    private void EnqueueAction(FieldState state, bool force, List<Item> items)
    {
        FieldAction fieldAction = new FieldAction(state, force);
        foreach (Item item in items)
        {
            int instanceID = item.instanceID;
            int itemID = item.id;
            Position position = GetItemPosition(instanceID);
            string actionName = item.action;
            ItemInfo itemInfo = ConfigData.GetItem(itemID);
            EventInfo action = itemInfo.GetEvent(actionName);
            fieldAction.AddItem(instanceID, itemID, position, action);
        }
        fieldModel.actions.Enqueue(fieldAction);
        fieldModel.subActions.Enqueue(fieldAction);
    }

    private void EnqueueAction(FieldState state, bool force, params Item[] items)
    {
        FieldAction fieldAction = new FieldAction(state, force);
        foreach (Item item in items)
        {
            int instanceID = item.instanceID;
            int itemID = item.id;
            Position position = GetItemPosition(instanceID);
            string actionName = item.action;
            ItemInfo itemInfo = ConfigData.GetItem(itemID);
            EventInfo action = itemInfo.GetEvent(actionName);
            fieldAction.AddItem(instanceID, itemID, position, action);
        }
        fieldModel.actions.Enqueue(fieldAction);
        fieldModel.subActions.Enqueue(fieldAction);
    }

    /// <summary>
    /// Builds an action without queuing or executing it, for callers such as Explode and Special
    /// that decide what to do with it.
    /// </summary>
    private FieldAction CreateAction(FieldState state, bool force)
    {
        FieldAction fieldAction = new FieldAction(state, force);
        return fieldAction;
    }

    private FieldAction CreateAction(FieldState state, bool force, List<Item> items)
    {
        FieldAction fieldAction = new FieldAction(state, force);
        foreach (Item item in items)
        {
            int instanceID = item.instanceID;
            int itemID = item.id;
            Position position = GetItemPosition(instanceID);
            string actionName = item.action;
            ItemInfo itemInfo = ConfigData.GetItem(itemID);
            EventInfo action = itemInfo.GetEvent(actionName);
            fieldAction.AddItem(instanceID, itemID, position, action);
        }
        return fieldAction;
    }

    private FieldAction CreateAction(FieldState state, bool force, params Item[] items)
    {
        FieldAction fieldAction = new FieldAction(state, force);
        foreach (Item item in items)
        {
            int instanceID = item.instanceID;
            int itemID = item.id;
            Position position = GetItemPosition(instanceID);
            string actionName = item.action;
            ItemInfo itemInfo = ConfigData.GetItem(itemID);
            EventInfo action = itemInfo.GetEvent(actionName);
            fieldAction.AddItem(instanceID, itemID, position, action);
        }
        return fieldAction;
    }

    /// <summary>
    /// Runs each item's event in a fixed order: destruct neighbors, explode, create an item in the
    /// recorded cell, remove items by ID. It then clears the item's action name.
    /// </summary>
    private void ExecuteAction(FieldAction fieldAction)
    {
        foreach (ItemAction itemAction in fieldAction.Actions)
        {
            // event on current action
            EventInfo action = itemAction.Action;
            int instanceID = itemAction.InstanceID;
            Position position = itemAction.Position;
            if (action.Destruct)
            {
                Destruct(instanceID);
            }
            if (action.Explosion.Length > 0)
            {
                string explosion = action.Explosion;
                Explode(instanceID, explosion);
            }
            if (action.Create > 0)
            {
                Create(position.x, position.y, action.Create);
            }
            if (action.Remove > 0)
            {
                // Removal by ID always uses min 3 and 50 percent.
                Remove(3, 50, action.Remove);
            }

            // clear action
            SetItemAction(string.Empty, instanceID);
        }
    }

    /// <summary>
    /// Hands each item to ResourceCommand.Collect instead of running its events. Its action name is
    /// cleared first.
    /// </summary>
    private void ExecuteCollect(FieldAction fieldAction)
    {
        foreach (ItemAction itemAction in fieldAction.Actions)
        {
            // clear action
            int instanceID = itemAction.InstanceID;
            SetItemAction(string.Empty, instanceID);
            ResourceCommand.Collect(itemAction);
        }
    }

    /// <summary>
    /// Keeps dequeuing until the sub-action queue is empty. Events that run here can queue further
    /// sub-actions, and those are handled in the same loop.
    /// </summary>
    private void ExecuteSubAction()
    {
        while (fieldModel.subActions.Count > 0)
        {
            FieldAction fieldAction = fieldModel.subActions.Dequeue();
            foreach (ItemAction itemAction in fieldAction.Actions)
            {
                // event on current action
                EventInfo action = itemAction.Action;
                int instanceID = itemAction.InstanceID;
                Position position = itemAction.Position;
                if (action.Destruct)
                {
                    Destruct(instanceID);
                }
                if (action.Explosion.Length > 0)
                {
                    string explosion = action.Explosion;
                    Explode(instanceID, explosion);
                }
                if (action.Create > 0)
                {
                    Create(position.x, position.y, action.Create);
                }
                if (action.Remove > 0)
                {
                    Remove(3, 50, action.Remove);
                }

                // clear action
                SetItemAction(string.Empty, instanceID);
            }
        }
    }
    #endregion ActionList

    #region Created
    /// <summary>
    /// Runs on game start. The queues are cleared first, so actions from an earlier game are never
    /// handed out, and the grids are loaded before Generate reads them.
    /// </summary>
    private void Create()
    {
        CreateActions();
        CreateGenerate();
        CreateSpawn();
        Generate();
    }

    private void CreateActions()
    {
        fieldModel.actions.Clear();
        fieldModel.subActions.Clear();
    }

    // field 2 generate
    private void CreateGenerate()
    {
        // During a tutorial the mission is not read, and the generate grid stays as SetGenerate
        // left it.
        bool check = TutorialData.HasTutorial();
        if (check == false)
        {
            string missionID = GameData.GetMissionID();
            MissionInfo missionInfo = ConfigData.GetMission(missionID);
            fieldModel.generate = missionInfo.Generate;
        }
    }

    // field 3 spawns
    private void CreateSpawn()
    {
        // During a tutorial the mission is not read, and the spawn grid stays as SetSpawns left
        // it.
        bool check = TutorialData.HasTutorial();
        if (check == false)
        {
            string missionID = GameData.GetMissionID();
            MissionInfo missionInfo = ConfigData.GetMission(missionID);
            fieldModel.spawns = missionInfo.Spawns;
        }
    }
    #endregion Created

    #region Checked
    // find match for swap
    private bool CheckStable()
    {
        // loop for tip patterns
        foreach (TipPattern pattern in fieldModel.tipPatterns)
        {
            // loop for finding positions
            int moveX = fieldModel.width - pattern.Width;
            int moveY = fieldModel.height - pattern.Height;
            for (int x = 0; x <= moveX; x++)
            {
                for (int y = 0; y <= moveY; y++)
                {
                    // calculate position
                    Position position = new Position(x, y);

                    // get start position & end position
                    Item startItem = GetItem(position + pattern.Start);
                    Item endItem = GetItem(position + pattern.End);

                    // check for pattern match
                    List<Item> patternItems = GetPatternItems(position, pattern);
                    bool patternIDMatch = CheckItemID(patternItems);
                    // Unlike Tip, this requires every pattern cell to allow tips instead of to
                    // match. It stops at the first placement found. True means at least one move
                    // is available.
                    bool patternTip = CheckItemTip(patternItems);
                    bool posibleSwap = startItem.CanSwap && endItem.CanSwap;
                    if (patternIDMatch)
                    {
                        if (patternTip)
                        {
                            if (posibleSwap)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    // find match for field
    private bool CheckField()
    {
        // loop for match patterns
        foreach (MatchPattern pattern in fieldModel.matchPatterns)
        {
            // loop for finding positions
            int moveX = fieldModel.width - pattern.Width;
            int moveY = fieldModel.height - pattern.Height;
            for (int x = 0; x <= moveX; x++)
            {
                for (int y = 0; y <= moveY; y++)
                {
                    // calculate position
                    Position position = new Position(x, y);

                    // check for pattern match
                    List<Item> patternItems = GetPatternItems(position, pattern);
                    // True as soon as any placement of any match pattern covers cells with one
                    // shared ID that can all match. It does the same search as Match, without
                    // changing anything.
                    bool patternIDMatch = CheckItemID(patternItems);
                    bool patternMatch = CheckItemMatch(patternItems);
                    if (patternIDMatch)
                    {
                        if (patternMatch)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Looks for three equal IDs in a row, reading left to right. Three matchable items with ID 5
    /// raise the counter to 1, 2 and then 3, which returns true.
    /// </summary>
    private bool CheckRow(int row)
    {
        // local int
        int lastID = 0;
        int counter = 1;
        List<Item> itemList = GetRowItems(row);

        // loop for search pattern
        foreach (Item item in itemList)
        {
            // Only the current item's CanMatch is checked, so the first item of a run is counted
            // even if it cannot match.
            if (lastID == item.id && item.CanMatch)
            {
                counter++;
            }
            else
            {
                counter = 1;
            }

            // complete found pattern
            if (counter >= 3)
            {
                return true;
            }
            lastID = item.id;
        }
        return false;
    }

    /// <summary>
    /// Same run search as CheckRow, reading the column from top to bottom.
    /// </summary>
    private bool CheckColumn(int column)
    {
        // local int
        int lastID = 0;
        int counter = 1;
        List<Item> itemList = GetColumnItems(column);

        // loop for search pattern
        foreach (Item item in itemList)
        {
            if (lastID == item.id && item.CanMatch)
            {
                counter++;
            }
            else
            {
                counter = 1;
            }

            // complete found pattern
            if (counter >= 3)
            {
                return true;
            }
            lastID = item.id;
        }
        return false;
    }

    /// <summary>
    /// Counts the run of equal IDs that ends the list, so it is true only when every ID is the
    /// same. IDs 4, 4, 4 give counter 3, which equals the count. An empty list gives false. So does
    /// a list whose IDs are all 0, because the first item already raises the counter to 2.
    /// </summary>
    private bool CheckItemID(List<Item> items)
    {
        // local int
        int lastID = 0;
        int counter = 1;

        // loop for patterns
        foreach (Item item in items)
        {
            if (lastID == item.id)
            {
                counter++;
            }
            else
            {
                counter = 1;
            }
            lastID = item.id;
        }

        // compare last counter & pattern count
        return counter == items.Count;
    }

    /// <summary>
    /// True only when every item can match. An empty list gives true.
    /// </summary>
    private bool CheckItemMatch(List<Item> items)
    {
        // loop for patterns
        foreach (Item item in items)
        {
            if (item.CanMatch == false)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True only when every item allows a tip. An empty list gives true.
    /// </summary>
    private bool CheckItemTip(List<Item> items)
    {
        // loop for patterns
        foreach (Item item in items)
        {
            if (item.CanTip == false)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True when the left and right neighbors share the item's ID and type. Items in the first or
    /// last column always give false.
    /// </summary>
    private bool CheckHorizontal(int instanceID)
    {
        int width = GetWidth();
        Item item = GetItem(instanceID);
        Position position = GetItemPosition(instanceID);
        int x = position.x;
        int y = position.y;
        // The neighbor reads stay on the board only when the item is not in the first or last
        // column.
        bool safe = x > 0 && x < width - 1;
        if (safe)
        {
            Item left = GetItem(x - 1, y);
            Item right = GetItem(x + 1, y);
            bool checkID = item.id == left.id && item.id == right.id;
            bool checkType = item.type == left.type && item.type == right.type;
            return (checkID && checkType);
        }
        return false;
    }

    /// <summary>
    /// True when the neighbors above and below share the item's ID and type. Items in the top or
    /// bottom row always give false.
    /// </summary>
    private bool CheckVertical(int instanceID)
    {
        int height = GetHeight();
        Item item = GetItem(instanceID);
        Position position = GetItemPosition(instanceID);
        int x = position.x;
        int y = position.y;
        bool safe = y > 0 && y < height - 1;
        if (safe)
        {
            Item up = GetItem(x, y - 1);
            Item down = GetItem(x, y + 1);
            bool checkID = item.id == up.id && item.id == down.id;
            bool checkType = item.type == up.type && item.type == down.type;
            return (checkID && checkType);
        }
        return false;
    }

    private bool CheckInteract(Position position)
    {
        int x = position.x;
        int y = position.y;
        return CheckInteract(x, y);
    }

    private bool CheckInteract(int x, int y)
    {
        bool check = TutorialData.HasTutorial();
        // Without a tutorial the interact grid is never read. With a tutorial it must cover the
        // board.
        return check == false || fieldModel.interact[y, x] > 0;
    }

    /// <summary>
    /// The spawn grid is stored [y, x], like the slot grid.
    /// </summary>
    private int GetSpawnID(int x, int y)
    {
        return fieldModel.spawns[y, x];
    }

    private int GetGenerateID(int x, int y)
    {
        return fieldModel.generate[y, x];
    }

    private int GetTutorialID(int x, int y)
    {
        return 0;
    }

    /// <summary>
    /// Reads the current mission's specials on every call.
    /// </summary>
    private SpecialInfo[] GetSpecials()
    {
        string missionID = GameData.GetMissionID();
        MissionInfo missionInfo = ConfigData.GetMission(missionID);
        return missionInfo.Specials;
    }

    /// <summary>
    /// The slot grid is stored [y, x], so x and y are swapped at the index.
    /// </summary>
    private int GetInstanceID(int x, int y)
    {
        return fieldModel.instanceIDs[y, x];
    }

    private int GetInstanceID(Position position)
    {
        return fieldModel.instanceIDs[position.y, position.x];
    }

    private void SetInstanceID(int x, int y, int instanceID)
    {
        fieldModel.instanceIDs[y, x] = instanceID;
    }

    private void SetInstanceID(Position position, int instanceID)
    {
        fieldModel.instanceIDs[position.y, position.x] = instanceID;
    }

    /// <summary>
    /// Exchanges only the instance IDs held in the two slots. The items themselves, and their IDs
    /// and types, stay the same.
    /// </summary>
    private void SwapItem(Position from, Position to)
    {
        Item fromItem = GetItem(from);
        Item toItem = GetItem(to);
        int fromID = GetInstanceID(from);
        int toID = GetInstanceID(to);
        SetInstanceID(from, toID);
        SetInstanceID(to, fromID);
    }

    /// <summary>
    /// Swaps two items by instance ID, finding each one's cell with GetItemPosition. Both items
    /// must be on the board, because a missing item gives a null position.
    /// </summary>
    private void SwapItem(int fromID, int toID)
    {
        Item fromItem = GetItem(fromID);
        Item toItem = GetItem(toID);
        Position fromPosition = GetItemPosition(fromID);
        Position toPosition = GetItemPosition(toID);
        SetInstanceID(fromPosition, toID);
        SetInstanceID(toPosition, fromID);
    }

    // get item
    private Item GetItem(int instanceID)
    {
        return fieldModel.items[instanceID];
    }

    // get item by xy
    private Item GetItem(int x, int y)
    {
        int instanceID = GetInstanceID(x, y);
        return fieldModel.items[instanceID];
    }

    // get item by position
    private Item GetItem(Position position)
    {
        int instanceID = GetInstanceID(position);
        return fieldModel.items[instanceID];
    }

    // set item
    private void SetItem(int instanceID, Item item)
    {
        // Stores or replaces the store entry for this instance ID. Which slot holds the ID is set
        // separately, with SetInstanceID.
        fieldModel.items[instanceID] = item;
    }

    // set item by xy
    private void SetItem(int x, int y, Item item)
    {
        int instanceID = GetInstanceID(x, y);
        fieldModel.items[instanceID] = item;
    }

    // set item by position
    private void SetItem(Position position, Item item)
    {
        int instanceID = GetInstanceID(position);
        fieldModel.items[instanceID] = item;
    }

    /// <summary>
    /// Reads the cells of the window whose top-left corner is at position, going column by column.
    /// Only cells that are positive in the pattern are read, so list order and length follow the
    /// pattern's layout.
    /// </summary>
    private List<Item> GetPatternItems(Position position, IPattern pattern)
    {
        List<Item> items = new List<Item>();
        int width = pattern.Width;
        int height = pattern.Height;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                // Cells the pattern leaves at zero or below are not part of the shape, so they are
                // skipped.
                if (pattern[x, y] > 0)
                {
                    Item item = GetItem(position.x + x, position.y + y);
                    items.Add(item);
                }
            }
        }
        return items;
    }

    /// <summary>
    /// Same walk as GetPatternItems, but it returns only the item IDs.
    /// </summary>
    private List<int> GetPatternItemIDs(Position position, IPattern pattern)
    {
        List<int> itemIDs = new List<int>();
        int width = pattern.Width;
        int height = pattern.Height;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                if (pattern[x, y] > 0)
                {
                    Item item = GetItem(position.x + x, position.y + y);
                    itemIDs.Add(item.id);
                }
            }
        }
        return itemIDs;
    }

    private List<int> GetPatternInstanceIDs(Position position, IPattern pattern)
    {
        List<int> instanceIDs = new List<int>();
        int width = position.x + pattern.Width;
        int height = position.y + pattern.Height;
        for (int x = position.x; x < width; x++)
        {
            for (int y = position.y; y < height; y++)
            {
                if (pattern[x, y] > 0)
                {
                    int instanceID = GetInstanceID(x, y);
                    instanceIDs.Add(instanceID);
                }
            }
        }
        return instanceIDs;
    }

    // 2D GetItems
    private List<Item> GetItems()
    {
        // Lists every board item, column by column from the left, each column from the top.
        List<Item> itemList = new List<Item>();
        int width = GetWidth();
        int height = GetHeight();
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                Item item = GetItem(x, y);
                itemList.Add(item);
            }
        }
        return itemList;
    }

    // 2D GetFrontItems
    private List<Item> GetFrontItems(int instanceID)
    {
        // Returns up to four neighbors, in the order left, right, up, down. Neighbors off the
        // board are left out, so a corner item has only two.
        List<Item> itemList = new List<Item>();
        int width = fieldModel.width;
        int height = fieldModel.height;
        Position position = GetItemPosition(instanceID);

        // add left item
        bool left = position.x > 0;
        if (left)
        {
            Item item = GetItem(position.x - 1, position.y);
            itemList.Add(item);
        }

        // add right item
        bool right = position.x < width - 1;
        if (right)
        {
            Item item = GetItem(position.x + 1, position.y);
            itemList.Add(item);
        }

        // add up item
        bool up = position.y > 0;
        if (up)
        {
            Item item = GetItem(position.x, position.y - 1);
            itemList.Add(item);
        }

        // add down item
        bool down = position.y < height - 1;
        if (down)
        {
            Item item = GetItem(position.x, position.y + 1);
            itemList.Add(item);
        }
        return itemList;
    }

    // 2D GetRectItems
    private List<Item> GetRectItems(Position center, int width, int height)
    {
        List<Item> itemList = new List<Item>();
        // With width and height of 3, the half sizes are 1, so the block covers the center and one
        // cell on each side. Cells off the board are skipped, which leaves 4 items at a corner.
        int halfWidth = width / 2;
        int halfHeight = height / 2;
        for (int x = center.x - halfWidth; x <= center.x + halfWidth; x++)
        {
            for (int y = center.y - halfHeight; y <= center.y + halfHeight; y++)
            {
                bool safeWidth = x >= 0 && x < fieldModel.width;
                bool safeHeight = y >= 0 && y < fieldModel.height;
                if (safeHeight && safeWidth)
                {
                    Item item = GetItem(x, y);
                    itemList.Add(item);
                }
            }
        }
        return itemList;
    }

    // 2D GetCrossItems
    private List<Item> GetCrossItems(Position center)
    {
        // Walks the whole board and keeps each cell in the center's row or column. The center cell
        // appears once, giving width + height − 1 items.
        List<Item> itemList = new List<Item>();
        int width = fieldModel.width;
        int height = fieldModel.height;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                if (x == center.x || y == center.y)
                {
                    Item item = GetItem(x, y);
                    itemList.Add(item);
                }
            }
        }
        return itemList;
    }

    // 2D GetLineItems
    private List<Item> GetLineItems(Position center, bool horizontal)
    {
        // A horizontal line takes the whole row of the center. Otherwise it takes the whole
        // column.
        return (horizontal) ? GetRowItems(center.y) : GetColumnItems(center.x);
    }

    // 2D GetRowItems
    private List<Item> GetRowItems(int row)
    {
        // Row order runs left to right. Pass and CheckRow rely on a full row.
        List<Item> itemList = new List<Item>();

        // loop for slots items
        int width = fieldModel.width;
        for (int x = 0; x < width; x++)
        {
            Item item = GetItem(x, row);
            itemList.Add(item);
        }
        return itemList;
    }

    // 2D GetColumnItems
    private List<Item> GetColumnItems(int column)
    {
        List<Item> itemList = new List<Item>();

        // loop for slots items
        int height = fieldModel.height;
        for (int y = 0; y < height; y++)
        {
            Item item = GetItem(column, y);
            itemList.Add(item);
        }
        return itemList;
    }

    /// <summary>
    /// Keeps only the items that can be destroyed. The filter methods below do the same for
    /// explode, fire and pass, and keep the input order.
    /// </summary>
    private List<Item> TrimDestruct(List<Item> items)
    {
        List<Item> itemList = new List<Item>();
        foreach (Item item in items)
        {
            if (item.CanDestruct)
            {
                itemList.Add(item);
            }
        }
        return itemList;
    }

    private List<Item> TrimExplode(List<Item> items)
    {
        List<Item> itemList = new List<Item>();
        foreach (Item item in items)
        {
            if (item.CanExplode)
            {
                itemList.Add(item);
            }
        }
        return itemList;
    }

    private List<Item> TrimFire(List<Item> items)
    {
        List<Item> itemList = new List<Item>();
        foreach (Item item in items)
        {
            if (item.CanFire)
            {
                itemList.Add(item);
            }
        }
        return itemList;
    }

    private List<Item> TrimPass(List<Item> items)
    {
        List<Item> itemList = new List<Item>();
        foreach (Item item in items)
        {
            if (item.CanPass)
            {
                itemList.Add(item);
            }
        }
        return itemList;
    }

    /// <summary>
    /// An item is added once for each entry in types that equals its type, so repeated type names
    /// repeat items.
    /// </summary>
    private List<Item> TrimType(List<Item> items, params string[] types)
    {
        List<Item> itemList = new List<Item>();
        foreach (Item item in items)
        {
            foreach (string type in types)
            {
                if (type == item.type)
                {
                    itemList.Add(item);
                }
            }
        }
        return itemList;
    }

    /// <summary>
    /// Walks the board column by column. The break adds each item at most once, even when itemIDs
    /// repeats.
    /// </summary>
    private List<Item> GetItemsByID(params int[] itemIDs)
    {
        List<Item> itemList = new List<Item>();
        int width = fieldModel.width;
        int height = fieldModel.height;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                Item item = GetItem(x, y);
                foreach (int itemID in itemIDs)
                {
                    if (itemID == item.id)
                    {
                        itemList.Add(item);
                        break;
                    }
                }
            }
        }
        return itemList;
    }

    /// <summary>
    /// Same walk as GetItemsByID, matching on type. Default, Bonus and Fire are the types other
    /// methods ask for.
    /// </summary>
    private List<Item> GetItemsByType(params string[] types)
    {
        List<Item> itemList = new List<Item>();
        int width = fieldModel.width;
        int height = fieldModel.height;
        for (int x = 0; x < width; x++)
        {
            for (int y = 0; y < height; y++)
            {
                Item item = GetItem(x, y);
                foreach (string type in types)
                {
                    if (type == item.type)
                    {
                        itemList.Add(item);
                        break;
                    }
                }
            }
        }
        return itemList;
    }

    private List<Item> GetItemsByPosition(params Position[] positions)
    {
        List<Item> itemList = new List<Item>();
        foreach (Position position in positions)
        {
            Item item = GetItem(position);
            itemList.Add(item);
        }
        return itemList;
    }

    private List<Item> GetItemsByInstanceID(params int[] instanceIDs)
    {
        List<Item> itemList = new List<Item>();
        foreach (int instanceID in instanceIDs)
        {
            Item item = GetItem(instanceID);
            itemList.Add(item);
        }
        return itemList;
    }

    /// <summary>
    /// Builds a new shuffled list by inserting each item at a random index from 0 to the current
    /// length. Range's upper bound is exclusive, hence the + 1. The input list is left unchanged.
    /// </summary>
    private List<T> Randomize<T>(List<T> items)
    {
        List<T> itemList = new List<T>();
        int count = items.Count;
        for (int i = 0; i < count; i++)
        {
            T item = items[i];
            int seed = UnityEngine.Random.Range(0, itemList.Count + 1);
            itemList.Insert(seed, item);
        }
        return itemList;
    }

    /// <summary>
    /// These overloads change items in place, so every reference to the same item sees the new ID.
    /// </summary>
    private void SetItemID(int itemID, List<Item> items)
    {
        foreach (Item item in items)
        {
            item.id = itemID;
        }
    }

    private void SetItemID(int itemID, params Item[] items)
    {
        foreach (Item item in items)
        {
            item.id = itemID;
        }
    }

    private void SetItemID(int itemID, List<int> instanceIDs)
    {
        foreach (int instanceID in instanceIDs)
        {
            Item item = GetItem(instanceID);
            item.id = itemID;
        }
    }

    private void SetItemID(int itemID, params int[] instanceIDs)
    {
        foreach (int instanceID in instanceIDs)
        {
            Item item = GetItem(instanceID);
            item.id = itemID;
        }
    }

    /// <summary>
    /// Setting a type, Empty in most calls, is how the cascade marks cells for Compress and Spawn
    /// to handle.
    /// </summary>
    private void SetItemType(string type, List<Item> items)
    {
        foreach (Item item in items)
        {
            item.type = type;
        }
    }

    private void SetItemType(string type, params Item[] items)
    {
        foreach (Item item in items)
        {
            item.type = type;
        }
    }

    private void SetItemType(string type, List<int> instanceIDs)
    {
        foreach (int instanceID in instanceIDs)
        {
            Item item = GetItem(instanceID);
            item.type = type;
        }
    }

    private void SetItemType(string type, params int[] instanceIDs)
    {
        foreach (int instanceID in instanceIDs)
        {
            Item item = GetItem(instanceID);
            item.type = type;
        }
    }

    /// <summary>
    /// AddAction and EnqueueAction read the action name when they record an item, so it must be set
    /// before that call.
    /// </summary>
    private void SetItemAction(string action, List<Item> items)
    {
        foreach (Item item in items)
        {
            item.action = action;
        }
    }

    private void SetItemAction(string action, params Item[] items)
    {
        foreach (Item item in items)
        {
            item.action = action;
        }
    }

    private void SetItemAction(string action, List<int> instanceIDs)
    {
        foreach (int instanceID in instanceIDs)
        {
            Item item = GetItem(instanceID);
            item.action = action;
        }
    }

    private void SetItemAction(string action, params int[] instanceIDs)
    {
        foreach (int instanceID in instanceIDs)
        {
            Item item = GetItem(instanceID);
            item.action = action;
        }
    }
    #endregion Checked
	#endregion Logic
}
