/*
 * Drives one pooled bullet. On enable it takes a depth scale that shrinks with the current cycle,
 * snaps to the level centre's height and takes its colour; each FixedUpdate then moves it along
 * its forward axis. In normal levels Update measures its distance to the level centre against the
 * current ring radius and spawns a throttled hit effect while it is inside the ring. Once it nears
 * the centre or passes well inside the radius, it pools itself, calls PowerDeal, and then either
 * restarts the cycle timing or drops itself from CurCreateCycleObj. In special levels it is pooled
 * once it passes one unit beyond the black hole. Trigger hits on obstacles clear all bullets
 * unless the EX prop is active.
 */
using UnityEngine;
using CultureUI;

public class BulletInfo : MonoBehaviour
{
    public BulletInfo next;
    readonly float maxHeight = 1.3f;
    private Vector3 myPos;
    private bool isDestroy;
    private MeshRenderer mesh;
    private float dis;
    private Color curColor;//给小球自己定的颜色(方便记录就不用每次都获取子物体的颜色了)

    public bool IsResetTime = true;//进入动画刷新时间戳，单个发射不刷新时间戳

    private Rigidbody rigi;
    private BoxCollider box;
    private float CycleHitEffectTime;
    void Awake()
    {
        mesh = transform.Find("cube").GetComponent<MeshRenderer>();
        rigi = transform.GetComponent<Rigidbody>();
    }

