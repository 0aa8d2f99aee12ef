using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Energy orb placed at slot Pos on ring CurCycle. When a "Cycle" collider touches it, it writes
/// itself into PowerModel, and it pairs with one PowerNumInfo for its on-screen number.
/// </summary>
public class PowerInfo : MonoBehaviour
{
    /// <summary>
    /// 关卡管理
    /// </summary>
    private LevelManager levelManager;

    /// <summary>
    /// 当前位置
    /// </summary>
    public float Pos;
    /// <summary>
    /// 当前总能量
    /// </summary>
    public float Power;

    /// <summary>
    /// 当前圈数
    /// </summary>
    private int CurCycle;

    /// <summary>
    /// 总位置节点数
    /// </summary>
    private int Count;
    /// <summary>
    /// 当前半径
    /// </summary>
    private float r;

    /// <summary>
    /// 当前每个点的夹角
    /// </summary>
    private float changeAngle;

    /// <summary>
    /// 当前的角度
    /// </summary>
    private float angle;

    /// <summary>
    /// 当前的弧度
    /// </summary>
    private float hudu;

    /// <summary>
    /// 当前x轴
    /// </summary>
    private float x;

    /// <summary>
    /// 当前 y轴
    /// </summary>
    private float y;

    /// <summary>
    /// 能量显示脚本
    /// </summary>
    private PowerNumInfo powerNumInfo;

    /// <summary>
    /// 是否初始化过了
    /// </summary>
    private bool IsInit;

    /// <summary>
    /// 暴击特效
    /// </summary>
    private GameObject CritEffect;

    /// <summary>
    /// 当前能量的球体
    /// </summary>
    private MeshRenderer mesh;

    /// <summary>
    /// 探测器
    /// </summary>
    private BoxCollider box;

    /// <summary>
    /// 球体在地球上的偏移量
    /// </summary>
    private readonly float meshOffset=0.15f;
    /// <summary>
    /// 地球偏移量
    /// </summary>
    private readonly float meshRotateOffset=5f;

    /// <summary>
    /// 攻击的序号
    /// </summary>
    private int hitIndex;
    /// <summary>
    /// 攻击时候的点击位置
    /// </summary>
    private Transform TargetPoint;

