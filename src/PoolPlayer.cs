using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pools the prefabs: 0 Cung, 1 Enemy, 2 Effect, 3 Bonus, 4 Skill. A handed-out instance is
/// inactive and has had its Awake; the caller fills it and then activates it.
/// </summary>
public class PoolPlayer : MonoBehaviour
{
    public static PoolPlayer current;
    public GameObject[] prefab;
    List<GameObject>[] _pool;

    void Awake()
    {
        current = this;
        _pool = new List<GameObject>[prefab.Length];
        for (int i = 0; i < prefab.Length; i++)
        {
            _pool[i] = new List<GameObject>();
        }
    }

    public GameObject GetPoolObject(int index)
    {
        for (int i = 0; i < _pool[index].Count; i++)
        {
            if (!_pool[index][i].activeSelf)
            {
                return _pool[index][i];
            }
        }
        // The prefab is active, so the new instance wakes up before it is put away.
        GameObject ob = Instantiate(prefab[index]);
        ob.SetActive(false);
        _pool[index].Add(ob);
        return ob;
    }
}
