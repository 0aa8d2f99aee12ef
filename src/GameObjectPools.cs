using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One named pool of scene objects, kept under a container object of the same name at the world
/// origin. Members are reused per prefab: a pool whose prefab changes between calls (ball, power
/// orb, power hit) hands back only clones of the prefab asked for.
/// </summary>
public class GameObjectPool
{
    private Transform m_Parent;
    private GameObject m_Prefab;
    private readonly Dictionary<GameObject, Queue<GameObject>> m_FreeDic = new Dictionary<GameObject, Queue<GameObject>>();
    private readonly Dictionary<GameObject, GameObject> m_PrefabDic = new Dictionary<GameObject, GameObject>();
    private readonly List<GameObject> m_ActiveList = new List<GameObject>();

    /// <summary>
    /// Resources path of the pool's own prefab; null for pools that are always given one.
    /// </summary>
    protected virtual string PrefabPath { get { return null; } }

    public void Init(string poolName)
    {
        GameObject parent = new GameObject();
        parent.name = poolName;
        m_Parent = parent.transform;
    }

    public GameObject Get(Vector3 position)
    {
        if (m_Prefab == null)
        {
            m_Prefab = Resources.Load(PrefabPath) as GameObject;
        }
        return Get(position, m_Prefab);
    }

    /// <summary>
    /// The object is placed before it becomes active, because the members' OnEnable reads the
    /// position.
    /// </summary>
    public GameObject Get(Vector3 position, GameObject prefab)
    {
        GameObject obj;
        Queue<GameObject> freeQueue;
        if (m_FreeDic.TryGetValue(prefab, out freeQueue) && freeQueue.Count > 0)
        {
            obj = freeQueue.Dequeue();
            obj.transform.position = position;
        }
        else
        {
            obj = Object.Instantiate(prefab, position, prefab.transform.rotation, m_Parent);
            m_PrefabDic.Add(obj, prefab);
        }
        m_ActiveList.Add(obj);
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Objects not handed out by this pool, or already back in it, are left alone.
    /// </summary>
    public void Release(GameObject obj)
    {
        if (obj == null || !m_ActiveList.Remove(obj))
        {
            return;
        }
        obj.SetActive(false);
        GameObject prefab = m_PrefabDic[obj];
        if (!m_FreeDic.ContainsKey(prefab))
        {
            m_FreeDic.Add(prefab, new Queue<GameObject>());
        }
        m_FreeDic[prefab].Enqueue(obj);
    }

    public void ReleaseAll()
    {
        foreach (GameObject obj in GetAllActive())
        {
            Release(obj);
        }
    }

    public List<GameObject> GetAllActive()
    {
        return new List<GameObject>(m_ActiveList);
    }
}

public class BulletPool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Bullet/Bullet"; } }
}

public class ObstacleOnePool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Obstacle/Obstacle1"; } }
}

public class ObstacleTwoPool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Obstacle/Obstacle2"; } }
}

public class ObstacleThreePool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Obstacle/Obstacle3"; } }
}

public class ObstacleFourPool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Obstacle/Obstacle4"; } }
}

public class DiamondPool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Diamond/Diamond"; } }
}

public class CircleOnePool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Circle/Circle1"; } }
}

public class CircleTwoPool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Circle/Circle2"; } }
}

public class CircleThreePool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Circle/Circle3"; } }
}

public class CircleFourPool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Circle/Circle4"; } }
}

public class LevelObjPool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Level/LevelObj"; } }
}

/// <summary>
/// Planet balls; the prefab comes from BallModel with each call.
/// </summary>
public class BallPool : GameObjectPool
{
}

/// <summary>
/// Power orbs; the prefab (Prefab/Power/Power n) comes from PowerModel with each call.
/// </summary>
public class PowerPool : GameObjectPool
{
}

/// <summary>
/// Power-orb hits; the prefab (Prefab/PowHit/powHit n) comes from PowerModel with each call.
/// </summary>
public class PowHitPool : GameObjectPool
{
}

public class HitEffectPool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Effect/HitEffect"; } }
}

public class BlackHolePool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/BlackHole/BlackHole"; } }
}

public class LittleDiamondPool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Diamond/LittleDiamond"; } }
}

public class CycleHitPool : GameObjectPool
{
    protected override string PrefabPath { get { return "Prefab/Effect/CycleHit"; } }
}
