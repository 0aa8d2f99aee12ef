/*
 * Loads JSON config tables from Resources/ConfigModel, deserializes them with Newtonsoft.Json into
 * the table fields, and answers lookups by scanning a table's list for a matching Id. A loader
 * must run before any lookup on its table, because until then the field is null and the scan
 * throws. Level ids pack the total level and the sub-level as total × 1000 + sub, so 2003 is
 * sub-level 3 of total 2. The count recursion walks sub-levels of LevelModel's current total id
 * and writes the summed cycle counts back to LevelModel.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// json表的管理单例
/// </summary>
public class JsonManager : SingtonTemplet<JsonManager>
{
    //数据结构体
    public ConfigModel.LevelModelInfo levelModelInfo;
    public ConfigModel.LevelColorModelInfo levelColorModelInfo;
    public ConfigModel.TotalLevelModelInfo totalLevelModelInfo;
    private int count;
    public ConfigModel.UnLockModelInfo unLockModelInfo;
    public ConfigModel.LanguageModelInfo languageModelInfo;

    /// <summary>
    /// 获取Json表中的数据
    /// </summary>
    /// <param name="name"></param>
    /// <param name="path"></param>
    /// <returns></returns>
    public string GetText(string name, string path = "ConfigModel/")
    {
        // Builds a Resources path such as ConfigModel/Level. If no TextAsset is there, Load
        // returns null and reading text throws NullReferenceException.
        return ((TextAsset)Resources.Load(path + name, typeof(TextAsset))).text;
    }

    /// <summary>
    /// T is inferred from the field passed as t, so each loader passes its own field. Only the JSON
    /// named by jsonStr is read, not the value of t.
    /// </summary>
    public T JsonDeserializeObject<T>(T t, string jsonStr)
    {
        return JsonConvert.DeserializeObject<T>(GetText(jsonStr));
    }

    //Level表
    public void GetLevelModelInfo(string jsonStr)
    {
        levelModelInfo = JsonDeserializeObject(levelModelInfo, jsonStr);
    }
    //筛选数据
    public ConfigModel.Level GetLevelData(int id)
    {
        // When no entry matches, a freshly constructed Level is returned rather than null, so a
        // miss shows only through its default fields.
        ConfigModel.Level level = new ConfigModel.Level();
        for (int i = 0; i < levelModelInfo.Level.Count; i++)
        {
            if (levelModelInfo.Level[i].Id == id)
            {
                level = levelModelInfo.Level[i];
                break;
            }
        }

        return level;
    }

    //判断当前关卡是否为遍历的最后一个关卡
    public bool IsLevelEnd(int id)
    {
        // Only the next consecutive id is checked. With 1001 and 1002 present, IsLevelEnd(1001) is
        // false and IsLevelEnd(1002) is true, and a gap makes an earlier level count as last.
        bool isEnd = true;
        for (int i = 0; i < levelModelInfo.Level.Count; i++)
        {
            if (levelModelInfo.Level[i].Id == id + 1)
            {
                isEnd = false;
                break;
            }

        }

        return isEnd;
    }

    /// <summary>
    /// Only the next expected sub-level is matched, so entries must appear in ascending order. For
    /// bigLevelId 3 it takes 3001, then 3002; if the list held 3002 before 3001, only 3001 would be
    /// collected.
    /// </summary>
    public List<ConfigModel.Level> GetLevelCount(int bigLevelId)
    {
        List<ConfigModel.Level> levels = new List<ConfigModel.Level>();

        int subLevel = 1;
        for (int i = 0; i < levelModelInfo.Level.Count; i++)
        {
            if (levelModelInfo.Level[i].Id == bigLevelId * 1000 + subLevel)
            {
                levels.Add(levelModelInfo.Level[i]);
                subLevel++;
            }
        }
        return levels;
    }

    public void GetLevelColorModelInfo(string jsonStr)
    {
        levelColorModelInfo = JsonDeserializeObject(levelColorModelInfo, jsonStr);
    }

    public ConfigModel.LevelColor GetLevelColorData(int colorId)
    {
        ConfigModel.LevelColor levelColor = new ConfigModel.LevelColor();
        for (int i = 0; i < levelColorModelInfo.LevelColor.Count; i++)
        {
            if (levelColorModelInfo.LevelColor[i].Id == colorId)
            {
                levelColor = levelColorModelInfo.LevelColor[i];
                break;
            }

        }
        return levelColor;
    }


    public void GetTotalLevelModelInfo(string jsonStr)
    {
        totalLevelModelInfo = JsonDeserializeObject(totalLevelModelInfo, jsonStr);
    }

    public ConfigModel.TotalLevel GetTotalLevelData(int Id)
    {
        ConfigModel.TotalLevel totalLevel = new ConfigModel.TotalLevel();
        for (int i = 0; i < totalLevelModelInfo.TotalLevel.Count; i++)
        {
            if (totalLevelModelInfo.TotalLevel[i].Id == Id)
            {
                totalLevel = totalLevelModelInfo.TotalLevel[i];
                break;
            }
        }
        return totalLevel;
    }

    //获取当前总id的指定色系编号
    public int GetSpecialLevelColorId(int totalId)
    {
        // Returns 0 when no total level has this Id.
        for (int i = 0; i < totalLevelModelInfo.TotalLevel.Count; i++)
        {
            if (totalLevelModelInfo.TotalLevel[i].Id == totalId)
            {
                return totalLevelModelInfo.TotalLevel[i].ColorId;
            }
        }

        return 0;
    }


    //判断当前关卡是否为遍历的最后一个关卡
    public bool IsTotalLevelEnd(int id)
    {
        bool isEnd = true;
        for (int i = 0; i < totalLevelModelInfo.TotalLevel.Count; i++)
        {
            if (totalLevelModelInfo.TotalLevel[i].Id == id + 1)
            {
                isEnd = false;
                break;
            }

        }

        return isEnd;
    }


    //重新计数总的个数
    public void GetCurTotalLevelAllCount()
    {
        // The recursion adds into the count field, so the field is reset here before the walk
        // starts at sub-level 1.
        count = 0;
        GetCurLittleLevelAllCount(1);
    }

    /// <summary>
    /// 获取当前总id对应的所有小关id的循环个数以及怪物的出现个数
    /// </summary>
    private void GetCurLittleLevelAllCount(int subLevel)
    {
        int levelId = SingtonTemplet<LevelModel>.Instance.CurTotalLevelId * 1000 + subLevel;
        // IsLevelEnd(levelId - 1) is false exactly when level levelId exists, so recursion stops
        // at the first missing sub-level.
        if (!IsLevelEnd(levelId - 1))
        {
            // Slots are split on '|'. For example, "3|-1|5" adds CycleCount[0] and CycleCount[2],
            // so CycleCount needs at least as many entries as the longest ModelNum has slots.
            string[] modelNum = GetLevelData(levelId).ModelNum.Split(new char[] { '|' });
            for (int i = 0; i < modelNum.Length; i++)
            {
                if (modelNum[i] != "-1")
                {
                    count += SingtonTemplet<LevelModel>.Instance.CycleCount[i];
                }
            }

            subLevel++;
            GetCurLittleLevelAllCount(subLevel);
        }

        // Every recursion level writes the same running field, and the outermost call writes last,
        // after all deeper sub-levels have added to it.
        SingtonTemplet<LevelModel>.Instance.CurTotalAllCount = count;
    }



    public List<k> DeserializeJsonToList<T, k>() where T : class where k : class
    {
        // The table name, resource path and list property all come from k's type name. With k =
        // Level it loads ConfigModel/Level and calls T's getter get_Level; if T has no such public
        // property, GetMethod returns null and Invoke throws.
        string tableName = typeof(k).Name;
        T modelInfo = JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>("ConfigModel/" + tableName).text);
        return modelInfo.GetType().GetMethod("get_" + tableName).Invoke(modelInfo, null) as List<k>;
    }

    //字典
    public void DeserializeJsonToList<T>(List<T> list, out Dictionary<int, T> dictionary) where T : class
    {
        int id = 0;
        dictionary = new Dictionary<int, T>();
        for (int i = 0; i < list.Count; i++)
        {
            // Each element needs an int property named Id, or the unboxing cast fails. A repeated
            // Id makes Dictionary.Add throw ArgumentException.
            id = (int)list[i].GetType().GetProperty("Id").GetValue(list[i], null);
            dictionary.Add(id, list[i]);
        }

    }

    public bool IsExitSpecialLevel(int id)
    {
        for (int i = 0; i < totalLevelModelInfo.TotalLevel.Count; i++)
        {
            // True only when the matching entry also has ExitSpecial set to 1.
            if (totalLevelModelInfo.TotalLevel[i].Id == id && totalLevelModelInfo.TotalLevel[i].ExitSpecial == 1)
            {
                return true;
            }
        }
        return false;
    }


    public void GetUnLockModelInfo(string jsonStr)
    {
        unLockModelInfo = JsonDeserializeObject(unLockModelInfo, jsonStr);
    }

    public ConfigModel.UnLock GetUnLockData(int id)
    {
        ConfigModel.UnLock unLock = new ConfigModel.UnLock();
        for (int i = 0; i < unLockModelInfo.UnLock.Count; i++)
        {
            if (unLockModelInfo.UnLock[i].Id == id)
            {
                unLock = unLockModelInfo.UnLock[i];
                break;
            }
        }

        return unLock;
    }

    public void GetLanguageModelInfo(string jsonStr)
    {
        languageModelInfo = JsonDeserializeObject(languageModelInfo, jsonStr);
    }

    public ConfigModel.Language GetLanguageData(int id)
    {
        ConfigModel.Language language = new ConfigModel.Language();
        for (int i = 0; i < languageModelInfo.Language.Count; i++)
        {
            if (languageModelInfo.Language[i].Id == id)
            {
                language = languageModelInfo.Language[i];
                break;
            }
        }

        return language;
    }
}
