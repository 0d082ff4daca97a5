// Small working replacement of the object-pool script that TileControl and CityTile call.
// Recycle deactivates an instance and keeps it; the next Spawn of the same prefab reactivates a
// kept one at the position before it instantiates a new one.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    static readonly Dictionary<GameObject, List<GameObject>> kept = new Dictionary<GameObject, List<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public static void CreatePool<T>(T prefab) where T : Component
    {
        if (!kept.ContainsKey(prefab.gameObject)) kept[prefab.gameObject] = new List<GameObject>();
    }

    public static T Spawn<T>(this T prefab) where T : Component
    {
        return prefab.Spawn(prefab.transform.position);
    }

    public static T Spawn<T>(this T prefab, Vector3 position) where T : Component
    {
        GameObject obj;
        List<GameObject> pool;
        kept.TryGetValue(prefab.gameObject, out pool);
        if (pool != null && pool.Count > 0)
        {
            obj = pool[pool.Count - 1];
            pool.RemoveAt(pool.Count - 1);
            obj.transform.position = position;
            obj.SetActive(true);
        }
        else
        {
            obj = (GameObject)Object.Instantiate(prefab.gameObject, position, prefab.transform.rotation);
        }
        // Without a pool the instance is not tracked, and recycling it destroys it.
        if (pool != null) prefabOf[obj] = prefab.gameObject;
        return obj.GetComponent<T>();
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        GameObject prefab;
        if (prefabOf.TryGetValue(obj.gameObject, out prefab))
        {
            obj.gameObject.SetActive(false);
            kept[prefab].Add(obj.gameObject);
        }
        else Object.Destroy(obj.gameObject);
    }
}
