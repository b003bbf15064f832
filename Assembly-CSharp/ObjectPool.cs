using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of a prefab: Spawn takes a recycled copy or instantiates one, and Recycle puts a
/// copy away, inactive, for that prefab's next Spawn.
/// </summary>
public static class ObjectPool
{
    private static Dictionary<GameObject, List<GameObject>> recycled = new Dictionary<GameObject, List<GameObject>>();
    private static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject Spawn(this GameObject prefab, Vector3 position)
    {
        return Spawn(prefab, position, prefab.transform.rotation);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> list;
        if (!recycled.TryGetValue(prefab, out list))
        {
            list = new List<GameObject>();
            recycled[prefab] = list;
        }
        GameObject obj = null;
        // Copies destroyed by a scene load are dropped on the way.
        while (obj == null && list.Count > 0)
        {
            obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
        }
        if (obj == null)
        {
            obj = Object.Instantiate(prefab);
            prefabOf[obj] = prefab;
        }
        obj.transform.position = position;
        obj.transform.rotation = rotation;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// An object that no Spawn made is destroyed instead.
    /// </summary>
    public static void Recycle(this GameObject obj)
    {
        GameObject prefab;
        if (!prefabOf.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        if (!recycled[prefab].Contains(obj))
        {
            recycled[prefab].Add(obj);
        }
    }
}
