/*
 * Fixed-size object pool. The constructor instantiates capacity copies of the prefab under the
 * container and records each one both in a queue of available items and in a list of all created
 * items. Pop takes from the queue and Push returns to it, and the pool never grows.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolContainer<T> where T : PoolObject
{
    private Queue<T> pool;
    private List<T> items;
    private Transform container;

    public PoolContainer(T prefab, int capacity, Transform container)
    {
        pool = new Queue<T>();
        items = new List<T>();
        this.container = container;

        for (int i = 0; i < capacity; i++)
        {
            // Instantiate returns an Object, so it is cast to T; force=true makes PoolObject
            // reparent with worldPositionStays false.
            T item = (T)MonoBehaviour.Instantiate(prefab);
            item.SetParent(container, true);
            pool.Enqueue(item);
            items.Add(item);
        }
    }

    public List<T> Items
    {
        get { return items; }
    }

    public int Count
    {
        get { return pool.Count; }
    }

    public int TotalCount
    {
        get { return items.Count; }
    }

    /// <summary>
    /// Clear empties only the available queue; Items and TotalCount still cover every created
    /// object.
    /// </summary>
    public void Clear()
    {
        pool.Clear();
    }

    /// <summary>
    /// An item that is already queued is ignored, so a double return does not duplicate it; the
    /// Contains check is linear in the queue size.
    /// </summary>
    public void Push(PoolObject item)
    {
        if (!pool.Contains(item as T))
        { pool.Enqueue(item as T); }
    }

    /// <summary>
    /// Dequeue on an empty queue throws InvalidOperationException, because the pool does not create
    /// more items.
    /// </summary>
    public T Pop()
    {
        return pool.Dequeue();
    }

    public bool Contains(T item)
    {
        return pool.Contains(item);
    }
}
