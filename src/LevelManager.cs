/*
 * Runs one play session of a Unity ring-building shooter. Each frame it reads presses and holds,
 * fires pooled bullets, and in FixedUpdate turns queued bullets into ring segments on a timer.
 * When a ring has all CurCount segments, the planet's effect calls CurCycleEnd, which either
 * starts the next ring or ends the small level. Ending the small level means a one-second wait,
 * Success, a ball, and then the next-level screen. EnterNextLevel then resets the small level,
 * moves to the next big level, or runs the black-hole reset. Shared progress lives in LevelModel
 * and other singletons, while IsEnd, IsCreateing, index and CurCount here gate bullet and ring
 * creation.
 */
using CultureUI;
using DG.Tweening;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Public, but Start overwrites it with the scene object named "Canvas" before the battle UI,
    /// effect manager and test controls are looked up under it.
    /// </summary>
    public GameObject Canvas;
    private GameObject Weapon;
    private WeaponManger weaponMangaer;
    /// <summary>
    /// The weapon's world z, captured in UpdateWeapon after it is moved to the level center's x;
    /// GetWeaponPos adds it to the center's z.
    /// </summary>
    private float WeaponDis;
    private CameraFlow cameraFlow;
    private CameraShake cameraShake;
    /// <summary>
    /// Camera local z recorded in StartBattle just before the camera is tweened 3 units forward
    /// from it.
    /// </summary>
    private float InitCameraZ;
    /// <summary>
    /// Number of ring segments already created for the current ring, compared with CurCount in
    /// CreateCycle; UpdateCircleData and UpdateInitData set it back to 0.
    /// </summary>
    public int index = 0;
    private float time = 0;
    private readonly float timeInterval = 0.02f;


    /// <summary>
    /// Level configuration refreshed by InitData on every Reset; CreateBall reads its Starmodel to
    /// pick the ball prefab.
    /// </summary>
    private ConfigModel.Level LevelInfo;
    /// <summary>
    /// Segment count of the current ring, read from LevelModel in UpdateCircleData; CreateCycle
    /// stops adding segments once index reaches it.
    /// </summary>
    private int CurCount;

    #region 工厂

    /// <summary>
    /// Each of these fields is assigned in InitPool; elsewhere the code reaches pools through
    /// GameObjectPoolManager by their PoolConfig keys.
    /// </summary>
    private BulletPool bulletPool;
    private ObstacleOnePool obstacleOnePool;
    private ObstacleTwoPool obstacleTwoPool;
    private ObstacleThreePool obstacleThreePool;
    private ObstacleFourPool obstacleFourPool;
    private DiamondPool diamondPool;
    private CircleOnePool circleOnePool;
    private CircleTwoPool circleTwoPool;
    private CircleThreePool circleThreePool;
    private CircleFourPool circleFourPool;

    private LevelObjPool levelObjPool;

    private BallPool ballPool;
    private PowerPool powerPool;
    private PowHitPool powHitPool;

    private HitEffectPool hitEffectPool;
    private BlackHolePool blackHolePool;
    private LittleDiamondPool littleDiamondPool;
    private CycleHitPool cycleHitPool;
    #endregion

    /// <summary>
    /// Planet object taken from the level object pool in CreateLevelObj; its ShowEffect is what
    /// calls CurCycleEnd when a ring completes.
    /// </summary>
    public LevelInfo yuanxinLevel;
    /// <summary>
    /// True once a small level is won, failed, or hit by a lock effect; while set, bullets are not
    /// fired and, outside EX, no segments are created. UpdateCircleData, UpdateInitData and
    /// FailContinue clear it.
    /// </summary>
    public bool IsEnd;
    /// <summary>
    /// True while CreateDiamond is spawning diamonds; it blocks bullet firing and, in EX mode,
    /// timed ring creation.
    /// </summary>
    private bool IsCreateing;
    /// <summary>
    /// 当前圆循环结束
    /// </summary>
    private bool IscycleEnd;
    /// <summary>
    /// 是否移动相机
    /// </summary>
    private bool IsCameraMove;
    /// <summary>
    /// 游戏结束 所有关卡完成
    /// </summary>
    private bool GameOver;
    /// <summary>
    /// 战斗中的UI界面
    /// </summary>
    private BattleUI battleUI;
    /// <summary>
    /// 测试重置游戏
    /// </summary>
    private Button ResetGame;
    /// <summary>
    /// 清除数据
    /// </summary>
    private Button ClearData;
    /// <summary>
    /// 测试输入关卡ID
    /// </summary>
    private InputField TestInputLevelID;
    /// <summary>
    /// 测试进入关卡
    /// </summary>
    private Button TestGO;

    /// <summary>
    /// 当前是否开始游戏
    /// </summary>
    private bool IsStartGame;

    /// <summary>
    /// Scratch value in FixedUpdate: real seconds since LevelModel.CycleIntervalInitTime.
    /// </summary>
    private float intervaltime;
    /// <summary>
    /// True between a press and its release; in EX mode FixedUpdate creates ring segments only
    /// while it is set.
    /// </summary>
    private bool ExIsInput;
    /// <summary>
    /// Public; while true, CreateBullet fires nothing outside EX mode, and every press and release
    /// in this class sets it back to false.
    /// </summary>
    public bool ExStop;
    public CultureUI.SynthesisUI synthesisUI;
    private LevelEffectManager levelEffectManager;
    /// <summary>
    /// Set on a press that launches the weapon and cleared after InputDownState plays the press
    /// sound, so the sound plays once per press rather than every held frame.
    /// </summary>
    private bool IsPlayInputAudio;
    /// <summary>
    /// While this object is inactive, Update does nothing after its EX handling; EventSystemState
    /// switches it.
    /// </summary>
    private GameObject EventSystemObj;
    /// <summary>
    /// Set true in CameraMoveEnd once start power numbers are shown, and false again in
    /// ResetBigLevel.
    /// </summary>
    private bool IsStartPowerShow;
    public GlobalGuide globalGuide;
    /// <summary>
    /// Gates the held-button branch of Update: set on a press, cleared on release or when a touch
    /// starts over a UI object other than the start button.
    /// </summary>
    public bool IsInputDown;
    /// <summary>
    /// Real time of the first Fail in this attempt; Fail ignores a later call that arrives within
    /// 0.1 s of it.
    /// </summary>
    private float failStartTime;

    private void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the saved big level is restored only
        // when one was stored with a non-zero id.
        if (PlayerPrefs.GetInt("levelId") != 0)
        {
            SingtonTemplet<LevelModel>.Instance.CurTotalLevelId = PlayerPrefs.GetInt("levelId");
        }
        SingtonTemplet<LevelModel>.Instance.GetEXUnLockLevel();
        SingtonTemplet<LevelModel>.Instance.levelManager = this;
        // Opens the synthesis form with this manager before any lookup of it below.
        SynthesisUI();
        // For a player not yet marked initialized, the synthesis screen is fetched and hidden, and
        // StartBattle runs at the end of Start so play begins at once.
        if (!GuideConfig.GetGuideState(GuideConfig.UserIsInit))
        {
            synthesisUI = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
            synthesisUI.ShowSynthesisUI(false);
        }
        SingtonTemplet<LevelModel>.Instance.InitCycleCount();
        SingtonTemplet<LevelModel>.Instance.tempLevelObjList.Clear();
        SingtonTemplet<LevelModel>.Instance.tempBallObjList.Clear();
        GameOver = false;
        // Must come before Reset: it sets Weapon, weaponMangaer, WeaponDis and cameraFlow, which
        // Reset and GetWeaponPos use.
        UpdateWeapon();

        globalGuide = GameObject.Find("GlobalGuide").GetComponent<GlobalGuide>();
        EventSystemObj = GameObject.Find("EventSystem").gameObject;
        // Canvas is found here, and levelEffectManager, battleUI and the test controls below are
        // all looked up under it.
        Canvas = GameObject.Find("Canvas").gameObject;
        levelEffectManager = Canvas.GetComponent<LevelEffectManager>();
        battleUI = Canvas.transform.Find("UI_Battle").GetComponent<BattleUI>();
        globalGuide.synthesisUI = synthesisUI;
        battleUI.InitLevelInfo(this);
        SingtonTemplet<JsonManager>.Instance.GetCurTotalLevelAllCount();
        SingtonTemplet<LevelModel>.Instance.InitSaveProgress();
        TestInputLevelID = Canvas.transform.Find("InputField").GetComponent<InputField>();
        TestGO = Canvas.transform.Find("GO").GetComponent<Button>();
        TestGO.onClick.AddListener(OnClickGO);
        // With IsCameraMove false, the Reset below snaps the weapon and camera into place instead
        // of animating them.
        IsCameraMove = false;
        // Pools are created before Reset, whose CreateLevelObj draws from the level object pool.
        InitPool();
        Reset();
        ClearData = Canvas.transform.Find("Clear").GetComponent<Button>();
        ClearData.onClick.AddListener(OnClickClear);
        IsStartGame = false;
        m_GoogleMobileAdsManager = GameObject.Find("GoogleMobileAdsManager").GetComponent<GoogleMobileAdsManager>();
        // The per-cube gold value comes from the current big level's data after Reset has loaded
        // it.
        battleUI.InitSingeGold = SingtonTemplet<LevelModel>.Instance.GetTotalLevelInfo().Moneypercube;
        SingtonTemplet<LevelModel>.Instance.PlayBGAudio(true);
        SingtonTemplet<LevelModel>.Instance.SetSkyColor();
        SingtonTemplet<LevelModel>.Instance.FailIndex = 0;
        cameraFlow.Reset();
        cameraShake = Camera.main.GetComponent<CameraShake>();
        // Same check as above; UserIsInit is set only in CameraMoveEnd, so this auto-start happens
        // until the first battle's camera move finishes.
        if (!GuideConfig.GetGuideState(GuideConfig.UserIsInit))
        {
            StartBattle();
        }
        levelEffectManager.ShowLevel(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId);
        globalGuide.ShowCultivateClick1();
        globalGuide.ShowWelfareClick();
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    private void OnClickClear()
    {
        // Deletes every PlayerPrefs key, including the saved "levelId" that Start reads.
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// 点击关卡
    /// </summary>
    private void OnClickGO()
    {
        if (!string.IsNullOrEmpty(TestInputLevelID.text))
        {
            // A jump clears no big level, so the menu credits no planets this time.
            synthesisUI.m_IsAddPlanet = false;
            // int.Parse throws on text that is not an integer; the jump always starts at small
            // level 1 of the typed big level.
            ResetBigLevel(int.Parse(TestInputLevelID.text), 1);
        }
    }

    /// <summary>
    /// 初始化对象池
    /// </summary>
    private void InitPool()
    {
        // Each call registers a pool under its PoolConfig key; GetGameObject and
        // RemoveAllGameObject calls later use the same keys.
        bulletPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<BulletPool>(PoolConfig.R_BullePool);
        obstacleOnePool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<ObstacleOnePool>(PoolConfig.R_ObstacleOnePool);
        obstacleTwoPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<ObstacleTwoPool>(PoolConfig.R_ObstacleTwoPool);
        obstacleThreePool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<ObstacleThreePool>(PoolConfig.R_ObstacleThreePool);
        obstacleFourPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<ObstacleFourPool>(PoolConfig.R_ObstacleFourPool);
        diamondPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<DiamondPool>(PoolConfig.R_DiamondPool);
        circleOnePool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<CircleOnePool>(PoolConfig.R_CircleOnePool);
        circleTwoPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<CircleTwoPool>(PoolConfig.R_CircleTwoPool);
        circleThreePool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<CircleThreePool>(PoolConfig.R_CircleThreePool);
        circleFourPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<CircleFourPool>(PoolConfig.R_CircleFourPool);
        levelObjPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<LevelObjPool>(PoolConfig.R_LevelObjPool);
        ballPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<BallPool>(PoolConfig.R_BallPool);
        powerPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<PowerPool>(PoolConfig.R_PowerPool);
        powHitPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<PowHitPool>(PoolConfig.R_PowerHitPool);
        hitEffectPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<HitEffectPool>(PoolConfig.R_HitEffectPool);
        blackHolePool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<BlackHolePool>(PoolConfig.R_BlackHolePool);
        littleDiamondPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<LittleDiamondPool>(PoolConfig.R_LittleDiamondPool);
        cycleHitPool = SingtonTemplet<GameObjectPoolManager>.Instance.CreatGameObjectPool<CycleHitPool>(PoolConfig.R_CycleHitPool);
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // Reads the current small level's data from LevelModel, so CurTotalLevelId and
        // CurLevelIndex must already be set.
        LevelInfo = SingtonTemplet<LevelModel>.Instance.GetLevelInfo();
    }

    /// <summary>
    /// 更换武器【每个大关卡切换时执行】
    /// 1.武器位置的更新
    /// 2.跟随相机目标物体的变换
    /// </summary>
    public void UpdateWeapon()
    {
        // Only x is changed, to the level center's x; y and z are kept.
        SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.position = new Vector3(SingtonTemplet<LevelModel>.Instance.Center.x, SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.position.y,
                SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.position.z);
        Weapon = SingtonTemplet<WeaponModel>.Instance.CurWeapon.gameObject;
        weaponMangaer = SingtonTemplet<WeaponModel>.Instance.CurWeapon;
        // Example: a weapon at z -8 gives WeaponDis -8, so for a center of (2, 0, 30) GetWeaponPos
        // returns (2, 0, 22).
        WeaponDis = Weapon.transform.position.z;
        cameraFlow = Camera.main.GetComponent<CameraFlow>();
        cameraFlow.UpdateTarget();
        // The camera takes the weapon's local x and sits PlaneCameraDisZ behind it on z, keeping
        // its own y.
        cameraFlow.transform.localPosition = new Vector3(SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.localPosition.x, cameraFlow.transform.localPosition.y, SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.localPosition.z - cameraFlow.PlaneCameraDisZ);
        weaponMangaer.ShowIdleAnimator();
    }

    /// <summary>
    /// 重置关卡
    /// 1.重置对象池
    /// 2.重置武器位置
    /// 3.重置圆环数据
    /// 4.重置小行星数据【在圆环数据里面重置了】
    /// </summary>
    private void Reset()
    {
        // Power numbers from the previous level are cleared before new level data is loaded.
        battleUI.ResetPowerPool();
        InitData();
        // Center must be computed before CreateLevelObj and GetWeaponPos, both of which read it.
        SingtonTemplet<LevelModel>.Instance.GetLevelCenter();
        SingtonTemplet<LevelModel>.Instance.CurCycle = 0;
        SingtonTemplet<LevelModel>.Instance.IsFail = false;
        // Clears every ring, diamond and black hole from the previous level before the new planet
        // is built.
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_CircleOnePool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_CircleTwoPool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_CircleThreePool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_CircleFourPool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_DiamondPool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_BlackHolePool);
        CreateLevelObj();
        // Coming from EnterNextLevel, the plane is marked not ready and the camera animates to the
        // new weapon position, calling UpdateCircleData when it arrives. Otherwise everything is
        // placed at once and UpdateCircleData runs right away.
        if (IsCameraMove)
        {
            SingtonTemplet<LevelModel>.Instance.PlaneIsReady = false;
            cameraFlow.CameraNearView(GetWeaponPos(), UpdateCircleData);
        }
        else
        {
            Weapon.transform.position = GetWeaponPos();
            weaponMangaer.UpdateLine();
            cameraFlow.transform.localPosition = new Vector3(SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.localPosition.x, cameraFlow.transform.localPosition.y, SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.localPosition.z - cameraFlow.PlaneCameraDisZ);
            UpdateCircleData();
        }
        // Recolors the weapon after the level color may have changed.
        weaponMangaer.UpdateCubeMeshColor();
    }

    /// <summary>
    /// 重置关卡[搭配黑洞的特殊重置]
    /// </summary>
    private void SpecialReset()
    {
        //重置数据
        SingtonTemplet<LevelModel>.Instance.GetLevelCenter();
        // Unlike Reset, this builds no new planet and leaves the black hole pool alone; the black
        // hole is created afterwards in UpdateInitData.
        SingtonTemplet<LevelModel>.Instance.CurCycle = 0;
        SingtonTemplet<LevelModel>.Instance.IsFail = false;
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_CircleOnePool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_CircleTwoPool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_CircleThreePool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_CircleFourPool);
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_DiamondPool);
        // EnterNextLevel sets IsCameraMove true before calling this, so from that path the camera
        // move, and UpdateInitData after it, always run.
        if (IsCameraMove)
        {
            //黑洞结束后，切换播动画
            SingtonTemplet<LevelModel>.Instance.PlaneIsReady = false;
            // UpdateInitData is used instead of UpdateCircleData, so no segment count, speed or
            // power is set up for this stage.
            cameraFlow.CameraNearView(GetWeaponPos(), UpdateInitData);
        }
        AudioManager.PlayAudioEffectC(AudioConfig.HeiDong);
    }

    /// <summary>
    /// 零时关卡方法，处理滑动次数为0,特殊关卡创建数据
    /// </summary>
    private void UpdateInitData()
    {
        if (yuanxinLevel != null)
        {
            yuanxinLevel.YuanXinDown();
        }
        // IsEnd, index and time are reset as in UpdateCircleData, but CurCount keeps the value
        // from the previous ring.
        IsEnd = false;
        index = 0;
        time = 0;
        //播放关卡动效
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            battleUI.ShowBlackDescObj();
            CreateBlackHole();
        }
        weaponMangaer.UpdateCubeMeshColor();
        // The long-press guide is shown only until its guide state is set.
        if (!GuideConfig.GetGuideState(GuideConfig.ContinueLongPress))
        {
            battleUI.ShowContinueLongPressGuide();
        }
    }

    /// <summary>
    /// 重置大关卡
    /// </summary>
    /// <param name="bigLevelId">关卡ID</param>
    /// <param name="levelIndex">关卡序号（在关卡表（当前行星ID-Level order））</param>
    public void ResetBigLevel(int bigLevelId, int levelIndex = 1)
    {
        // Clears any pending power state so a later CreateCycle does not stop at ring end waiting
        // for power.
        SingtonTemplet<PowerModel>.Instance.IsPower = false;
        battleUI.ShowEXSockState();
        // While IsMenu is true, Success, ShowSuccessUI and Fail return at once; StartBattle clears
        // it.
        SingtonTemplet<LevelModel>.Instance.IsMenu = true;
        synthesisUI = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
        synthesisUI.ShowSynthesisUI(true);
        synthesisUI.ResetAttributeId();
        IsStartPowerShow = false;
        battleUI.PowerNumReset();
        // Releases the previous big level's pooled level objects before new data is loaded.
        SingtonTemplet<LevelModel>.Instance.ResetLevelObjPool();
        // Both ids must be set before InitSaveProgress, the level count, sky color and Reset read
        // them.
        SingtonTemplet<LevelModel>.Instance.CurLevelIndex = levelIndex;
        SingtonTemplet<LevelModel>.Instance.CurTotalLevelId = bigLevelId;
        SingtonTemplet<LevelModel>.Instance.InitSaveProgress();
        SingtonTemplet<JsonManager>.Instance.GetCurTotalLevelAllCount();
        GameOver = false;
        SingtonTemplet<LevelModel>.Instance.SetSkyColor();
        weaponMangaer.Reset();  //飞船模式，激活模型
        cameraFlow.Reset();
        // Forces Reset to snap instead of animate, even when this is reached from EnterNextLevel,
        // which had set it true.
        IsCameraMove = false;
        battleUI.ResetEXTime();
        battleUI.ShowBattlingUI();
        battleUI.InitCurLevelCount(SingtonTemplet<JsonManager>.Instance.GetLevelCount(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId));
        Reset();
        battleUI.ShowGoldInfoState(true);
        battleUI.EXReset();
        HideExIdleEffect();
        // The battle UI is hidden and IsStartGame is cleared, so Update ignores presses until
        // StartBattle runs again.
        battleUI.gameObject.SetActive(false);
        IsStartGame = false;
        battleUI.InitSingeGold = SingtonTemplet<LevelModel>.Instance.GetTotalLevelInfo().Moneypercube;
        SingtonTemplet<LevelModel>.Instance.FailIndex = 0;
        SingtonTemplet<LevelModel>.Instance.IsFailResurrecte = false;

        #region 清空战斗数据
        // Clears per-battle ball data.
        SingtonTemplet<UIBallManager>.Instance.ClearData();
        #endregion

        levelEffectManager.ShowLevel(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId);
        globalGuide.ShowCultivateClick1();
        globalGuide.ShowWelfareClick();
    }

    /// <summary>
    /// 重置UI和创建圆【每次进入下一个关卡都会执行】
    /// 1.重置UI数据
    /// 2.创建小行星
    /// 3.当前关卡计数
    /// 4.根据当前关卡类型获取切换的小行星对应属性变化
    /// 5.分离武器
    /// </summary>
    private void UpdateCircleData()
    {
        // Obstacles are marked as not moving until CreateObstacle sets this again.
        SingtonTemplet<LevelModel>.Instance.IsMoveObstacle = false;
        SingtonTemplet<LevelModel>.Instance.GetCurCycleDir();
        if (yuanxinLevel != null)
        {
            //重置行星的旋转和汇聚特效
            yuanxinLevel.YuanXinDown();
        }
        IsEnd = false;
        // Read here after CurCycle has been advanced, so each ring can have its own segment count.
        CurCount = SingtonTemplet<LevelModel>.Instance.GetCurCount();
        // Completion count for the new ring starts at zero.
        SingtonTemplet<LevelModel>.Instance.CurTempCompleteCount = 0;
        index = 0;
        time = 0;
        // Color and obstacle settings are fetched for the ring now current in LevelModel.
        SingtonTemplet<LevelModel>.Instance.GetLevelColor();
        SingtonTemplet<LevelModel>.Instance.GetObstacleforCycleNum();
        // After a camera move, fetching power waits 0.05 s through WaitPower; otherwise it runs at
        // once.
        if (IsCameraMove)
        {
            StartCoroutine(WaitPower());
        }
        else
        {
            SingtonTemplet<LevelModel>.Instance.GetPower();
        }
        weaponMangaer.UpdateCubeMeshColor();
        // CurCycle is 1 only after the first ring has ended, so this guide appears at the start of
        // the second ring.
        if (SingtonTemplet<LevelModel>.Instance.CurCycle == 1)
        {
            globalGuide.ShowBlackChange();
        }
    }

    private IEnumerator WaitPower()
    {
        // Uses scaled time, so a zero timeScale would hold it back.
        yield return new WaitForSeconds(0.05f);
        SingtonTemplet<LevelModel>.Instance.GetPower();
    }

    private void Update()
    {
        // While paused, no input is read and no EX state changes.
        if (SingtonTemplet<LevelModel>.Instance.GameIsPause)
        {
            return;
        }
        //不进入采集状态，游戏暂停
        if (SingtonTemplet<LevelModel>.Instance.IsEnterEXState)
        {
            if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
            {
                InputDownState();
            }
            else
            {
                InputUpState();
                SingtonTemplet<LevelModel>.Instance.levelManager.EventSystemState(true);
                SingtonTemplet<LevelModel>.Instance.IsEnterEXState = false;
            }
        }

        // With the EventSystem object off, press, hold and release are all ignored.
        if (!EventSystemObj.activeSelf)
        {
            return;
        }

        if (GameOver)
        {
            return;
        }

        //兼容开始游戏的特殊处理方式
        if (Input.GetMouseButtonDown(0))
        {
            if (EventSystemObj.activeSelf && EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.name == "StartBtn")
            {
                if(synthesisUI== null)
                {
                    synthesisUI = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
                }
                synthesisUI.OnClickStartBtn();
                IsInputDown = true;
            }

            // Before StartBattle, no other press does anything.
            if (!IsStartGame)
            {
                return;
            }

            // Outside a guide, a press over a selected UI object other than the start button is
            // ignored. A touch that begins over such an object also clears IsInputDown, so the
            // hold branch stays off.
            if (!GuideConfig.IsGuide)
            {
                if (EventSystemObj.activeSelf && EventSystem.current.currentSelectedGameObject != null && EventSystem.current.IsPointerOverGameObject() && EventSystem.current.currentSelectedGameObject.name != "StartBtn")
                {
                    return;
                }
                else
                {
                    if (Input.touchCount > 0)
                    { 
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            if (EventSystem.current.currentSelectedGameObject != null)
                            {
                                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))  //触摸到不同物体
                                {
                                    if (EventSystem.current.currentSelectedGameObject.name != "StartBtn")
                                    {
                                        IsInputDown = false;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // During a guide, the press is reported to the guide, and the UI checks are
                // skipped.
                globalGuide.GuideState();
            }
            // From here a real press begins: input is marked down and IsUpdateCreate is cleared.
            weaponMangaer.HideInputEffect();
            IsInputDown = true;
            SingtonTemplet<LevelModel>.Instance.IsUpdateCreate = false;
            // In a Special level, a press after the black hole was avoided does nothing more;
            // otherwise the black hole is told about the press.
            if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
            {
                //规避
                if (blackHoleInfo != null)
                {
                    if (blackHoleInfo.IsSuccess)  //已经规避到
                    {
                        return;
                    }
                    else  //黑洞变大
                    {
                        blackHoleInfo.SetInput();
                    }
                }
            }
            if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
            {
                weaponMangaer.ShowExLanuchEffect();
            }
            ExStop = false;
            ExIsInput = true;
            IscycleEnd = false;
            weaponMangaer.ShowFireAnimator();
            // The first shot of a press uses speed 1, so exactly one bullet is fired, whatever
            // BulletSpeed is.
            CreateBullet(true);
            // The bullet is tried first, but the launch, its sound flag and hiding the avoid guide
            // happen only while the level is running and the plane is ready.
            if (IsEnd || !SingtonTemplet<LevelModel>.Instance.PlaneIsReady)
            {
                return;
            }
            weaponMangaer.WeaponLaunc();
            IsPlayInputAudio = true;
            battleUI.HideAvoidBlackGuide();
        }

        // IscycleEnd blocks held firing once a ring has completed outside EX; only a new press
        // clears it.
        if (Input.GetMouseButton(0) && !IscycleEnd)
        {
            if (SingtonTemplet<LevelModel>.Instance.GameIsPause)
            {
                return;
            }
            if (!IsStartGame)
            {
                return;
            }
            if (!GuideConfig.IsGuide)
            {
                if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.IsPointerOverGameObject() && EventSystem.current.currentSelectedGameObject.name != "StartBtn")
                {
                    return;
                }
            }
            else
            {
                globalGuide.GuideState();
            }
            // Only a hold that started with an accepted press keeps firing.
            if (!IsInputDown)
            {
                return;
            }
            InputDownState();
        }

        // Vibration is cancelled before the pause check, so releasing while paused still stops it.
        if (Input.GetMouseButtonUp(0))
        {
            DotManager.Instance.CancelShock();
            if (SingtonTemplet<LevelModel>.Instance.GameIsPause)
            {
                return;
            }
            InputUpState();
        }
    }

    /// <summary>
    /// Called each held frame from Update and, during EX, from the EX branch of Update.
    /// </summary>
    private void InputDownState()
    {
        ExIsInput = true;
        // In a Special level an avoided black hole stops all firing; otherwise the
        // continue-long-press guide is hidden.
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            //规避
            if (blackHoleInfo != null)
            {
                if (blackHoleInfo.IsSuccess)  //已经规避到
                {
                    return;
                }
            }
            battleUI.HideContinueLongPressGuide();
        }
        battleUI.HideLongPressGuide();
        // CreateBullet applies its own gates; the rest of this method only handles effects and
        // sound.
        CreateBullet();
        if (IsEnd || IsCreateing || !SingtonTemplet<LevelModel>.Instance.PlaneIsReady)
        {
            return;
        }
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            if (blackHoleInfo != null)
            {
                if (blackHoleInfo.IsSuccess)  //已经规避到
                {
                    return;
                }
            }
        }
        if (!IsCreateing)
        {
            weaponMangaer.ShowInputEffect();
        }
        // Plays the press sound on the first held frame after a launching press.
        if (IsPlayInputAudio)
        {
            AudioManager.PlayAudioEffectB(AudioConfig.InputDown);
            IsPlayInputAudio = false;
        }
    }

    private void InputUpState()
    {
        // Called on release, and from Update when EX ends.
        weaponMangaer.ShowIdleAnimator();
        IsInputDown = false;
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            //处理黑洞变大后，再次变为初始状态
            if (blackHoleInfo != null)
            {
                //黑洞变大
                blackHoleInfo.ScaleBig();
            }
        }
        ExStop = false;
        ExIsInput = false;
        // The weapon is told whether the level has ended so it can finish its launch accordingly.
        weaponMangaer.WeaponLauncEnd(IsEnd);
        AudioManager.StopAudioEffectB();
        weaponMangaer.HideInputEffect();
    }

    /// <summary>
    /// Bullets per CreateBullet call; the loop runs while i is below it, so a fractional value
    /// rounds up, for example 2.5 fires 3 bullets.
    /// </summary>
    float speed = 0;
    private void FixedUpdate()
    {
        if (SingtonTemplet<LevelModel>.Instance.GameIsPause)
        {
            return;
        }
        // In EX mode segments grow on the timer while input is held, with no need for queued
        // bullets; IsCreateing pauses this while diamonds spawn.
        if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
        {
            if (ExIsInput && !IsCreateing)
            {
                intervaltime = Time.realtimeSinceStartup - SingtonTemplet<LevelModel>.Instance.CycleIntervalInitTime;
                if (intervaltime >= SingtonTemplet<LevelModel>.Instance.CycleIntervalTime)
                {
                    CreateCycle();
                    SingtonTemplet<LevelModel>.Instance.CycleIntervalInitTime = Time.realtimeSinceStartup;
                }
            }
        }
        else
        {
            // Outside EX, segments come only from queued continuous bullets, and only when
            // IsUpdateCreate has been set since the last try.
            if (IsCreateing)
            {
                return;
            }
            if (SingtonTemplet<LevelModel>.Instance.CurCreateCycleObj.Count > 0 && SingtonTemplet<LevelModel>.Instance.IsUpdateCreate)
            {
                // The flag is cleared even if the interval has not passed. Example: with
                // CycleIntervalTime 0.02, a last creation at 10.00 and now 10.015, nothing is made
                // until IsUpdateCreate is set again.
                SingtonTemplet<LevelModel>.Instance.IsUpdateCreate = false;
                intervaltime = Time.realtimeSinceStartup - SingtonTemplet<LevelModel>.Instance.CycleIntervalInitTime;
                if (intervaltime >= SingtonTemplet<LevelModel>.Instance.CycleIntervalTime)
                {
                    CreateCycle();
                    SingtonTemplet<LevelModel>.Instance.CycleIntervalInitTime = Time.realtimeSinceStartup;
                }
            }
        }


    }

    /// <summary>
    /// 进度未完成时创建小行星
    /// </summary>
    public void CreateCycle()
    {
        // While any guide is pending, no segments are created.
        if (GuideConfig.IsHaveGuide)
        {
            return;
        }
        // Once the level has ended, only EX mode may keep adding segments.
        if (IsEnd && SingtonTemplet<PropManager>.Instance.CurPropType != PropType.EX)
        {
            return;
        }
        // Rings are spawned in batches of CycleTimeCount per call, a batch stopping at the ring's
        // last slot (CurCount); index advances only when the pooled object has a CircleInfo, so a
        // missing component yields no progress.
        if (index < CurCount)
        {
            //修改时间间隔
            if (index < (int)(CurCount * 0.8333333f))
            {
                SingtonTemplet<LevelModel>.Instance.GetSpeedData();
            }
            for (int i = 0; i < SingtonTemplet<LevelModel>.Instance.CycleTimeCount && index < CurCount; i++)
            {
                CircleInfo circleInfo = SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.GetCirclePool(SingtonTemplet<LevelModel>.Instance.CurCycle), Vector3.zero).GetComponent<CircleInfo>();
                if (circleInfo != null)
                {
                    circleInfo.UpdateData(index, i);
                    index++;
                    //设置进度
                    SingtonTemplet<LevelModel>.Instance.AddProgress();
                }
            }
            // EX charge grows once per batch, and only when no prop is active.
            if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.None)  //锁定后的EX不增加
            {
                battleUI.ExAdd();
            }
            // The ring is complete. Its end is handled only when no power is showing; otherwise
            // this returns, and the end waits for a later call.
            if (index >= CurCount)
            {
                //圆创建过程中有力量显示的话则先跳过，把当前圆创建完，再创建力量，再出现钻石和圆环结束动画
                if (SingtonTemplet<PowerModel>.Instance.IsPower)  //行星创建过程中出现力量效果
                {
                    return;
                }
                AudioManager.StopAudioEffectB();
                AudioManager.PlayAudioEffectA(AudioConfig.CycleEnd);
                weaponMangaer.HideInputEffectObj();
                GetCurObstaceEffect();
                //当前圆结鲜时，若在EX状态，则使EX趋向为关
                if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.None)
                {
                    // Outside EX, the held press stops firing and every bullet is returned to its
                    // pool.
                    IscycleEnd = true;
                    SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_BullePool);
                }
                if (yuanxinLevel != null)
                {
                    // The planet's effect for this ring runs first and calls CurCycleEnd when it
                    // finishes; without a planet object, the ring never advances.
                    yuanxinLevel.ShowEffect(SingtonTemplet<LevelModel>.Instance.CurCycle, CurCycleEnd);
                }
            }
        }
    }

    /// <summary>
    /// 当前固定转完
    /// 1.判断进度是否结束
    /// 2.如果当前长度结束就生成一个钻石+力量值
    /// </summary>
    private void CurCycleEnd()
    {
        //圆环计数
        SingtonTemplet<LevelModel>.Instance.CurCycle++;
        // CurCycle has already been advanced, so this logs the number of finished rings and the
        // total.
        Debug.Log("当前圆创建完成！当前圈数 cycleNum=" + SingtonTemplet<LevelModel>.Instance.CurCycle + "===" + SingtonTemplet<LevelModel>.Instance.GetCycleNum());
        if (!GuideConfig.GetGuideState(GuideConfig.AvoidBlack))
        {
            if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId == 1 && SingtonTemplet<LevelModel>.Instance.CurCycle == 1)
            {
                battleUI.ShowAvoidBlackGuide();
            }
        }

        // Continuity data and the create flag are cleared so the next ring starts from no queued
        // bullets.
        SingtonTemplet<LevelModel>.Instance.ClearContinueList();
        SingtonTemplet<LevelModel>.Instance.IsUpdateCreate = false;
        // Example with 3 rings: after the first, CurCycle 1 starts ring two. After the second,
        // CurCycle 2 equals 3 − 1, so diamonds spawn and ring three starts. After the third,
        // CurCycle 3 ends the level.
        if (SingtonTemplet<LevelModel>.Instance.CurCycle < SingtonTemplet<LevelModel>.Instance.GetCycleNum())
        {
            if (SingtonTemplet<LevelModel>.Instance.CurCycle == SingtonTemplet<LevelModel>.Instance.GetCycleNum() - 1)
            {
                CreateDiamond();
            }
            UpdateCircleData();
        }
        else
        {
            // A running EX is put back to its not-started state before the level ends.
            if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
            {
                SetExIsInit(false);
            }
            // IsEnd stops firing, and the one-second wait then calls Success.
            IsEnd = true;
            SingtonTemplet<LevelModel>.Instance.IsFailResurrecte = false;
            //创建钻石
            StartCoroutine(WaitDiamondEffect());
        }

    }

    private IEnumerator WaitDiamondEffect()
    {
        // Scaled seconds; afterwards Success builds the ball and opens the result UI.
        yield return new WaitForSeconds(1);
        Success();
    }

    /// <summary>
    /// 生成子弹
    /// 【长按，一直生成-是否为成功状态检查】
    /// </summary>
    private void CreateBullet(bool isInputStart = false)
    {
        // Pending guides block all bullets.
        if (GuideConfig.IsHaveGuide)
        {
            return;
        }
        // Outside EX, firing needs a running level, no diamonds spawning, a ready plane and ExStop
        // false. In EX only end or diamond spawning block it, and then the input effect is hidden.
        if (SingtonTemplet<PropManager>.Instance.CurPropType != PropType.EX)
        {
            if (IsEnd || IsCreateing || !SingtonTemplet<LevelModel>.Instance.PlaneIsReady)
            {
                return;
            }
            if (ExStop)
            {
                return;
            }
        }
        else
        {
            if (IsEnd || IsCreateing)
            {
                weaponMangaer.IsShowInputEffect = true;
                weaponMangaer.HideInputEffect();
                return;
            }
        }
        // An avoided black hole in a Special level blocks all firing.
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            //规避
            if (blackHoleInfo != null)
            {
                if (blackHoleInfo.IsSuccess)  //已经规避到
                {
                    return;
                }
            }
        }
        if (isInputStart)
        {
            speed = 1;
        }
        else
        {
            speed = SingtonTemplet<LevelModel>.Instance.BulletSpeed;
        }
        // Each call vibrates 100 ms, once per frame while held.
        MobileVibrate(100);
        //一次循环创发送子弹的数量（一般情况为1个）
        for (int i = 0; i < speed; i++)
        {
            weaponMangaer.IsShowInputEffect = false;
            //携带初时偏移量，用于小行星的创建
            BulletInfo bullet = SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.R_BullePool, new Vector3(weaponMangaer.Head.transform.position.x, weaponMangaer.Head.transform.position.y, weaponMangaer.Head.transform.position.z + i)).GetComponent<BulletInfo>();
            // A zero interval start means timing has not begun: both timestamps are seeded and
            // this bullet is not queued.
            if (Math.Abs(SingtonTemplet<LevelModel>.Instance.CycleIntervalInitTime) <= 0) //【处理特殊情况】
            {
                SingtonTemplet<LevelModel>.Instance.CycleIntervalInitTime = Time.realtimeSinceStartup;
                SingtonTemplet<LevelModel>.Instance.CycleContinuityInitTime = SingtonTemplet<LevelModel>.Instance.CycleIntervalInitTime;
            }
            else
            {
                // A bullet fired within CycleContinuityTime of the previous one is queued for
                // FixedUpdate. Example with 0.1: previous at 5.00, now 5.06 gives a queued bullet;
                // now 5.20 marks it IsResetTime and it is not queued.
                if ((Time.realtimeSinceStartup - SingtonTemplet<LevelModel>.Instance.CycleContinuityInitTime) <= SingtonTemplet<LevelModel>.Instance.CycleContinuityTime)   //当前时刻-上一个子弹生成时刻<两帧时间差
                {
                    //连续状态
                    bullet.IsResetTime = false;
                    SingtonTemplet<LevelModel>.Instance.CurCreateCycleObj.Add(bullet);
                }
                else
                {
                    bullet.IsResetTime = true;
                }
                // Every bullet after the seeding one moves the continuity timestamp, so the gap is
                // always measured from the last bullet.
                SingtonTemplet<LevelModel>.Instance.CycleContinuityInitTime = Time.realtimeSinceStartup;
            }
        }
    }

    /// <summary>
    /// 生成钻石
    /// 进度为1后创建钻石,按照顺序，间隔2创建
    /// </summary>
    public void CreateDiamond(int i = 0)
    {
        // IsCreateing stays true until this is called with i at or past the diamond count; with
        // count 3 that takes a call with i 3, and with count 0 the first call clears it.
        int count = SingtonTemplet<LevelModel>.Instance.GetDiamondCount();
        if (i < count)
        {
            IsCreateing = true;
            // Each diamond is taken at the origin and given its index, the total and this manager.
            SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.R_DiamondPool, Vector3.zero).GetComponent<DiamondInfo>().UpdateData(i, count, this);
        }
        else
        {
            IsCreateing = false;
        }
    }

    /// <summary>
    /// 构建障碍物
    /// 关在构建一行的数组字符串：障碍物类型ID(索引)
    /// </summary>
    public void CreateObstacle(string data)
    {
        // Example: "2,(1-3,5-6)$(4,7)" splits at "$" into data "2,(1-3,5-6)" and goldPart "(4,7)".
        string goldPart = string.Empty;
        if (data.Contains("$"))
        {
            string[] obsArr = data.Split('$');
            data = obsArr[0];
            goldPart = obsArr[1];
        }
        // The text between the first "(" and the next ")" holds one or more comma-separated
        // ranges; "1-3,5-6" becomes types [1, 2, 3, 5, 6], and both range ends are included.
        string TypeArr = GetBetweenStr(data, "(", ")");
        Debug.Log(TypeArr);
        List<int> TypeList = new List<int>();
        if (TypeArr.Contains(","))
        {
            TypeList.Clear();
            string[] xcArr = TypeArr.Split(',');
            for (int i = 0; i < xcArr.Length; i++)
            {
                string[] xcStr = xcArr[i].Split('-');
                for (int j = int.Parse(xcStr[0]); j <= int.Parse(xcStr[1]); j++)
                {
                    TypeList.Add(j);
                }
            }
        }
        else
        {
            TypeList.Clear();
            string[] xcStr = TypeArr.Split('-');
            for (int j = int.Parse(xcStr[0]); j <= int.Parse(xcStr[1]); j++)
            {
                TypeList.Add(j);
            }
        }
        // The obstacle pool id is the integer before the first comma of data, "2" in the example,
        // and every obstacle made by this call comes from that pool.
        int ID = int.Parse(data.Split(',')[0]);
        for (int i = 0; i < TypeList.Count; i++)
        {
            ObstacleInfo oInfo = SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.GetObstaclePool(ID), Vector3.zero).GetComponent<ObstacleInfo>();
            oInfo.UpdateData(data, TypeList[i], false);
            // Each plain obstacle is added to EXHitList, which ShowEXHit walks.
            SingtonTemplet<LevelModel>.Instance.EXHitList.Add(oInfo);
        }
        // Without a gold part, obstacles are marked moving, and in EX their hit effect plays after
        // 0.3 s.
        if (string.IsNullOrEmpty(goldPart))
        {
            SingtonTemplet<LevelModel>.Instance.IsMoveObstacle = true;
            if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
            {
                StartCoroutine(ShowEXHit(0.3f));
            }
            return;
        }
        // Several gold ids, "(4,7)", give one gold obstacle each (4 and 7), added to
        // EXHitDiamondList; one id, "(4)", gives a single gold obstacle.
        if (goldPart.Contains(","))
        {
            goldPart = GetBetweenStr(goldPart, "(", ")");
            if (goldPart.Contains(","))
            {
                string[] arr = goldPart.Split(',');
                for (int i = 0; i < arr.Length; i++)
                {
                    ObstacleInfo oInfo = SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.GetObstaclePool(ID), Vector3.zero).GetComponent<ObstacleInfo>();
                    oInfo.UpdateData(data, int.Parse(arr[i]), true);
                    SingtonTemplet<LevelModel>.Instance.EXHitDiamondList.Add(oInfo);
                }
            }
        }
        else
        {
            goldPart = GetBetweenStr(goldPart, "(", ")");
            ObstacleInfo oInfo = SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.GetObstaclePool(ID), Vector3.zero).GetComponent<ObstacleInfo>();
            oInfo.UpdateData(data, int.Parse(goldPart), true);
            SingtonTemplet<LevelModel>.Instance.EXHitDiamondList.Add(oInfo);
        }
        SingtonTemplet<LevelModel>.Instance.IsMoveObstacle = true;
        if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
        {
            StartCoroutine(ShowEXHit(0.3f));
        }
    }


    /// <summary>
    /// 锁定EX后，生成钻石时间间隙子弹自动发射，从而运动到小行星上造成特效
    /// </summary>
    /// <param name="delay"></param>
    /// <returns></returns>
    public IEnumerator ShowEXHit(float delay)
    {
        // Waits in scaled time, shakes the camera, plays the hit effect on every listed obstacle
        // and hides every gold obstacle's gold; the lists are not cleared here.
        yield return new WaitForSeconds(delay);
        ShowCameraShake();
        for (int i = 0; i < SingtonTemplet<LevelModel>.Instance.EXHitList.Count; i++)
        {
            SingtonTemplet<LevelModel>.Instance.EXHitList[i].ShowEXHitEffect();
        }
        for (int i = 0; i < SingtonTemplet<LevelModel>.Instance.EXHitDiamondList.Count; i++)
        {
            SingtonTemplet<LevelModel>.Instance.EXHitDiamondList[i].HideObstacleGold();
        }
    }

    /// <summary>
    /// 生成行星解锁的模型和旋转特效
    /// </summary>
    public void CreateLevelObj()
    {
        // Taken at the origin and then moved to the level center, which Reset has already
        // computed.
        GameObject obj = SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.R_LevelObjPool, Vector3.zero);
        obj.transform.position = SingtonTemplet<LevelModel>.Instance.Center;
        yuanxinLevel = obj.GetComponent<LevelInfo>();
        // The planet is told how many rings the level has before it is tracked in
        // tempLevelObjList, which Start clears.
        yuanxinLevel.UpdateData(SingtonTemplet<LevelModel>.Instance.GetCycleNum());
        SingtonTemplet<LevelModel>.Instance.tempLevelObjList.Add(obj);
    }

    /// <summary>
    /// 生成锁对象
    /// </summary>
    public void CreateHitEffect(int cycleNum)
    {
        // A lock effect ends the level as failed, so firing stops and the input effect is hidden.
        SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.R_HitEffectPool, Vector3.zero).GetComponent<HitEffectInfo>().SetInfo(cycleNum);
        IsEnd = true;
        SingtonTemplet<LevelModel>.Instance.IsFail = true;
        weaponMangaer.HideInputEffectObj();
    }

    /// <summary>
    /// 生成每一条小行星撞击特效
    /// </summary>
    public void CreateCycleHitEffect(GameObject obj, Color color)
    {
        SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.R_CycleHitPool, Vector3.zero).GetComponent<CycleHitInfo>().SetInfo(obj, color);
    }

    public void Success()
    {
        // In the menu after ResetBigLevel, a late success is ignored.
        if (SingtonTemplet<LevelModel>.Instance.IsMenu)
        {
            return;
        }
        if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
        {
            // EX keeps firing after the last ring, so its bullets are cleared here.
            SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_BullePool);
        }
        battleUI.UpdateCurLevelCount(SingtonTemplet<LevelModel>.Instance.CurLevelId);
        AudioManager.PlayAudioEffectA(AudioConfig.LevelEnd);
        SingtonTemplet<LevelModel>.Instance.IsFail = false;
        // The ball is built first, and ShowSuccessUI runs only as its callback.
        IsEnd = true;
        //创建球，当球创建成功后，才显示胜利UI,注意此时所有关卡数据都已经完成
        CreateBall(ShowSuccessUI);
    }

    /// <summary>
    /// Assigned in Start from the scene object of that name.
    /// </summary>
    public GoogleMobileAdsManager m_GoogleMobileAdsManager;

    /// <summary>
    /// 播放视频失败
    /// </summary>
    public void AfterShowInterstitial()
    {
        // Continues as the battle UI's next button does.
        battleUI.OnClickNext();
    }

    /// <summary>
    /// At the end of a big level, EX is turned off first (Update then gives input back). With a
    /// special stage, the first visit switches the level type to Special and returns through the
    /// small-level screen; a second visit, already Special, shows the black hole result. Like
    /// Success, it shows nothing once the player is back in the menu.
    /// </summary>
    private void ShowSuccessUI()
    {
        if (SingtonTemplet<LevelModel>.Instance.IsMenu)
        {
            return;
        }
        // Before the last small level, the small-level screen leads straight to EnterNextLevel.
        if (!SingtonTemplet<LevelModel>.Instance.IsLevelEnd())
        {
            battleUI.ShowLittleLevelUI(EnterNextLevel);
        }
        else
        {
            //退出EX模式
            if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
            {
                SingtonTemplet<PropManager>.Instance.SetPropType(PropType.None);
                battleUI.HideEXTime();  //隐藏UI界面EX倒计时
                weaponMangaer.HideExIdleEffect();  //飞船Live2d动画隐藏
            }
            if (SingtonTemplet<JsonManager>.Instance.IsExitSpecialLevel(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId) == true)
            {
                if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType != LevelType.Special)
                {
                    SingtonTemplet<LevelTypeManager>.Instance.SetLevelType(LevelType.Special);

                    //播放临时黑洞
                    battleUI.ShowLittleLevelUI(EnterNextLevel);
                }
                else
                {
                    AudioManager.StopAudioEffectC();
                    battleUI.ShowBlackUI(EnterNextLevel);
                }
            }
            else
            {
                battleUI.ShowBigLevelUI(EnterNextLevel);
            }
        }
    }

    /// <summary>
    /// 生成球
    /// </summary>
    public void CreateBall(System.Action callBack)
    {
        // The ball is built at the level center from the prefab chosen by this level's Starmodel
        // and tracked in tempBallObjList.
        GameObject obj = SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObjectForPrefab(PoolConfig.R_BallPool,
                        SingtonTemplet<LevelModel>.Instance.Center, SingtonTemplet<BallModel>.Instance.GetBallModel(LevelInfo.Starmodel));
        // The ball gets the ring count and the callback it calls when done.
        obj.GetComponent<BallRotate>().SetInfo(SingtonTemplet<LevelModel>.Instance.GetCycleNum(), callBack, LevelInfo.Starmodel);
        SingtonTemplet<LevelModel>.Instance.tempBallObjList.Add(obj);
    }

    /// <summary>
    /// 生成力量
    /// 【当前圆序号，力量位置(当前圆序号-位置1|位置2都是占位形式去执行：行星和力量的生成（力量=行星随机选取第几个圆环锚点）4种可能
    /// ，力量类型：类型ID-类型倍率)】
    /// </summary>
    public void CreatePower(string curcycle, string pos, string power)
    {
        // The model key is the ring index plus one, so curcycle "0" uses model "1"; int.Parse
        // throws on text that is not an integer.
        GameObject powerObj = SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObjectForPrefab(PoolConfig.R_PowerPool,
                SingtonTemplet<LevelModel>.Instance.Center, SingtonTemplet<PowerModel>.Instance.GetPowerModel((int.Parse(curcycle) + 1).ToString()));
        powerObj.GetComponent<PowerInfo>().SetInfo(curcycle, pos, power, this);
    }

    /// <summary>
    /// 生成力量的Hit
    /// </summary>
    /// <param name="curcycle"></param>
    /// <param name="pos"></param>
    /// <param name="q"></param>
    public void CreatePowerHit(string curcycle, Vector3 pos, Quaternion q)
    {
        // Uses the same plus-one key for the hit model and orients the hit by q.
        SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObjectForPrefab(PoolConfig.R_PowerHitPool, pos,
                SingtonTemplet<PowerModel>.Instance.GetPowerHitModel((int.Parse(curcycle) + 1).ToString())).GetComponent<PowHitInfo>().SetInfo(q);
    }

    /// <summary>
    /// The latest black hole; in Special levels Update, InputDownState, InputUpState and
    /// CreateBullet consult it.
    /// </summary>
    public BlackHoleInfo blackHoleInfo;
    /// <summary>
    /// 创建黑洞
    /// </summary>
    public void CreateBlackHole()
    {
        GameObject blackHoleObj = SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.R_BlackHolePool, Vector3.zero);
        blackHoleObj.transform.position = SingtonTemplet<LevelModel>.Instance.Center;
        blackHoleInfo = blackHoleObj.GetComponent<BlackHoleInfo>();
        // The black hole reports through ShowSuccessUI, which in a Special level shows the black
        // hole result.
        blackHoleInfo.SetCall(ShowSuccessUI);
    }

    /// <summary>
    /// 创建小钻石
    /// </summary>
    public void CreateLittleDiamond(int count, Vector3 center, float r = 1, float spreadtime = 0.15f, float floattime = 0.5f, float movegoldtime = 1f)
    {
        // Each little diamond gets its index and the total so it can take its own place around
        // center; count 0 creates none.
        for (int i = 0; i < count; i++)
        {
            SingtonTemplet<GameObjectPoolManager>.Instance.GetGameObject(PoolConfig.R_LittleDiamondPool, center).GetComponent<LittleDiamondInfo>().SetPos(i, count, center, r, spreadtime, floattime, movegoldtime);
        }
    }

    private void EnterNextLevel()
    {
        // Set first so the reset below animates the camera; ResetBigLevel sets it back to false.
        IsCameraMove = true;
        if (!SingtonTemplet<LevelModel>.Instance.IsLevelEnd())
        {
            // Between small levels, only the index moves on and Reset builds the next one.
            SingtonTemplet<LevelModel>.Instance.CurLevelIndex++;
        }
        else
        {
            if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Normal)
            {
                // With every big level done, the game stops taking input and only the big-level UI
                // is shown.
                if (SingtonTemplet<LevelModel>.Instance.IsTotalLevelEnd())
                {
                    GameOver = true;
                    Debug.Log("所有关卡全部完成！敬请期待后续关卡！");
                    battleUI.ShowBigLevelUI();
                    return;
                }
                SingtonTemplet<LevelModel>.Instance.CurLevelIndex = 1;
                SingtonTemplet<LevelModel>.Instance.CurTotalLevelId++;
                // The new big level is saved, so Start resumes from it.
                PlayerPrefs.SetInt("levelId", SingtonTemplet<LevelModel>.Instance.CurTotalLevelId);
                Debug.Log("当前进入下一大关====" + SingtonTemplet<LevelModel>.Instance.CurLevelId);
                ResetBigLevel(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId, SingtonTemplet<LevelModel>.Instance.CurLevelIndex);
                return;
            }
        }
        // A Special level at its last small level does not advance and goes to SpecialReset.
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Normal)
        {
            Reset();
        }
        else if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            SpecialReset();
        }
    }

    /// <summary>
    /// The first failure records the time and offers a retry. A later call within 0.1 s of that
    /// first failure is ignored, so a duplicate call in the same moment cannot skip the retry
    /// screen; after that, the final result screen opens.
    /// Like Success, it does nothing once the player is back in the menu.
    /// </summary>
    public void Fail()
    {
        if (SingtonTemplet<LevelModel>.Instance.IsMenu)
        {
            return;
        }
        // Power scale is reset on every call, even one ignored below.
        SingtonTemplet<PowerModel>.Instance.InitPowerScale();
        IsEnd = true;
        SingtonTemplet<LevelModel>.Instance.IsFail = true;
        Debug.Log(SingtonTemplet<LevelModel>.Instance.FailIndex);
        // FailIndex is set to 0 in Start and ResetBigLevel and is never lowered by FailContinue,
        // so a second failure in the same big level goes to the result screen.
        if (SingtonTemplet<LevelModel>.Instance.FailIndex == 0)
        {
            failStartTime = Time.realtimeSinceStartup;
            //第一次
            battleUI.ShowFailUI(FailContinue);
        }
        else
        {
            if ((Time.realtimeSinceStartup - failStartTime) < 0.1f)
            {
                return;
            }
            battleUI.OpenFailResult();
        }
        Debug.Log("闯关失败，再接再厉！");
        // A call ignored by the 0.1 s check returns before this.
        SingtonTemplet<LevelModel>.Instance.FailIndex++;
    }

    private void FailContinue()
    {
        // Retrying clears only the end and fail flags, so input and ring creation resume where
        // they stopped.
        IsEnd = false;

        SingtonTemplet<LevelModel>.Instance.IsFail = false;
    }

    /// <summary>
    /// Starts again from big level 1, small level 1.
    /// </summary>
    private void OnClickResetGame()
    {
        //重置关卡--重第一关开始
        ResetBigLevel(1, 1);
    }
    /// <summary>
    /// Rebuilds the current small level in place.
    /// </summary>
    private void OnClickResetCur()
    {
        //重置当前关
        Reset();
    }

    private string GetBetweenStr(string str, string str1, string str2)
    {
        // Example: for "a(1-3)b" with "(" and ")", idx1 is 1 and idx2 is 5, so "1-3" is returned;
        // a missing start or end gives "".
        int idx1 = str.IndexOf(str1, StringComparison.OrdinalIgnoreCase);
        if (idx1 < 0)
        {
            return "";
        }
        int idx2 = str.IndexOf(str2, idx1 + str1.Length, StringComparison.OrdinalIgnoreCase);
        if (idx2 < 0)
        {
            return "";
        }
        return str.Substring(idx1 + str1.Length, idx2 - idx1 - str1.Length);
    }

    public Vector3 GetWeaponPos()
    {
        // Level center with WeaponDis added on z.
        return new Vector3(SingtonTemplet<LevelModel>.Instance.Center.x, SingtonTemplet<LevelModel>.Instance.Center.y, SingtonTemplet<LevelModel>.Instance.Center.z + WeaponDis);
    }

    /// <summary>
    /// The pattern is no delay, then the given milliseconds of vibration; -1 means no repeat.
    /// </summary>
    public void MobileVibrate(long milliseconds)
    {
        DotManager.Instance.StartShock(new long[] { 0, milliseconds }, -1);
    }

    /// <summary>
    /// 开始游戏
    /// 1.显示Battle界面
    /// 2.暂停按钮显示
    /// 3.当前视角的移动
    /// </summary>
    public void StartBattle()
    {
        // If any of these guides is to be shown, IsHaveGuide blocks bullets and segments until the
        // guide code clears it.
        if(globalGuide.IsHaveShowBlackChangeSpeed()|| globalGuide.IsHaveShowOrangeDiamond() || globalGuide.IsHaveShowWriteGuide() || globalGuide.IsHaveShowBlackMoreLayer())
        {
            GuideConfig.IsHaveGuide = true;
        }
        else
        {
            GuideConfig.IsHaveGuide = false;
        }

        SingtonTemplet<LevelModel>.Instance.IsMenu = false;
        // Fetched before GetData, which reads the ship and attribute data from it.
        synthesisUI = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
        GetData();
        IsStartGame = true;
        battleUI.gameObject.SetActive(true);
        InitCameraZ = Camera.main.transform.localPosition.z;
        // The camera moves 3 units forward over 1 s, and CameraMoveEnd runs when the tween
        // completes.
        Camera.main.transform.DOLocalMoveZ(InitCameraZ + 3, 1).onComplete = CameraMoveEnd;
        battleUI.ShowPauseState();
        battleUI.ShowEXState();
    }

    /// <summary>
    /// 视角移动完成
    /// </summary>
    private void CameraMoveEnd()
    {
        // Camera follow starts only after the start tween.
        cameraFlow.enabled = true;
        for (int i = 0; i < SingtonTemplet<PowerModel>.Instance.StartPowerInfoList.Count; i++)
        {
            ShowPowerNum(SingtonTemplet<PowerModel>.Instance.StartPowerInfoList[i]);
        }
        SingtonTemplet<PowerModel>.Instance.ShowColorInfo();
        SingtonTemplet<PowerModel>.Instance.IsShowPowerNum = true;
        IsStartPowerShow = true;
        // Marks the player initialized, so later Starts no longer auto-start the battle.
        GuideConfig.SetGuideState(GuideConfig.UserIsInit);
        if (!GuideConfig.GetGuideState(GuideConfig.LongPress))
        {
            battleUI.ShowLongPressGuide();
        }
        battleUI.ex.PauseReturnGameReset();
        globalGuide.ShowBlackChangeSpeed();
        globalGuide.ShowOrangeDiamond();
        globalGuide.ShowWriteGuide();
        globalGuide.ShowBlackMoreLayer();
    }

    /// <summary>
    /// 打开合成界面
    /// </summary>
    public void SynthesisUI()
    {
        // Passes this manager to the synthesis form.
        UIManager.Instance.OpenUIForm<SynthesisUI>((int)UIFormId.SynthesisUI, "SynthesisUI", this);
    }

    /// <summary>
    /// 锁定后的EX，若清除进度则EX重置
    /// </summary>
    /// <param name="isStart"></param>
    public void SetExIsInit(bool isStart)
    {
        // Does nothing unless EX is the active prop.
        if (SingtonTemplet<PropManager>.Instance.CurPropType == PropType.EX)
        {
            battleUI.SetEXIsStart(isStart);
        }
    }

    /// <summary>
    /// 隐藏武器特效
    /// </summary>
    public void HideWeaponEffect()
    {
        weaponMangaer.HideInputEffectObj();
    }

    /// <summary>
    /// 显示当前障碍物中的所有对象的特效
    /// </summary>
    public void GetCurObstaceEffect()
    {
        // Obstacle pools 1 to 4 are lit here.
        for (int i = 1; i <= 4; i++)
        {
            var list = SingtonTemplet<GameObjectPoolManager>.Instance.GetAllActiveGameObject(PoolConfig.GetObstaclePool(i));
            for (int j = 0; j < list.Count; j++)
            {
                // The hit effect is played on every active object in each of those pools.
                list[j].GetComponent<ObstacleInfo>().ShowEXHitEffect();
            }
        }
    }

    /// <summary>
    /// 显示武器EX
    /// </summary>
    public void ShowExIdleEffect()
    {
        weaponMangaer.ShowExIdleEffect();
    }

    public void HideExIdleEffect()
    {
        weaponMangaer.HideExIdleEffect();
    }

    /// <summary>
    /// 获取属性数据
    /// </summary>
    private void GetData()
    {
        // Base values are set first and then scaled by the ship's attributes: index 0 power, 1
        // crit, 2 EX gain, 3 EX time.
        SingtonTemplet<LevelModel>.Instance.CycleIntervalTime = 0.02f;
        SingtonTemplet<LevelModel>.Instance.EXSingle = 1;
        SingtonTemplet<LevelModel>.Instance.EXTotalUseTime = 5;
        SingtonTemplet<LevelModel>.Instance.WeaponPower = synthesisUI.GetUsingSpaceShipData().Power;
        // Example: power 100 with attribute "20" becomes 100 × 1.2 = 120.
        SingtonTemplet<LevelModel>.Instance.WeaponPower = SingtonTemplet<LevelModel>.Instance.WeaponPower * (1 + (float.Parse(synthesisUI.m_AttributeDataList[0].Parameter) / 100));
        Debug.Log("暴击值=" + float.Parse(synthesisUI.m_AttributeDataList[1].Parameter) / 100);
        float critPercent = 0;
        // Crit below 15 is halved, so "10" gives 5; from 15 up it is (value − 15) / 13.5, so
        // "28.5" gives 1; the result is passed on as a fraction, 5 → 0.05.
        if (float.Parse(synthesisUI.m_AttributeDataList[1].Parameter) < 15)
        {
            critPercent = float.Parse(synthesisUI.m_AttributeDataList[1].Parameter) / 2;
        }
        else
        {
            critPercent = (float.Parse(synthesisUI.m_AttributeDataList[1].Parameter) - 15) / 13.5f;
        }
        SingtonTemplet<LevelModel>.Instance.GetCritCycleCount(critPercent / 100);
        SingtonTemplet<LevelModel>.Instance.EXSingle = SingtonTemplet<LevelModel>.Instance.EXSingle * (1 + (float.Parse(synthesisUI.m_AttributeDataList[2].Parameter) / 100));

        // Example: the base 5 s with attribute "40" becomes 7 s.
        SingtonTemplet<LevelModel>.Instance.EXTotalUseTime = SingtonTemplet<LevelModel>.Instance.EXTotalUseTime * (1 + (float.Parse(synthesisUI.m_AttributeDataList[3].Parameter) / 100));
    }

    /// <summary>
    /// 获取当前黄金UI界面的位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetGoldPos()
    {
        return battleUI.GetGoldPos();
    }

    /// <summary>
    /// 获取当前黄金UI位置对应屏幕位置坐标
    /// </summary>
    /// <returns></returns>
    public Vector3 GetGoldScreenPos()
    {
        return battleUI.GetGoldScreenPos();
    }

    /// <summary>
    /// 显示EX
    /// </summary>
    public void ShowEX()
    {
        battleUI.ShowEX();
    }

    public void HideEX()
    {
        battleUI.HideEX();
    }

    /// <summary>
    /// 刷新金币数量
    /// </summary>
    public void UpdateGold()
    {
        battleUI.UpdateGold();
    }

    /// <summary>
    /// 刷新掉落障碍物金币数量
    /// </summary>
    public void UpdateObstaleGold(int num)
    {
        battleUI.UpdateObstaleGold(num);
    }

    /// <summary>
    /// 金币增加动效
    /// </summary>
    private void ShowGoldBig()
    {
        battleUI.ShowGoldBig();
    }

    /// <summary>
    /// Coroutine: waits time scaled seconds, then plays the gold grow effect, so callers must start
    /// it with StartCoroutine.
    /// </summary>
    public IEnumerator GoldEffect(float time = 1)
    {
        yield return new WaitForSeconds(time);
        ShowGoldBig();
    }

    /// <summary>
    /// 显示提示询问
    /// </summary>
    /// <param name="circleInfo"></param>
    public void ShowPromptDesc(CircleInfo circleInfo)
    {
        battleUI.ShowPromptDesc(circleInfo);
    }

    /// <summary>
    /// 设置相机的Z值以对齐
    /// </summary>
    public void SetCameraPlanePos()
    {
        // Only z is realigned, to PlaneCameraDisZ behind the weapon; x and y are kept.
        cameraFlow.transform.localPosition = new Vector3(cameraFlow.transform.localPosition.x, cameraFlow.transform.localPosition.y, SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.localPosition.z - cameraFlow.PlaneCameraDisZ);
    }

    /// <summary>
    /// 相机震动
    /// </summary>
    public void ShowCameraShake(Action call = null, int type = 0)
    {
        // Type 1 marks a crit and also plays the weapon's shake effect; call is passed on to the
        // shake.
        cameraShake.enabled = true;
        cameraShake.SetEffectInfo(call, type);
        if (type == 1) //暴击
        {
            weaponMangaer.ShowCameraShakeEffect();
        }
    }

    /// <summary>
    /// 控制整个事件组件
    /// </summary>
    /// <param name="isActive"></param>
    public void EventSystemState(bool isActive)
    {
        // Turning it off also stops Update's press, hold and release handling.
        EventSystemObj.SetActive(isActive);
    }

    public void ShowPowerNum(PowerInfo power)
    {
        battleUI.ShowPowerNum(power);
    }

    /// <summary>
    /// 播放切换武器特效
    /// </summary>
    public void ShowWeaponUpgrade()
    {
        weaponMangaer.ShowUpgradeEffect();
    }
    /// <summary>
    /// 关卡切换移动缩放主题
    /// </summary>
    /// <param name="callBack"></param>
    public void MoveAndScale(Action callBack = null)
    {
        levelEffectManager.MoveAndScale(callBack);
    }
    /// <summary>
    /// 重置关卡移动缩放主题
    /// </summary>
    public void ResetMoveAndScale()
    {
        levelEffectManager.ResetMoveAndScale();
    }
}
