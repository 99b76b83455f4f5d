/*
 * Holds the shared data for a grid board, along with small list helpers. Extension adds count
 * checks and an in-place random shuffle. FieldModel keeps per-cell int arrays, two queues of
 * FieldAction, items keyed by int, and lists of match and tip patterns.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class Extension
{
    public static bool CheckFull(this IList collection)
    {
        // True for any non-empty list, not only a full one; an empty list gives false.
        return collection.Count > 0;
    }

    public static bool CheckEmpty(this IList collection)
    {
        return collection.Count == 0;
    }

    public static void Randomize<T>(this List<T> collection)
    {
        int count = collection.Count;

        // Walks from the last index down to 1 and swaps each slot with a random slot at or below
        // it, so each slot is settled once. Lists of zero or one element stay unchanged because
        // the loop body never runs.
        for (int a = count - 1; a > 0; a--)
        {
            // The integer Range excludes its upper bound, so rand is at most a and an element may
            // stay in its slot.
            int rand = Random.Range(0, a + 1);
            T buff = collection[a];
            collection[a] = collection[rand];
            collection[rand] = buff;
        }
    }
}

public class FieldModel
{
    public int height;
    public int width;
    public bool shift;
    public int[,] instanceIDs;
    public int[,] interact;
    public int[,] generate;
    public int[,] spawns;
    public Queue<FieldAction> actions;
    public Queue<FieldAction> subActions;
    public Dictionary<int, Item> items;
    public List<MatchPattern> matchPatterns;
    public List<TipPattern> tipPatterns;

    /// <summary>
    /// The grid arrays are not allocated here and stay null until something assigns them, for
    /// example once height and width are known.
    /// </summary>
    public FieldModel()
    {
        this.actions = new Queue<FieldAction>();
        this.subActions = new Queue<FieldAction>();
        this.items = new Dictionary<int, Item>();
        this.matchPatterns = new List<MatchPattern>();
        this.tipPatterns = new List<TipPattern>();
    }
}
