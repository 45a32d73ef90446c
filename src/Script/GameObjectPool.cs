/*
 * Offers a get and put pair over caller-supplied lists of inactive objects, plus two public lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool : MonoSingleton<GameObjectPool>
{
    public List<GameObject> weaponPool;
    /// <summary>
    /// 身体对象回收池
    /// </summary>
    public List<GameObject> bodySlicePool;

    void Awake()
    {

    }

    /// <summary>
    /// Takes the first stored object, reactivates it and returns it; an empty list makes it
    /// instantiate prefab instead, unparented.
    /// </summary>
    public GameObject Get(List<GameObject> list, GameObject prefab)
    {
        GameObject go = null;

        if (list == null)
        {
            list = new List<GameObject>();
        }

        if (list.Count > 0)
        {
            go = list[0];
            list.Remove(go);
            go.SetActive(true);
        }

        else
        {
            go = GameObject.Instantiate<GameObject>(prefab);
        }

        return go;
    }
    /// <summary>
    /// Appends the object and deactivates it so that Get can hand it out again.
    /// </summary>
    public void Put(List<GameObject> list, GameObject Instance)
    {
        if (list == null)
        {
            list = new List<GameObject>();
        }

        list.Add(Instance);
        Instance.SetActive(false);
    }
}
