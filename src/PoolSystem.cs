using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out inactive copies of a prefab under a parent: new ones while fewer than size exist, then
/// the oldest again.
/// </summary>
public class PoolSystem {
    private readonly int size;
    private readonly Transform prefab;
    private readonly GameObject parent;
    private readonly Queue<Transform> pool = new Queue<Transform>();

    public PoolSystem(int size, Transform prefab, GameObject parent) {
        this.size = size;
        this.prefab = prefab;
        this.parent = parent;
    }

    public Transform GetObject() {
        Transform obj;
        if (pool.Count < size) {
            obj = Object.Instantiate(prefab, parent.transform.position, prefab.rotation);
            obj.parent = parent.transform;
        } else {
            obj = pool.Dequeue();
        }
        obj.gameObject.SetActive(false);
        pool.Enqueue(obj);
        return obj;
    }
}
