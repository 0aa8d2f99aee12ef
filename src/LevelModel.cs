/*
 * Singleton state for the current level. It reads the level's table entry through JsonManager,
 * slices its '|'-separated per-ring strings by CurCycle, and drives LevelManager to spawn the
 * power orbs and obstacles for that ring. It also places objects on a ring around Center, decides
 * per ring whether a crit burst fires, and tracks completion progress with a rollback count. It
 * pops objects from two holding lists and sets the skybox colors. CurTotalLevelId and
 * CurLevelIndex pick the level and CurCycle picks the ring, so all must be set before the getters
 * run, and InitCycleCount must run before anything indexes CycleCount.
 */
using ConfigModel;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using CultureUI;

public class LevelModel : SingtonTemplet<LevelModel>
{
    /// <summary>
    /// Share of a ring's ball count fired as one burst on a crit; GetSpeedData sets it to 0.2 on
    /// each call.
    /// </summary>
    private float critBurstRatio;
    public bool CurCycleIsCrit = false;
    public bool GameIsPause = false;
    public bool IsMenu = false;
    public int EXUnLockLevel = 0; //解锁配置表中Unlock_Level - 1(满足条件的关卡ID)
    public readonly int EXUnLockId = 2;
    public bool EXIsInitScok = false;
    public int CurTotalAllCount = 0;
    public int CurTempCompleteCount = 0;
    public int CurRealCompleteCount = 0;
    /// <summary>
    /// Balls per ring, indexed by ring number; InitCycleCount fills it with 36, 48, 60 and 72 for
    /// rings 0 to 3.
    /// </summary>
    public List<int> CycleCount = new List<int>();
    public int CurCycle = 0;
    public LevelManager levelManager;
    public LevelColor levelColor;
    public bool IsFail = false;
    /// <summary>
    /// The five fields from here are scratch values for GetCyclePos and are overwritten on each
    /// call; y holds the world z coordinate.
    /// </summary>
    private float hudu;
    private float x;
    private float y;
    private float angle;
    private float curChangeAngle;
    /// <summary>
    /// Direction sign for the current ring as read from the table by GetCurCycleDir; GetCyclePos
    /// multiplies the angle by it.
    /// </summary>
    public int CurCycleDir;
    public float CycleContinuityInitTime = 0;
    public float CycleIntervalInitTime;
    public float WeaponPower;
    /// <summary>
    /// MaxRandom and CurRandomCompareValue set the crit odds: a crit happens when a roll in [0,
    /// MaxRandom) falls below the compare value, and MaxRandom 1 means every roll crits.
    /// </summary>
    public int MaxRandom;
    public int CurRandomCompareValue;
    public bool IsMoveObstacle = false;
    public int FailIndex = 0;
    public bool IsFailResurrecte = false;
    private bool IsCrit = false;
    public bool IsEnterEXState = false;
    public bool IsUpdateCreate = false;//动态增加球状态

    #region 动态生成球
    public int CurTotalLevelId = 1;
    public int CurLevelIndex = 1;
    /// <summary>
    /// Ring center in world space; GetLevelCenter sets it and GetCyclePos places objects around it.
    /// </summary>
    public Vector3 Center = Vector3.zero;
    public bool PlaneIsReady = true;
    /// <summary>
    /// Holding lists that GetLastLevelObj and GetLastBallObj drain front first and
    /// ResetLevelObjPool empties.
    /// </summary>
    public List<GameObject> tempLevelObjList = new List<GameObject>();
    public List<GameObject> tempBallObjList = new List<GameObject>();

    public List<ObstacleInfo> EXHitList = new List<ObstacleInfo>();
    public List<ObstacleInfo> EXHitDiamondList = new List<ObstacleInfo>();
    public readonly int BulletSpeed = 9;
    public bool IsResetTime = true;
    public readonly float CycleContinuityTime = 0.1f;
    public float CycleIntervalTime = 0.01f;
    public int CycleTimeCount = 1;
    public float EXSingle = 1.00f;
    public float EXTotalUseTime = 5f;
    public readonly int CreateCycleCount = 3;
    public int CurCirtCycleCount = 1;
    public List<BulletInfo> CurCreateCycleObj = new List<BulletInfo>();

    #endregion