    private float startHitTime;
    

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        // Runs the lookups once, so pooled reuse skips them. It needs children named "Effect_12",
        // "zhuan" and "Target"; if one is missing, Find returns null and the next call throws.
        if (!IsInit)
        {
            CritEffect = transform.Find("Effect_12").gameObject;
            mesh = transform.Find("zhuan").GetComponent<MeshRenderer>();
            box = GetComponent<BoxCollider>();
            TargetPoint = transform.Find("Target");
            IsInit = true;

        }
    }


    /// <summary>
    /// 设置节点的位置
    /// </summary>
    /// <param name="curcycle"></param>
    /// <param name="pos"></param>
    /// <param name="power"></param>
    /// <param name="level"></param>
    public void SetInfo(string curcycle, string pos,string power, LevelManager level)
    {
        // Must come first because the end of this method moves mesh, which is only set here.
        Init();
        //当前关卡管理器
        levelManager = level;
        //解析当前的圈数
        CurCycle = int.Parse(curcycle);
        //解析当前的位置
        Pos = float.Parse(pos);
        //解析当前的值
        Power = float.Parse(power);

        // Each orb overwrites TotalPower, so the last orb set up wins.
        SingtonTemplet<PowerModel>.Instance.TotalPower = Power ;
        //当前总步数
        Count = SingtonTemplet<LevelModel>.Instance.GetCurCount(CurCycle);
        //当前半径
        r = SingtonTemplet<LevelModel>.Instance.GetCurR(CurCycle);
        //当前步骤
        changeAngle = 360f / Count;
        //当前角度
        angle = changeAngle * Pos;
        //获取当前位置
        CurPos();
        
        // The number is either shown now or queued in StartPowerInfoList to be shown later.
        if(SingtonTemplet<PowerModel>.Instance.IsShowPowerNum)
        {
            levelManager.ShowPowerNum(this);
        }
        else
        {
            SingtonTemplet<PowerModel>.Instance.StartPowerInfoList.Add(this);
        }
        // The ball is mirrored by ring direction. Dir 1 gives x 0.15 and z rotation 265; dir -1
        // gives x -0.15 and z rotation 275.
        mesh.transform.localPosition = new Vector3(meshOffset* SingtonTemplet<LevelModel>.Instance.CurCycleDir,mesh.transform.localPosition.y,mesh.transform.localPosition.z);
        mesh.transform.localEulerAngles = new Vector3(-90f,0f,270-(SingtonTemplet<LevelModel>.Instance.CurCycleDir*meshRotateOffset));
    
    }

    /// <summary>
    /// 设置能量显示出来
    /// </summary>
    /// <param name="info"></param>
    public void SetPowerNumInfo(PowerNumInfo info)
    {
        powerNumInfo = info;
    }

    /// <summary>
    /// 当前位置
    /// </summary>
    private void CurPos()
    {
        //当前弧度
        hudu = (angle / (180f)) * SingtonTemplet<LevelModel>.Instance.CurCycleDir * Mathf.PI; 
        // Angle 90 with dir 1 gives hudu π/2, x = r and y = 0, so the orb sits at (r, 0, 0) before
        // the Center shift.
        x = r * Mathf.Sin(hudu);//x位置
        y = r * Mathf.Cos(hudu * -1f);//y位置
        //当前位置
        transform.position = new Vector3(x, 0, (y) * -1);
        //当前位置面向中心
        transform.LookAt(Vector3.zero);

        // Facing was set while the orb was still around the origin; this step only moves it and
        // replaces y with Center.y.
        transform.position = new Vector3(transform.position.x + SingtonTemplet<LevelModel>.Instance.Center.x, SingtonTemplet<LevelModel>.Instance.Center.y, transform.position.z + SingtonTemplet<LevelModel>.Instance.Center.z);

    }


    /// <summary>
    /// 碰到触发器
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter(Collider other)
    {
        // Only colliders tagged "Cycle" count.
        if (other.tag=="Cycle")
        {
                SingtonTemplet<PowerModel>.Instance.CurTriggerPowerInfo = this;
                //当前游戏的总能量
                SingtonTemplet<PowerModel>.Instance.TotalPower= Power;
                //当前能量球点击的序号
                SingtonTemplet<PowerModel>.Instance.PowerIndex = (int)Pos;//当前能量球点击的序号
                //当前游戏场景的能量游戏物体
                SingtonTemplet<PowerModel>.Instance.CurPowerObj = gameObject;
                //当前能量球点击的角度
                SingtonTemplet<PowerModel>.Instance.PowerAngle = angle;//当前能量球点击的角度
                //当前是否点击
                SingtonTemplet<PowerModel>.Instance.IsPower = true;
                // The collider must have a parent that itself has a parent, or this throws.
                GetCycleIndexDeal(other.transform.parent);
                // The pieces already laid at and past the orb leave the ring, so their count leaves
                // the progress; they are laid and counted again once the orb breaks.
                int counted = levelManager.index - SingtonTemplet<PowerModel>.Instance.PowerIndex;
                SingtonTemplet<LevelModel>.Instance.CurRealCompleteCount -= counted;
                SingtonTemplet<LevelModel>.Instance.CurTempCompleteCount -= counted;
                // The index is the truncated Pos, so Pos 3.7 gives 3.
                levelManager.index= SingtonTemplet<PowerModel>.Instance.PowerIndex;
        }
    }

    /// <summary>
    /// Calls CheckRemoveObj on every CircleInfo among the children of the ring's grandparent;
    /// children without one are skipped.
    /// </summary>
    private void GetCycleIndexDeal(Transform parent)
    {
        Transform trans = parent.transform.parent;
        for (int i = 0; i < trans.childCount; i++)
        {
            CircleInfo info = trans.GetChild(i).GetComponent<CircleInfo>();
            if(info!=null)
            {
                info.CheckRemoveObj();
            }
        }
    }

    /// <summary>
    /// 更新显示的能量值
    /// </summary>
    /// <param name="num"></param>
    public void UpdateNum(string num)
    {
        // Does nothing until SetPowerNumInfo has linked a label.
        if(powerNumInfo!=null)
        {
            powerNumInfo.UpdateNum(num);
            HitShowNumEffect();
        }
    }
    /// <summary>
    /// 隐藏能量数字
    /// </summary>
    public void HideNum()
    {
        if(powerNumInfo!=null)
        {
            powerNumInfo.HideNum();
        }
    }

    /// <summary>
    /// 攻击的时候显示数字动画
    /// </summary>
    private void HitShowNumEffect()
    {
        // Needs SetPowerNumInfo first; there is no null check here.
        powerNumInfo.HitPowerNumEffect();
    }

    public void InitPowerScale()
    {
        powerNumInfo.InitPowerScale();
    }


    /// <summary>
    /// 设置能量显示特效播放完毕
    /// </summary>
    public void ShowCritEffect()
    {
        // Hiding the ball and collider stops further triggers while the effect plays.
        mesh.enabled = false;
        CritEffect.SetActive(true);
        box.enabled = false;
        // A coroutine cannot start on an inactive object; in that case OnDisable restores the ball
        // instead.
        if (gameObject.activeSelf)
        {
            StartCoroutine(WaitCritEffectEnd());
        }
    }

    /// <summary>
    /// 能量显示动画播放
    /// </summary>
    public void ShowPowerEffect()
    {
        powerNumInfo.ShowPowerEffect();
    }

    /// <summary>
    /// 等待暴击效果播放完成
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitCritEffectEnd()
    {
        // The object goes back to the pool, then the ball, collider and label are restored so the
        // next reuse starts visible.
        yield return new WaitForSeconds(ParticleManager.ParticleSystemLength(CritEffect.transform));
        CritEffect.gameObject.SetActive(false);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_PowerPool,gameObject);
        mesh.enabled = true;
        box.enabled = true;
        HideNum();
        powerNumInfo.HidePowerEffect();
    }

    /// <summary>
    /// Resets state for pool reuse. mesh is null if Init never ran, and then nothing else was set
    /// either.
    /// </summary>
    private void OnDisable()
    {
        hitIndex = 0;
        if(mesh!=null)
        {
            mesh.enabled = true;
            box.enabled = true;
            HideNum();
            CritEffect.SetActive(false);
            if(powerNumInfo!=null)
            {
                powerNumInfo.HidePowerEffect();
            }
        }
    }

    /// <summary>
    /// 攻击的时候显示特效
    /// </summary>
    public void ShowHitEffect()
    {
        //limit showing power effect frequency
        if (Time.realtimeSinceStartup - startHitTime < 0.15f) return;
        // Uses unscaled real time, so the 0.15 s throttle holds when the time scale changes.
        startHitTime = Time.realtimeSinceStartup;
        levelManager.CreatePowerHit(CurCycle.ToString(), mesh.transform.position,transform.localRotation);
    }

    /// <summary>
    /// 获取能量球的picPonint 的位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetPowerPointPos()
    {
        // Dir 1 lowers the point by 0.2; dir -1 raises it by 0.2.
        return new Vector3(TargetPoint.transform.position.x, TargetPoint.transform.position.y - (SingtonTemplet<LevelModel>.Instance.CurCycleDir * 0.2f), TargetPoint.transform.position.z);
    }


}