    private void OnEnable()
    {
        // The z scale is 1.3 - 0.1 × CurCycle; e.g. cycle 3 gives 1.0, so later cycles make
        // shorter bullets.
        mesh.transform.localScale = new Vector3(mesh.transform.localScale.x, mesh.transform.localScale.y, maxHeight - SingtonTemplet<LevelModel>.Instance.CurCycle * 0.1f);
        transform.localPosition = new Vector3(transform.localPosition.x, SingtonTemplet<LevelModel>.Instance.Center.y, transform.localPosition.z);
        //记录小球颜色（方便做重复的颜色检查）
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Normal)
        {
            SingtonTemplet<LevelModel>.Instance.SetColorToObj(mesh);
        }
        else if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            ConfigModel.LevelColor LevelColor = SingtonTemplet<JsonManager>.Instance.GetLevelColorData(SingtonTemplet<JsonManager>.Instance.GetSpecialLevelColorId(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId));
            mesh.material.color = new UnityEngine.Color(LevelColor.ColorR / 255f, LevelColor.ColorG / 255f, LevelColor.ColorB / 255f);
        }
        // Cached after either branch; for any other level type the material's existing colour is
        // kept.
        curColor = mesh.material.color;
        // Each enabling bullet overwrites the shared colour, so the last one enabled wins.
        SingtonTemplet<LevelModel>.Instance.CurBulletColor = curColor;
        isDestroy = false;
    }

    void Update()
    {
        BulletDestory();
        // Special levels skip the distance logic in BulletDestory and rely on this check: the
        // bullet is pooled once it is one unit past the black hole along z, even if it never hit
        // its trigger.
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special && SingtonTemplet<LevelModel>.Instance.levelManager.blackHoleInfo != null && transform.position.z >= SingtonTemplet<LevelModel>.Instance.levelManager.blackHoleInfo.transform.position.z + 1)
        {
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_BullePool, this.gameObject);
        }
    }

    void FixedUpdate()
    {
        GameButtleRun();
    }

    /// <summary>
    /// 游戏开始时改变子弹状态执行运动
    /// </summary>
    private void GameButtleRun()
    {
        if (isDestroy)
        {
            return;
        }
        // In FixedUpdate, Time.deltaTime returns the fixed step; e.g. BulletSpeed 1 at 0.02 s
        // moves 0.4 units per step.
        transform.position += transform.forward * SingtonTemplet<LevelModel>.Instance.BulletSpeed * Time.deltaTime * 20;
    }

    /// <summary>
    /// 检测隐藏子弹
    /// </summary>
    private void BulletDestory()
    {
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            return;
        }
        if (isDestroy)
        {
            return;
        }
        // Kept in a field because the end-of-flight condition below reuses it.
        dis = Vector3.Distance(transform.position, SingtonTemplet<LevelModel>.Instance.Center);
        // The bullet is within the ring radius and still short of the centre along z.
        if (dis >= 0 && dis <= SingtonTemplet<LevelModel>.Instance.GetCurR() && transform.position.z < SingtonTemplet<LevelModel>.Instance.Center.z)
        {
            // The hit effect fires at most once per 0.3 s of real time for each bullet; the stamp
            // is per instance and survives pooling.
            if (Time.realtimeSinceStartup - CycleHitEffectTime > 0.3f)
            {
                CycleHitEffectTime = Time.realtimeSinceStartup;
                SingtonTemplet<LevelModel>.Instance.levelManager.CreateCycleHitEffect(this.gameObject, curColor);
            }
            if (transform.position.z >= SingtonTemplet<LevelModel>.Instance.Center.z + 1)
            {
                SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_BullePool, this.gameObject);
            }
        }
        // Ending 0.3 short of the centre in z, or 1.2 units inside the ring radius; e.g. with
        // radius 5, any distance up to 3.8 counts.
        if (transform.position.z >= SingtonTemplet<LevelModel>.Instance.Center.z - 0.3f || dis <= SingtonTemplet<LevelModel>.Instance.GetCurR() - 1.2f)
        {
            // Blocks a second pass before the pool disables the object, and also stops movement in
            // GameButtleRun.
            isDestroy = true;
            mesh.enabled = false;
            SingtonTemplet<PowerModel>.Instance.PowerDeal();
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveGameObject(PoolConfig.R_BullePool, this.gameObject);
            SingtonTemplet<LevelModel>.Instance.IsUpdateCreate = true;
            // Default bullets restart both cycle timers and call CreateCycle; a bullet with
            // IsResetTime false only removes itself from CurCreateCycleObj.
            if (IsResetTime)
            {
                SingtonTemplet<LevelModel>.Instance.CycleIntervalInitTime = Time.realtimeSinceStartup;
                SingtonTemplet<LevelModel>.Instance.CycleContinuityInitTime = SingtonTemplet<LevelModel>.Instance.CycleIntervalInitTime;
                SingtonTemplet<LevelModel>.Instance.levelManager.CreateCycle();
            }
            else
            {
                if (SingtonTemplet<LevelModel>.Instance.CurCreateCycleObj.Count > 0)
                {
                    SingtonTemplet<LevelModel>.Instance.CurCreateCycleObj.Remove(this);
                }
            }
            // Reset so the next reuse from the pool takes the default path unless the shooter
            // clears it again.
            IsResetTime = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {

        // Collisions in the last 0.3 before the centre are ignored, matching the end threshold in
        // BulletDestory.
        if (transform.position.z >= SingtonTemplet<LevelModel>.Instance.Center.z - 0.3f)
        {
            return;
        }
        if (other.tag == "Obstacle")
        {
            // With the EX prop active, obstacles are passed through silently.
            if (PropManager.Instance.CurPropType != PropType.EX)
            {
                AudioManager.PlayAudioEffectA(AudioConfig.Hit);
                SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_BullePool);
                // The cycle number comes from the ObstacleInfo on the collider's parent.
                SingtonTemplet<LevelModel>.Instance.levelManager.CreateHitEffect(other.transform.parent.GetComponent<ObstacleInfo>().cycleNum);
            }
        }
        else if (other.tag == "ObstacleGold")
        {
            AudioManager.PlayAudioEffectC(AudioConfig.BigDiamondFracture);
            other.transform.parent.GetComponent<ObstacleInfo>().HideObstacleGold();
        }

    }

    private void OnDisable()
    {
        // Re-enables the mesh hidden at the end of flight, so the pooled object is visible when
        // reused.
        mesh.enabled = true;
    }
}
