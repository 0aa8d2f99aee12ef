using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads the planet-ball prefab of a level's Starmodel from Resources/Prefab/Ball and caches it.
/// </summary>
public class BallModel : SingtonTemplet<BallModel>
{
    public Dictionary<string, GameObject> BallDic = new Dictionary<string, GameObject>();

    public GameObject GetBallModel(string name)
    {
        if (BallDic.ContainsKey(name))
        {
            return BallDic[name];
        }

        GameObject ballObj = Resources.Load("Prefab/Ball/" + name) as GameObject;
        BallDic.Add(name, ballObj);
        return BallDic[name];
    }
}
