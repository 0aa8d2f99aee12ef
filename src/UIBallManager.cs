/*
 * Collects the current level's ball names and colours in two lists kept in step by index.
 * ShowCurLevelBall loads each name's prefab from Resources under Prefab/UIBall, parents it, scales
 * it by 40 and tints it through UIBallInfo. ClearData empties the lists between levels.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBallManager : SingtonTemplet<UIBallManager>
{
    List<string> BallNameList = new List<string>();
    List<Color> BallColorList = new List<Color>();
    Dictionary<string, GameObject> BallDic = new Dictionary<string, GameObject>();
    /// <summary>
    /// 添加当前关卡的球信息
    /// </summary>
    /// <param name="name"></param>
    /// <param name="color"></param>
    public void AddCurLevelBallInfo(string name, Color color)
    {
        BallNameList.Add(name);
        BallColorList.Add(color);
    }
    GameObject GetBallModel(string name, Transform parent)
    {
        // A name with no matching prefab leaves tmpModel null.
        GameObject tmpModel = Resources.Load("Prefab/UIBall/" + name) as GameObject;
        GameObject gameModel = GameObject.Instantiate(tmpModel);
        gameModel.name = tmpModel.name;
        gameModel.transform.SetParent(parent);
        gameModel.transform.localScale = new Vector3(40, 40, 40);
        gameModel.transform.localPosition = Vector3.zero;
        // A repeated name overwrites the earlier entry, and ClearData leaves this dictionary as it
        // is.
        BallDic[name] = gameModel;
        return gameModel;
    }
    /// <summary>
    /// 创建当前关卡的球
    /// </summary>
    public void ShowCurLevelBall(Transform parent)
    {
        // Each recorded entry, duplicates included, gets its own instance.
        for (int a = 0; a < BallNameList.Count; a++)
        {
            GameObject gameModel = GetBallModel(BallNameList[a], parent);
            UIBallInfo info = gameModel.GetComponent<UIBallInfo>();
            info.SetInfo(BallColorList[a]);
            info.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 清除数据
    /// </summary>
    public void ClearData()
    {
        BallNameList.Clear();
        BallColorList.Clear();
    }
    /// <summary>
    /// 获取当前需要小球的数量
    /// </summary>
    /// <returns></returns>
    public int GetBallCount()
    {
        return BallNameList.Count;
    }
}
