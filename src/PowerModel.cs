/*
 * Singleton state for power orbs. It caches orb and hit prefabs loaded from Resources by name,
 * applies weapon damage to the orb being hit, and colors the orb numbers. PowerDeal lowers
 * TotalPower at most once per 0.05 seconds of real time. When TotalPower reaches zero, it ends the
 * power state and hands the ring slot back to LevelManager.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class PowerModel : SingtonTemplet<PowerModel>
{
    public List<GameObject> PowerObjList = new List<GameObject>();

    public List<PowerNumInfo> PowerNumInfoList = new List<PowerNumInfo>();
    private List<int> PowerNumIndexTempList = new List<int>();

    public List<PowerInfo> StartPowerInfoList = new List<PowerInfo>();
    public Dictionary<string, GameObject> PowerDic = new Dictionary<string, GameObject>();
    public Dictionary<string, GameObject> PowerHitDic = new Dictionary<string, GameObject>();
    public bool IsPower;
    public float PowerAngle;
    public int PowerIndex;
    public float TotalPower;
    public GameObject CurPowerObj;
    public PowerInfo CurTriggerPowerInfo;
    public bool IsShowPowerNum = false;
    public bool IsCrit;
    private readonly float PowerTimeInterval = 0.05f;
    private float LastPowerTime;

    /// <summary>
    /// Loads once per name and caches the result, including a null from a missing prefab.
    /// </summary>
    public GameObject GetPowerModel(string name)
    {
        if (PowerDic.ContainsKey(name))
        {
            return PowerDic[name];
        }

        GameObject powerObj = Resources.Load("Prefab/Power/Power" + name) as GameObject;
        PowerDic.Add(name, powerObj);
        return PowerDic[name];
    }

    public GameObject GetPowerHitModel(string name)
    {
        if (PowerHitDic.ContainsKey(name))
        {
            return PowerHitDic[name];
        }

        GameObject powerHit = Resources.Load("Prefab/PowHit/powHit" + name) as GameObject;
        PowerHitDic.Add(name, powerHit);
        return PowerHitDic[name];
    }

    public void PowerDeal()
    {
        // LastPowerTime is also updated when IsPower is off, so the 0.05 s gap always runs from
        // the last accepted call.
        if (Time.realtimeSinceStartup - LastPowerTime < PowerTimeInterval) return;
        if (IsPower)
        {
            // A crit deals five times WeaponPower and is used up by this hit: with power 2,
            // TotalPower 100 drops to 90.
            if (IsCrit)
            {
                TotalPower -= SingtonTemplet<LevelModel>.Instance.WeaponPower * 5f;
                IsCrit = false;
            }
            else
            {
                TotalPower -= SingtonTemplet<LevelModel>.Instance.WeaponPower;
            }
            CurTriggerPowerInfo.ShowHitEffect();
            CurTriggerPowerInfo.UpdateNum(TotalPower + "");
            if (TotalPower <= 0)
            {
                AudioManager.PlayAudioEffectB(AudioConfig.Fragmentation);
                IsPower = false;
                // When the target breaks, the ring goes on from the orb's slot, PowerIndex.
                SingtonTemplet<LevelModel>.Instance.levelManager.index = PowerIndex;
                CurTriggerPowerInfo.HideNum();
                CurTriggerPowerInfo.ShowPowerEffect();
                CurTriggerPowerInfo.ShowCritEffect();

                ShowColorInfo();
            }
        }
        LastPowerTime = Time.realtimeSinceStartup;
    }

    public void InitPowerScale()
    {
        if (CurTriggerPowerInfo != null)
        {
            CurTriggerPowerInfo.InitPowerScale();
        }
    }

    /// <summary>
    /// With more than one number, the lowest Pos, cut to an int, gets the first color and all
    /// others get the second; several tied at the lowest all get the first. A single number gets
    /// the first color.
    /// </summary>
    public void ShowColorInfo()
    {
        if (PowerNumInfoList.Count > 1)
        {
            PowerNumIndexTempList.Clear();
            for (int i = 0; i < PowerNumInfoList.Count; i++)
            {
                PowerNumIndexTempList.Add((int)PowerNumInfoList[i].powerInfo.Pos);
            }
            PowerNumIndexTempList.Sort();
            for (int i = 0; i < PowerNumInfoList.Count; i++)
            {
                if ((int)PowerNumInfoList[i].powerInfo.Pos == PowerNumIndexTempList[0])
                {
                    PowerNumInfoList[i].ShowFirstColor();
                }
                else
                {
                    PowerNumInfoList[i].ShowSecondColor();
                }
            }
        }
        else
        {
            for (int i = 0; i < PowerNumInfoList.Count; i++)
            {
                PowerNumInfoList[i].ShowFirstColor();
            }
        }
    }
}
