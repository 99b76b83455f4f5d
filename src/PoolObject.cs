/*
 * Base for pooled MonoBehaviours; SetParent maps force to worldPositionStays false.
 */
using System;
using UnityEngine;

public class PoolObject : MonoBehaviour
{
    private event Action<PoolObject> onDestroy = delegate { };

    public virtual void SetParent(Transform parent, bool force)
    {
        transform.SetParent(parent, !force);
    }
}