    #region 天空背景色
    public Color CurBulletColor;
    public Color LastTopColor; //记录前一个关卡天空背景色,用于过渡
    public Color LastBottomColor;
    public Color tempTopColor;
    public Color tempBottomColor;

    #endregion

    /// <summary>
    /// Sets the spawn interval and CycleTimeCount for CurCycle, rolling once for a crit. On a crit
    /// the count is the ring's ball count times 0.2, truncated: ring 0 gives 36 * 0.2 = 7.2, so 7,
    /// and ring 1 gives 9. Without a crit, rings 0 and 1 get 2 and rings 2 and 3 get 3. For a
    /// CurCycle outside 0 to 3, only the crit flag and the ratio are reset and the other values
    /// stay as they were.
    /// </summary>
    public void GetSpeedData()
    {
        CurCycleIsCrit = false;
        critBurstRatio = 0.2f;
        if (CurCycle == 0)
        {
            CycleIntervalTime = 0.02f;
            if (GetCurCreateCount())
            {
                CycleTimeCount = (int)(CycleCount[0] * critBurstRatio);
                CurCycleIsCrit = true;
            }
            else
            {
                CycleTimeCount = 2;
            }

        }
        else if (CurCycle == 1)
        {
            CycleIntervalTime = 0.025f;
            if (GetCurCreateCount())
            {
                CycleTimeCount = (int)(CycleCount[1] * critBurstRatio);
                CurCycleIsCrit = true;
            }
            else
            {
                CycleTimeCount = 2;
            }

        }
        else if (CurCycle == 2)
        {
            CycleIntervalTime = 0.025f;
            if (GetCurCreateCount())
            {
                CycleTimeCount = (int)(CycleCount[2] * critBurstRatio);
                CurCycleIsCrit = true;
            }
            else
            {
                CycleTimeCount = 3;
            }

        }
        else if (CurCycle == 3)
        {
            CycleIntervalTime = 0.03f;
            if (GetCurCreateCount())
            {
                CycleTimeCount = (int)(CycleCount[3] * critBurstRatio);
                CurCycleIsCrit = true;
            }
            else
            {
                CycleTimeCount = 3;
            }

        }
    }

    /// <summary>
    /// Must run before the crit branch of GetSpeedData or GetCurCount, which index this list by
    /// ring; clearing first keeps exactly four entries on repeated calls.
    /// </summary>
    public void InitCycleCount()
    {
        CycleCount.Clear();
        CycleCount.Add(36);
        CycleCount.Add(48);
        CycleCount.Add(60);
        CycleCount.Add(72);
    }

    /// <summary>
    /// Combined id: CurTotalLevelId 3 and CurLevelIndex 5 give 3005. CurLevelIndex must stay below
    /// 1000 for ids to be unique. Setting 3005 sets the two parts back to 3 and 5.
    /// </summary>
    public int CurLevelId
    {
        get => CurTotalLevelId * 1000 + CurLevelIndex;
        set { CurTotalLevelId = value / 1000; CurLevelIndex = value % 1000; }
    }

    /// <summary>
    /// Turns a crit chance into the odds used by GetCurCreateCount. A value that prints as 1 makes
    /// every roll crit and sets CurCirtCycleCount to CreateCycleCount. Otherwise GetMaxValue
    /// derives the odds from the decimal text and CurCirtCycleCount is left unchanged.
    /// </summary>
    public void GetCritCycleCount(float crit)
    {
        MaxRandom = 1;
        if (crit.ToString() == "1" || crit.ToString() == "1.0")
        {
            CurCirtCycleCount = CreateCycleCount;
        }
        else
        {
            GetMaxValue(crit.ToString());
        }
    }


    /// <summary>
    /// True only when the text is made of digits, so a decimal point or a sign fails it.
    /// </summary>
    private bool IsInteger(string s)
    {
        string Reg = @"^\d*$";
        return System.Text.RegularExpressions.Regex.IsMatch(s, Reg);
    }

    public bool GetCurCreateCount()
    {
        if (MaxRandom == 1)
        {
            IsCrit = true; //100%暴击
        }
        else
        {
            // The int overload excludes the upper bound. With MaxRandom 10 and compare value 5,
            // the rolls 0–4 crit.
            if (UnityEngine.Random.Range(0, MaxRandom) < CurRandomCompareValue)
            {
                IsCrit = true;
            }
            else
            {
                IsCrit = false;
            }
        }

        return IsCrit;
    }

