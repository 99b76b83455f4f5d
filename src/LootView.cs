/*
 * During an unfinished game, each field action can spawn an icon for every item action whose item
 * ID is in the serialized items list. The icon flies from that item's board slot to a fixed
 * destination, with at most maxCount flights at once. Each flight is a coroutine that adds itself
 * to count, calls Pass once past 60% progress, moves the icon along the curve, then destroys it
 * and subtracts itself again.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

public class LootView : View
{
    [Inject] public IFieldData FieldData { get; set; }
    [Inject] public IGameData GameData { get; set; }

    [Inject] public IConfigData ConfigData { get; set; }
    [Inject] public ISpriteData SpriteData { get; set; }

    [SerializeField] private UISlot[] slots;
    [SerializeField] private Transform lootContainer;
    [SerializeField] private Transform lootDestination;

    [SerializeField] private ItemView lootPrefab;

    [SerializeField] private float duration;
    [SerializeField] private AnimationCurve curve;

    [SerializeField] private List<int> items;

    [SerializeField] private int maxCount;
    private int count;

    public void ExecuteAction(FieldAction fieldAction)
    {
        bool complete = GameData.CheckComplete();
        bool over = GameData.CheckOver();

        if (complete || over)
        {
            return;
        }

        Vector3 destination = lootDestination.position;

        foreach (ItemAction itemAction in fieldAction.Actions)
        {
            EventInfo @event = itemAction.Action;
            int itemID = itemAction.ItemID;
            string goal = @event.ID;

            // StartCoroutine runs LootRoutine up to its first yield at once, so count rises before
            // the next action is checked. With maxCount 3 and five matching actions, three icons
            // fly.
            bool limit = count < maxCount;
            bool contain = items.Contains(itemID);

            if (limit && contain)
            {
                Position position = itemAction.Position;
                Vector3 from = GetSlotPosition(position);

                ItemInfo item = ConfigData.GetItem(itemID);
                Sprite sprite = SpriteData[item.Icon];

                ItemView view = Instantiate(lootPrefab);
                view.Generate();
                Transform loot = view.transform;
                // Parenting under lootContainer lets OnDisable find and destroy icons still in
                // flight.
                loot.SetParent(lootContainer, false);
                view.SetIcon(sprite);

                IEnumerator routine = LootRoutine(view, from, destination);
                StartCoroutine(routine);
            }
        }
    }

    private IEnumerator LootRoutine(ItemView loot, Vector3 from, Vector3 to)
    {
        count += 1;

        Transform target = loot.transform;

        Vector3 delta = to - from;

        bool pass = false;
        float value = 0f;

        while (value <= 1f)
        {
            // The 0.6 threshold is checked against progress before this frame's step, and the flag
            // limits Pass to one call per flight.
            if (value >= 0.6f && !pass)
            {
                pass = true;
                loot.Pass();
            }

            // Progress grows by frame time over duration. With duration 0.5 at 60 fps, a flight
            // lasts about 30 frames, and its last step can push the value past 1.
            value += Time.deltaTime / duration;

            float lerp = curve.Evaluate(value);
            Vector3 position = from + delta * lerp;
            target.position = position;

            yield return null;
        }

        Destroy(target.gameObject);

        count -= 1;
    }

    /// <summary>
    /// Disabling the view stops the flights before their end, so their icons go and the cap counts
    /// from zero again.
    /// </summary>
    private void OnDisable()
    {
        foreach (Transform loot in lootContainer)
        {
            Destroy(loot.gameObject);
        }

        count = 0;
    }

    private UISlot GetSlot(Position position)
    {
        int width = FieldData.GetWidth();
        // Slots are stored row by row. On a field 5 wide, position (2, 1) maps to index 7.
        int index = position.y * width + position.x;
        return slots[index];
    }

    private Vector3 GetSlotPosition(Position position)
    {
        UISlot slot = GetSlot(position);
        Transform transform = slot.transform;
        return transform.position;
    }
}
