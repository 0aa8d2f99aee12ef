using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the level's object pools by name (PoolConfig). Reached as
/// SingtonTemplet&lt;GameObjectPoolManager&gt;.Instance.
/// </summary>
public class GameObjectPoolManager
{
    private readonly Dictionary<string, GameObjectPool> m_PoolDic = new Dictionary<string, GameObjectPool>();

    /// <summary>
    /// A name already registered returns the pool made the first time.
    /// </summary>
    public T CreatGameObjectPool<T>(string poolName) where T : GameObjectPool, new()
    {
        if (m_PoolDic.ContainsKey(poolName))
        {
            return m_PoolDic[poolName] as T;
        }
        T pool = new T();
        pool.Init(poolName);
        m_PoolDic.Add(poolName, pool);
        return pool;
    }

    public GameObject GetGameObject(string poolName, Vector3 position)
    {
        return m_PoolDic[poolName].Get(position);
    }

    public GameObject GetGameObjectForPrefab(string poolName, Vector3 position, GameObject prefab)
    {
        return m_PoolDic[poolName].Get(position, prefab);
    }

    public void RemoveGameObject(string poolName, GameObject go)
    {
        if (m_PoolDic.ContainsKey(poolName))
        {
            m_PoolDic[poolName].Release(go);
        }
    }

    public void RemoveAllGameObject(string poolName)
    {
        if (m_PoolDic.ContainsKey(poolName))
        {
            m_PoolDic[poolName].ReleaseAll();
        }
    }

    /// <summary>
    /// A copy: releasing while walking it is safe.
    /// </summary>
    public List<GameObject> GetAllActiveGameObject(string poolName)
    {
        if (m_PoolDic.ContainsKey(poolName))
        {
            return m_PoolDic[poolName].GetAllActive();
        }
        return new List<GameObject>();
    }
}