    /// <summary>
    /// Multiplies the decimal by ten per step until its text has no point, multiplying MaxRandom by
    /// ten each time. For 0.5, "0.5" fails, MaxRandom becomes 10 and "5" passes, so the chance is 5
    /// in 10. For 0.25, two steps give 25 in 100.
    /// </summary>
    private void GetMaxValue(string s)
    {
        if (!IsInteger(s))
        {
            MaxRandom *= 10;
            GetMaxValue(((float.Parse(s)) * 10) + "");
        }
        else
        {
            CurRandomCompareValue = int.Parse(s);
        }
    }

    /// <summary>
    /// Looks the entry up by the combined CurLevelId on every call; the ring getters below call it
    /// repeatedly.
    /// </summary>
    public Level GetLevelInfo()
    {
        return SingtonTemplet<JsonManager>.Instance.GetLevelData(CurLevelId);
    }

    /// <summary>
    /// ModelNum holds one "colorId,dir" entry per ring, separated by '|'. Without a '|' it is the
    /// single ring's entry.
    /// </summary>
    private string[] GetCycleData()
    {
        if (GetLevelInfo().ModelNum.Contains("|"))
        {
            return GetLevelInfo().ModelNum.Split('|');
        }
        return new string[] { GetLevelInfo().ModelNum };
    }

    public int GetCycleNum()
    {
        return GetLevelInfo().CycleNum;
    }

    /// <summary>
    /// Ring radius is the ring index plus 1.5, so ring 0 sits at 1.5 and ring 3 at 4.5.
    /// </summary>
    public float GetCurR()
    {
        return CurCycle + 1 + 0.5f;
    }

    public float GetCurR(int cycleNum)
    {
        return cycleNum + 1 + 0.5f;
    }

    /// <summary>
    /// Ball count of the current ring; CurCycle must be 0 to 3 and the list must be filled.
    /// </summary>
    public int GetCurCount()
    {
        return CycleCount[CurCycle];
    }

    public int GetCurCount(int cycleIndex)
    {
        return CycleCount[cycleIndex];
    }

    /// <summary>
    /// Reads the second field of the current ring's "colorId,dir" entry and stores it in
    /// CurCycleDir for GetCyclePos. An entry without a comma, or a ring at or past CycleNum,
    /// returns 1 and leaves CurCycleDir as it was.
    /// </summary>
    public int GetCurCycleDir()
    {
        if (CurCycle < GetCycleNum())
        {
            if (GetCycleData()[CurCycle].Contains(","))
            {
                CurCycleDir = int.Parse(GetCycleData()[CurCycle].Split(',')[1]);
                return CurCycleDir;
            }
            return 1;
        }
        return 1;
    }

    /// <summary>
    /// First field of the current ring's entry; returns 0 when there is no comma or the ring is
    /// past CycleNum.
    /// </summary>
    public int GetCurColorId()
    {
        if (CurCycle < GetCycleNum())
        {
            if (GetCycleData()[CurCycle].Contains(","))
            {
                return int.Parse(GetCycleData()[CurCycle].Split(',')[0]);
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Same color field, but taken from the last ring's entry, CycleNum - 1, whatever CurCycle is.
    /// </summary>
    public int GetLastColorId()
    {
        if (GetCycleData() != null)
        {
            if (GetCycleData()[GetCycleNum() - 1].Contains(","))
            {
                return int.Parse(GetCycleData()[GetCycleNum() - 1].Split(',')[0]);
            }
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Stores the color in levelColor, which SetColorToObj paints with, so call this or
    /// GetCycleCenterColor first; GetLastColor does not touch the field.
    /// </summary>
    public LevelColor GetLevelColor()
    {
        levelColor = SingtonTemplet<JsonManager>.Instance.GetLevelColorData(GetCurColorId());
        return levelColor;
    }

    public LevelColor GetCycleCenterColor()
    {
        levelColor = SingtonTemplet<JsonManager>.Instance.GetLevelColorData(GetLevelInfo().CenterColorId);
        return levelColor;
    }

    public LevelColor GetLastColor()
    {
        return SingtonTemplet<JsonManager>.Instance.GetLevelColorData(GetLastColorId());
    }

    /// <summary>
    /// Table channels run 0 to 255 and Unity's Color takes 0 to 1, so each is divided by 255:
    /// 255,128,0 becomes 1, about 0.5, 0.
    /// </summary>
    public void SetColorToObj(MeshRenderer mesh)
    {
        mesh.material.color = new Color(levelColor.ColorR / 255f, levelColor.ColorG / 255f, levelColor.ColorB / 255f);
    }

    public void SetColorToObj(SkinnedMeshRenderer mesh)
    {
        mesh.material.color = new Color(levelColor.ColorR / 255f, levelColor.ColorG / 255f, levelColor.ColorB / 255f);
    }


    /// <summary>
    /// Spawns the current ring's power orbs; the last ring gets none. The ring's Absorption entry
    /// holds "(pos)$(num)", each a comma list paired by index: "(3,10)$(50,80)" makes an orb at 3
    /// with 50 and one at 10 with 80. An entry without '$' spawns nothing, but PowerObjList is
    /// still cleared.
    /// </summary>
    public void GetPower()
    {
        if (CurCycle == GetCycleNum() - 1)
        {
            return;
        }
        SingtonTemplet<PowerModel>.Instance.PowerObjList.Clear();
        string pow = GetLevelInfo().Absorption.Split('|')[CurCycle];
        if (pow.Contains("$"))
        {
            string[] powInfo = pow.Split('$');
            string pos = GetBetweenStr(powInfo[0], "(", ")");
            string num = GetBetweenStr(powInfo[1], "(", ")");
            if (pos.Contains(","))
            {
                string[] posArr = pos.Split(',');
                string[] numArr = num.Split(',');
                for (int i = 0; i < posArr.Length; i++)
                {
                    levelManager.CreatePower(CurCycle + "", posArr[i], numArr[i]);
                }
            }
            else
            {
                levelManager.CreatePower(CurCycle + "", pos, num);
            }
        }

        // The number colors are refreshed after spawning, but only while numbers are shown.
        if (SingtonTemplet<PowerModel>.Instance.IsShowPowerNum)
        {
            SingtonTemplet<PowerModel>.Instance.ShowColorInfo();
        }

    }

    /// <summary>
    /// Empties the four obstacle pools on every call, even for the last ring or a "-1" entry, so
    /// the previous ring's obstacles are gone before any early return. An entry holds one obstacle
    /// spec, or several joined by '&amp;', and each goes to LevelManager.CreateObstacle.
    /// </summary>
    public void GetObstacleforCycleNum()
    {
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_ObstacleOnePool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_ObstacleTwoPool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_ObstacleThreePool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_ObstacleFourPool);
        if (CurCycle == GetCycleNum() - 1)
        {
            return;
        }
        string obstacle = GetLevelInfo().Obstacle.Split('|')[CurCycle];
        if (obstacle == "-1")
        {
            return;
        }

        // The EX hit lists are reset only when this ring has obstacles.
        EXHitList.Clear();
        EXHitDiamondList.Clear();

        if (obstacle.Contains("&"))
        {
            string[] sdata = obstacle.Split('&');
            for (int i = 0; i < sdata.Length; i++)
            {
                OneCycleObstacle(sdata[i]);
            }
        }
        else
        {
            OneCycleObstacle(obstacle);
        }
    }

    private void OneCycleObstacle(string data)
    {
        levelManager.CreateObstacle(data);
    }

    public int GetDiamondCount()
    {
        return GetLevelInfo().Rhomb;
    }

    /// <summary>
    /// Puts obj on slot index of count evenly spaced slots on a circle of radius r around Center in
    /// the XZ plane, at Center's height, and turns it to face Center. Slot 0 lies at -r on z. With
    /// count 4, index 1, direction 1 and r 1.5, the angle is 90 degrees, so x is Center.x + 1.5 and
    /// z is Center.z. A negative CurCycleDir runs the slots the other way.
    /// </summary>
    public void GetCyclePos(GameObject obj, float r, float count, int index)
    {
        angle = 0;
        curChangeAngle = 360 / count;
        angle += curChangeAngle * index;
        hudu = (angle / 180) * CurCycleDir * Mathf.PI;
        x = Center.x + (r) * Mathf.Sin(hudu);
        y = Center.z + (r) * Mathf.Cos(hudu) * (-1);
        obj.transform.position = new Vector3(x, Center.y, y);
        obj.transform.LookAt(Center);
    }

    public TotalLevel GetTotalLevelInfo()
    {
        return SingtonTemplet<JsonManager>.Instance.GetTotalLevelData(CurTotalLevelId);
    }

    /// <summary>
    /// Each '|' part of Positon is one small level's center, in CurLevelIndex order.
    /// </summary>
    private string[] GetTotalLevelCenterPos()
    {
        return GetTotalLevelInfo().Positon.Split('|');
    }

    /// <summary>
    /// CurLevelIndex starts at 1, so index 1 reads entry 0; returns null when the index is past the
    /// listed centers.
    /// </summary>
    public string GetCurLevelCenterPos()
    {
        if (CurLevelIndex - 1 < GetTotalLevelCenterPos().Length)
        {
            return GetTotalLevelCenterPos()[CurLevelIndex - 1];
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 获取当前关卡的中心坐标,如果不是大关卡关卡返回出生点坐标
    /// 特殊关卡为原点坐标
    /// </summary>
    /// <returns></returns>
    public Vector3 GetLevelCenter()
    {
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Normal)
        {
            if (GetCurLevelCenterPos() != null)
            {
                // Parsed with the invariant culture, so "1.5,0,2" reads the same on every locale.
                string[] posStr = GetCurLevelCenterPos().Split(',');
                Center = new Vector3(float.Parse(posStr[0], CultureInfo.InvariantCulture), float.Parse(posStr[1], CultureInfo.InvariantCulture), float.Parse(posStr[2], CultureInfo.InvariantCulture));
                return Center;
            }
            // With no center entry it returns zero and leaves Center as it was, and GetCyclePos
            // keeps using that older value.
            return Vector3.zero;
        }
        else if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            string[] posStr = GetTotalLevelInfo().SpecialPos.Split(',');
            Center = new Vector3(float.Parse(posStr[0], CultureInfo.InvariantCulture), float.Parse(posStr[1], CultureInfo.InvariantCulture), float.Parse(posStr[2], CultureInfo.InvariantCulture));
            return Center;
        }
        // Any other level type also returns zero and leaves Center unchanged.
        return Vector3.zero;

    }

    public bool IsLevelEnd()
    {
        return SingtonTemplet<JsonManager>.Instance.IsLevelEnd(CurLevelId);
    }

    public bool IsTotalLevelEnd()
    {
        return SingtonTemplet<JsonManager>.Instance.IsTotalLevelEnd(CurTotalLevelId);
    }

    #region 音频管理

    /// <summary>
    /// With music on, it plays BG1 or BG2 at random, because the int Range excludes 3. If the music
    /// setting is off it returns without stopping anything. Passing false stops the track and sets
    /// its volume to 0.
    /// </summary>
    public void PlayBGAudio(bool isMusic = true)
    {
        if (isMusic)
        {
            if (!CultureUI.SettingUI.IsMusic) return;
            AudioManager.PlayBackground("BG" + UnityEngine.Random.Range(1, 3));
            AudioManager.Instance.VolumnEffect();
        }
        else
        {
            AudioManager.StopBackgroundAudio();
            AudioManager.SetAudioBackgroundVolumns(0);
        }
    }

    #endregion

    #region 存储小关卡进度
    public void InitSaveProgress()
    {
        CurTempCompleteCount = 0;
        CurRealCompleteCount = 0;
    }

    /// <summary>
    /// Completions made while an orb is being hit are not counted. Each completion raises both
    /// counts, so DeleProgress can take back exactly those made since the last rollback or reset.
    /// </summary>
    public void AddProgress()
    {
        if (SingtonTemplet<PowerModel>.Instance.IsPower) return;
        CurTempCompleteCount++;
        CurRealCompleteCount++;
    }

    /// <summary>
    /// Rolls back completions counted since the last call: Real 10 and Temp 3 leave Real 7 and Temp
    /// 0.
    /// </summary>
    public void DeleProgress()
    {
        CurRealCompleteCount -= CurTempCompleteCount;
        CurTempCompleteCount = 0;
    }

    /// <summary>
    /// Returns the completion as a truncated whole percent, so 2 of 3 gives "66%". A count above
    /// the total is clamped in the field itself, and a total of 0 gives "0%".
    /// </summary>
    public string UpdateProgress()
    {
        if (CurTotalAllCount == 0)
        {
            return "0%";
        }
        else
        {
            if (CurRealCompleteCount > CurTotalAllCount)
            {
                CurRealCompleteCount = CurTotalAllCount;
            }
            return ((int)((float)CurRealCompleteCount / (float)CurTotalAllCount * 100)).ToString() + "%";
        }
    }

    /// <summary>
    /// Same truncated percent as a number, so 2 of 3 gives 66, not 66.67.
    /// </summary>
    public float GetUpdateProgress()
    {
        if (CurTotalAllCount == 0)
        {
            return 0;
        }
        else
        {
            if (CurRealCompleteCount > CurTotalAllCount)
            {
                CurRealCompleteCount = CurTotalAllCount;
            }
            return (int)((float)CurRealCompleteCount / (float)CurTotalAllCount * 100);
        }
    }
    #endregion

    #region 池子回收
    /// <summary>
    /// Takes from the front, so objects come out in the order they were added; returns null when
    /// empty.
    /// </summary>
    public GameObject GetLastLevelObj()
    {
        if (tempLevelObjList.Count > 0)
        {
            GameObject obj = tempLevelObjList[0];
            tempLevelObjList.Remove(obj);
            return obj;
        }
        return null;
    }

    public GameObject GetLastBallObj()
    {
        if (tempBallObjList.Count > 0)
        {
            GameObject obj = tempBallObjList[0];
            tempBallObjList.Remove(obj);
            return obj;
        }
        return null;
    }

    /// <summary>
    /// Clears both pools and both holding lists, then empties the spawn list and resets its timers.
    /// </summary>
    public void ResetLevelObjPool()
    {
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_LevelObjPool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_BallPool);
        tempLevelObjList.Clear();
        tempBallObjList.Clear();
        ClearContinueList();
    }
    #endregion

    /// <summary>
    /// Both spawn timers get the same real-time stamp, so interval and continuity timing start
    /// together from now.
    /// </summary>
    public void ClearContinueList()
    {
        CurCreateCycleObj.Clear();
        CycleIntervalInitTime = Time.realtimeSinceStartup;
        CycleContinuityInitTime = SingtonTemplet<LevelModel>.Instance.CycleIntervalInitTime;
    }

    /// <summary>
    /// Reads the top and bottom sky colors as "r,g,b,a" with channels from 0 to 255 and writes them
    /// to the skybox, top to _Color2 and bottom to _Color1. Lerp with t of 1 returns the target
    /// color, so the new colors apply at once. The Last colors are then updated for the next level.
    /// </summary>
    public void SetSkyColor()
    {
        string[] topColor = GetTotalLevelInfo().BGColorTop.Split(',');
        tempTopColor = new Color(float.Parse(topColor[0]) / 255, float.Parse(topColor[1]) / 255, float.Parse(topColor[2]) / 255, float.Parse(topColor[3]) / 255);
        string[] bottomColor = GetTotalLevelInfo().BGColorBottom.Split(',');
        tempBottomColor = new Color(float.Parse(bottomColor[0]) / 255, float.Parse(bottomColor[1]) / 255, float.Parse(bottomColor[2]) / 255, float.Parse(bottomColor[3]) / 255);

        RenderSettings.skybox.SetColor("_Color2", Color.Lerp(LastTopColor, tempTopColor, 1f));
        RenderSettings.skybox.SetColor("_Color1", Color.Lerp(LastBottomColor, tempBottomColor, 1f));
        LastTopColor = tempTopColor;
        LastBottomColor = tempBottomColor;
    }

    /// <summary>
    /// Returns the text between the first str1 and the next str2 after it: ("(3,10)", "(", ")")
    /// gives "3,10". Returns "" when either marker is missing.
    /// </summary>
    private string GetBetweenStr(string str, string str1, string str2)
    {
        int startIndex = str.IndexOf(str1, StringComparison.Ordinal);
        if (startIndex < 0)
        {
            return "";
        }
        int endIndex = str.IndexOf(str2, startIndex + str1.Length, StringComparison.Ordinal);
        if (endIndex < 0)
        {
            return "";
        }
        return str.Substring(startIndex + str1.Length, endIndex - startIndex - str1.Length);
    }

    /// <summary>
    /// Stores the unlock level of table entry EXUnLockId minus one.
    /// </summary>
    public void GetEXUnLockLevel()
    {
        EXUnLockLevel = SingtonTemplet<JsonManager>.Instance.GetUnLockData(EXUnLockId).Unlock_Level - 1;
    }
}
