/*
 * Drives the battle HUD and every end-of-level screen. Awake finds all child widgets by path and
 * wires the buttons, and Update does three things each frame: it refreshes the progress text, runs
 * the failure countdown and rebuilds the gold figures. ShowUI is the single switch between
 * screens: it first resets every panel to a hidden baseline, then enables the one chosen by index
 * (0 none, 1 battle, 2 small-level result, 3 big-level result, 4 failure, 5 black-hole reward).
 * The big-level result is a chain of tween and coroutine callbacks: it may double the gold, counts
 * it up, animates the ship fragment bar and then offers the claim buttons. Level gold builds up in
 * CurLevelGold through the UpdateGold methods, and the claim or return handlers pay it out and
 * then reset it. Two queues hold pooled prompt and power-number objects, and callers must hand
 * these back after use.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System;
using System.Collections.Generic;
using ConfigModel;
using CultureUI;

public class BattleUI : MonoBehaviour
{
    public LevelManager levelManager;
    /// <summary>
    /// Holds the callback passed to the last Show*UI call. OnClickNext, OnClickBigNext and
    /// WaitVideoEnd invoke it when the player moves on, and OnClickBG passes it on again.
    /// </summary>
    Action CallBack;
    GameObject BattlingUI;//战斗界面UI
    public EXUI ex;
    Text exTime;
    GameObject LittleLevelUI;//小关结算界面
    Text LittleDesc;//小关结算界面
    GameObject BigLevelUI;//大关结算界面
    CanvasGroup BigLevelGroup;//大关界面组件
    GameObject PowerObj;//战力值
    Image BigLevelFrameBG;//飞机碎片背景框
    Button GOPlane;//前往机库按钮
    Image BigLevelFrameProcessIcon;//飞机碎片图标
    Image BigLevelFrame;//飞机碎片品阶框
    Text BigLevelFrameProcess;//进度图背景框的数值
    Image ScrollBG;//进度背景图
    Image FrameScrollBar;//飞机碎片进度条
    public Text BigLevelGold;//战力
    Button BigLevelNext;//大关下一关,三倍宝箱
    Button ThreeGet;//三倍货币按钮
    Text ThreeGold;//三倍战力
    Text AddGoldDesc;//战力属性描述
    Button Get;//普通领取按钮
    GameObject GlobalUI;//全局UI
    GameObject BlackHodeUI;//黑洞结算UI
    GameObject BlackGold;//黑洞结算界面战力UI
    Text BlackGoldNum;//黑洞战力数值
    GameObject BlackFrament;//黑洞结算界面碎片UI
    Image FramentIcon;//黑洞碎片图标
    Text BlackFramentNum;//黑洞碎片数值
    Text WeaponName;//武器碎片名称
    Button BlackBG;//黑洞背景按钮
    GameObject GoldInfo;//金币UI
    GameObject GoldBG;//金币背景底板
    RectTransform GoldBGRect;//金币背景底板
    Text Gold;//战力数值
    Text Progress;// 战斗进度
    Text LevelTitle;//大关名称
    GameObject LevelSuccess;//大关标题
    GameObject LevelSuccessEffect;//大关标题特效
    GameObject LevelNewProcess;//新路径显示UI
    /// <summary>
    /// Read once in Awake, so InitLevelNewProcess only visits the children present at that time.
    /// </summary>
    int LevelNewProcessCount;//OBJ数量
    GameObject FailUI;//失败界面UI
    GameObject FailResult;//失败领取成就界面
    Text FailResultGold;//失败领取战力数值
    Button FailResultReturnMenu;//失败领取返回菜单按钮
    CanvasGroup FailUIGroup;//失败界面组件
    Button FailUIContinue;//失败界面继续按钮
    Button FailUIGiveUp;//失败界面放弃按钮
    GameObject TimeLimitedWelfarePanel;//限时福利面板
    GameObject TimeLimitedWelfareFlowBtn;//限时福利按钮
    Image FailTimeBGState;//失败倒计时读条
    GameObject FailUITimeBG;//失败倒计时框
    Text FaileUITime;//失败倒计时框UI
    Text FaileUITimeEffect;//失败倒计时框UI特效
    GameObject CurLevelBG;//关卡进度
    GameObject FailVideoBG;//失败进入视频广告框
    GameObject ThreeGetVideoBG;//三倍领取视频广告框
    GameObject BlackDescObj;//黑洞描述父级
    Image BlackPlaneFrame;//黑洞飞机碎片品阶
    Text BlackPlaneFrameNum;//黑洞飞机碎片数值
    Image BlackPlaneIcon;//黑洞飞机碎片图标
    Text BlackPlaneFrameName;//黑洞飞机碎片图标
    Transform PromptPool;//Critical对象池
    GameObject UIBall;//胜利小球终点
    Transform UIBallObj;//UI父对象
    GameObject BallIcon;//胜利小球
    Text BallNum;//胜利小球数量
    Transform PowerPool;//战力对象池
    GameObject Guide;//引导UI
    GameObject LongPressGuide;//长按界面引导
    GameObject AvoidBlackGuide;//躲避黑洞引导
    GameObject ContinueLongPressGuide;//连续射击引导
    GameObject EXGuide;//EX引导
    GameObject EXSockPrompt;//Ex槽子弹容量不会改变提示
    Button Pause;//游戏中暂停按钮
    public PauseUI PauseUI;//游戏暂停界面
    ADManager m_ADManager;//广告管理器
    GameObject EXOBJ;//Ex进度墙UO
    LevelEffectManager levelEffectManager;//关卡管理器
    /// <summary>
    /// While true, UpdateProgress keeps the success title visible and stops rewriting the progress
    /// text.
    /// </summary>
    bool IsBigLevelSuccess;//大关是否成功
    /// <summary>
    /// Gold added by each UpdateGold() call, and per unit by UpdateObstaleGold. With a value of 5,
    /// UpdateObstaleGold(4) adds 20.
    /// </summary>
    public float InitSingeGold;//单次增加战力值
    /// <summary>
    /// Float accumulator for this level. Update rebuilds curGold and curAddGold from it every frame
    /// as truncated ints.
    /// </summary>
    float CurLevelGold;//当前关卡战力值
    Vector3 InitAddGoldDescPos;//战力加成属性位置
    int curGold;//当前战力
    int curAddGold;//加成后战力
    int CurFrameNum;//当前碎片数量
    int TotalFrameNum;//所需碎片数量
    /// <summary>
    /// Fragments won in the black-hole reward (ShowUI case 5). The big result adds them to the bar
    /// and to the ship, and OnClickBigNext zeroes them.
    /// </summary>
    int CurGetFrameNum;//本次获得碎片数量
    /// <summary>
    /// While true, Update copies the tweened myValue into the fragment bar each frame.
    /// </summary>
    bool IsUpdateFrameSize;//碎片进度条是否刷新
    float UpdateFrameStartTime;
    float FrameTargetProcess;//碎片目标进度
    float FrameCurProcess;//碎片当前进度
    /// <summary>
    /// Set true when the failure screen opens and false once the failure result panel replaces the
    /// countdown.
    /// </summary>
    public bool IsGiveUpEnterfail;
    /// <summary>
    /// Set when the fragment count reaches the total. ShowThreeGet consumes it and shows the hangar
    /// button instead of the claim buttons.
    /// </summary>
    bool IsShowGOPanel;//是否显示前往机库按钮
    bool IsPause;
    float myValue;//进度条当前值
    int CurLevelDis;//当前路径长度
    bool IsShowAvoidBlackGuide;//是否已显示躲避黑洞引导
    /// <summary>
    /// Seconds left on the failure countdown. It is reset to 5 when the failure screen has faded in
    /// and when a revive finishes, and the bar fill is this value divided by 5.
    /// </summary>
    private float InitFailUITime = 5;//失败重来倒计时
    void Awake()
    {
        // Every lookup in Awake goes by child path. If a child is renamed in the prefab, Find
        // returns null and the following GetComponent or .gameObject throws.
        BattlingUI = transform.Find("Battling").gameObject;//战斗界面UI

        Pause = BattlingUI.transform.Find("Pause").GetComponent<Button>();//游戏中暂停按钮

        BlackDescObj = BattlingUI.transform.Find("BlackDesc").gameObject;//黑洞描述父级
        BlackPlaneFrame = BattlingUI.transform.Find("PlaneFrame").GetComponent<Image>();//黑洞飞机碎片品阶
        BlackPlaneFrameNum = BlackPlaneFrame.transform.Find("Text").GetComponent<Text>();//黑洞飞机碎片数值
        BlackPlaneIcon = BlackPlaneFrame.transform.Find("Icon").GetComponent<Image>();//黑洞飞机碎片图标
        BlackPlaneFrameName = BlackPlaneFrame.transform.Find("Name").GetComponent<Text>();//黑洞飞机碎片图标


        EXOBJ = BattlingUI.transform.Find("EX").gameObject;//Ex进度墙UO
        ex = BattlingUI.transform.Find("EX/EXSlider").GetComponent<EXUI>();
        // The EX slider gets its back reference to this UI before anything else uses it.
        ex.SetInfo(this);
        exTime = BattlingUI.transform.Find("EX/EXSlider/EXTime").GetComponent<Text>();

        LittleLevelUI = transform.Find("LittleLevel").gameObject;//小关结算界面
        LittleDesc = LittleLevelUI.transform.Find("Text").GetComponent<Text>();//小关结算界面

        BigLevelUI = transform.Find("BigLevel").gameObject;//大关结算界面
        BigLevelGroup = BigLevelUI.transform.GetComponent<CanvasGroup>();//大关界面组件
        BigLevelFrameBG = BigLevelUI.transform.Find("FrameBG").GetComponent<Image>();//飞机碎片背景框
        BallIcon = BigLevelUI.transform.Find("BallIcon").gameObject;//胜利小球
        BallNum = BallIcon.transform.Find("Desc").GetComponent<Text>();//胜利小球数量

        GOPlane = BigLevelUI.transform.Find("GOPlane").GetComponent<Button>();//前往机库按钮
        BigLevelFrameProcessIcon = BigLevelFrameBG.transform.Find("FrameIcon").GetComponent<Image>();//飞机碎片图标
        BigLevelFrame = BigLevelFrameBG.transform.Find("Frame").GetComponent<Image>();//飞机碎片品阶框
        ScrollBG = BigLevelFrameBG.transform.Find("ScrollBarBG").GetComponent<Image>();//进度背景图
        BigLevelFrameProcess = BigLevelFrameBG.transform.Find("ScrollBarBG/ChangeNum").GetComponent<Text>();//进度图背景框的数值
        FrameScrollBar = BigLevelFrameBG.transform.Find("ScrollBarBG/ScrollBarProcess").GetComponent<Image>();//飞机碎片进度条
        ThreeGetVideoBG = BigLevelUI.transform.Find("VideoBG").gameObject;//三倍领取视频广告框

        PowerObj = BigLevelUI.transform.Find("PowerBg").gameObject;//战力值
        BigLevelGold = BigLevelUI.transform.Find("PowerBg/PowerNum").GetComponent<Text>();//战力
        ThreeGet = BigLevelUI.transform.Find("ThreeGet").GetComponent<Button>();//三倍货币按钮
        ThreeGold = ThreeGet.transform.Find("ThreeGold").GetComponent<Text>();//三倍战力
        AddGoldDesc = BigLevelUI.transform.Find("AddGoldDesc").GetComponent<Text>();//战力属性描述
        Get = BigLevelUI.transform.Find("Get").GetComponent<Button>();//普通领取按钮


        GlobalUI = transform.Find("Global").gameObject;//全局UI
        GoldInfo = GlobalUI.transform.Find("GoldInfo").gameObject;//金币UI
        GoldBG = GlobalUI.transform.Find("GoldInfo/GoldBG").gameObject;//金币背景底板
        GoldBGRect = GoldBG.transform.GetComponent<RectTransform>();//金币背景底板
        Gold = GlobalUI.transform.Find("GoldInfo/Gold").GetComponent<Text>();//战力数值
        Progress = GlobalUI.transform.Find("LevelInfo/LevelPro").GetComponent<Text>();// 战斗进度
        LevelTitle = GlobalUI.transform.Find("LevelInfo/LevelNum").GetComponent<Text>();//大关名称

        LevelSuccess = BigLevelUI.transform.Find("Panel").gameObject;//大关标题
        LevelSuccessEffect = LevelSuccess.transform.Find("Effect_21").gameObject;//大关标题特效

        LevelNewProcess = GlobalUI.transform.Find("LevelInfo/LevelProObj").gameObject;//新路径显示UI


        FailUI = transform.Find("Fail").gameObject;//失败界面UI
        FailResult = FailUI.transform.Find("FailUI").gameObject;//失败领取成就界面
        FailResultGold = FailResult.transform.Find("GoldBG/PowerNum").GetComponent<Text>();//失败领取战力数值
        FailResultReturnMenu = FailResult.transform.Find("ReturnMenu").GetComponent<Button>();//失败领取返回菜单按钮
        FailUIGroup = FailUI.GetComponent<CanvasGroup>();//失败界面组件
        FailVideoBG = FailUI.transform.Find("VideoBG").gameObject;//失败进入视频广告框
        FailUIContinue = FailUI.transform.Find("Continue").GetComponent<Button>();//失败界面继续按钮
        FailUIGiveUp = FailUI.transform.Find("GiveUp").GetComponent<Button>();//失败界面放弃按钮
        FailTimeBGState = FailUI.transform.Find("TimeBG/TimeBGState").GetComponent<Image>();//失败倒计时读条
        FailUITimeBG = FailUI.transform.Find("TimeBG").gameObject;//失败倒计时框
        FaileUITime = FailUI.transform.Find("TimeBG/Time").GetComponent<Text>();//失败倒计时框UI
        FaileUITimeEffect = FailUI.transform.Find("TimeBG/TimeEffect").GetComponent<Text>();//失败倒计时框UI特效
        CurLevelBG = GlobalUI.transform.Find("LevelInfo/CurLevelBG").gameObject;//关卡进度
        BlackHodeUI = transform.Find("BlackHodeUI").gameObject;//黑洞结算UI
        BlackGold = BlackHodeUI.transform.Find("GoldInfo").gameObject;//黑洞结算界面战力UI
        BlackGoldNum = BlackGold.transform.Find("Gold").GetComponent<Text>();//黑洞战力数值
        BlackFrament = BlackHodeUI.transform.Find("Frament").gameObject;//黑洞结算界面碎片UI
        FramentIcon = BlackFrament.transform.Find("FramentBG").GetComponent<Image>();//黑洞碎片图标
        BlackFramentNum = BlackFrament.transform.Find("Num").GetComponent<Text>();//黑洞碎片数值
        WeaponName = BigLevelFrameBG.transform.Find("Name").GetComponent<Text>();//武器碎片名称
        BlackBG = BlackHodeUI.transform.Find("BG").GetComponent<Button>();//黑洞背景按钮
        
        TimeLimitedWelfarePanel = transform.Find("TimeLimitedWelfarePanel").gameObject;//限时福利面板
        TimeLimitedWelfareFlowBtn = transform.Find("TimeLimitedFlowWelfareBtn").gameObject;//限时福利按钮

        PromptPool = transform.Find("PromptPool");//Critical对象池

        Guide = transform.Find("Guide").gameObject;//引导UI
        LongPressGuide = Guide.transform.Find("LongPressGuide").gameObject;//长按界面引导
        AvoidBlackGuide = Guide.transform.Find("AvoidBlackGuide").gameObject;//躲避黑洞引导
        ContinueLongPressGuide = Guide.transform.Find("ContinueLongPressGuide").gameObject;//连续射击引导
        EXGuide = Guide.transform.Find("EXGuide").gameObject;//EX引导
        EXSockPrompt = Guide.transform.Find("EXSockPrompt").gameObject;//Ex槽子弹容量不会改变提示
        UIBall = transform.Find("UIBall").gameObject;//胜利小球终点
        UIBallObj = UIBall.transform.Find("BallObj");//UI父对象

        // Found by name in the scene, so an object called ADManager must exist when this component
        // wakes.
        m_ADManager = GameObject.Find("ADManager").GetComponent<ADManager>();//广告管理器

        // Stored so the black-hole fragment frame can go back to its start after each fly-in
        // tween.
        InitBlackFramePos = BlackPlaneFrame.transform.localPosition;//飞机碎片初始位置
        LevelNewProcessCount = LevelNewProcess.transform.childCount;//OBJ数量

        // ShowUI restores this position, so the slide on the bonus text always starts from the
        // layout position.
        InitAddGoldDescPos = AddGoldDesc.transform.localPosition;//战力加成属性位置
        //三倍领取
        ThreeGet.onClick.AddListener(OnClickThreeGet);
        //继续领取
        Get.onClick.AddListener(OnClickGet);
        //失败界面继续按钮
        FailUIContinue.onClick.AddListener(OnClickContinue);
        // Giving up here drops the level gold, as the pause menu's return does.
        FailUIGiveUp.onClick.AddListener(() => { OnClickGiveUp(); ResetGold(); });
        //黑洞背景按钮
        BlackBG.onClick.AddListener(OnClickBG);
        //前往机库按钮
        GOPlane.onClick.AddListener(OnClickGOPlane);
        //失败领取返回菜单按钮
        FailResultReturnMenu.onClick.AddListener(OnClickFailResultReturnGame);
        //游戏中暂停按钮
        Pause.onClick.AddListener(OnClickPause);

        // Builds the small-level dots for the current big level before the first frame.
        InitCurLevelCount(SingtonTemplet<JsonManager>.Instance.GetLevelCount(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId));
        ResetGold();//重置战力
        InitPromptPool();//初始化Critical对象池
        InitPowerPool();//初始化战力对象池
        //添加广告强显示对象
        m_ADManager.AddBtnList(ThreeGet.gameObject);
        m_ADManager.AddBtnList(FailUIContinue.gameObject);
    }
    /// <summary>
    /// 关卡信息，初始化敌人信息
    /// </summary>
    /// <param name="level">关卡管理器</param>
    public void InitLevelInfo(LevelManager level) 
    {
        // Must run before this component's first Update, which reads levelManager.synthesisUI
        // every frame.
        this.levelManager = level;
    }
    /// <summary>
    /// 重置大关关卡进度UI
    /// </summary>
    void InitCurLevelBG() 
    {
        for (int i = 0, childCount = CurLevelBG.transform.childCount; i < childCount; i++)
        {
            CurLevelBG.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 初始化大关关卡进度UI
    /// </summary>
    /// <param name="levelInfo"></param>
    public void InitCurLevelCount(List<Level> levelInfo) 
    {
        // Hides every dot first, so a big level with fewer small levels does not leave dots from
        // the previous one showing.
        InitCurLevelBG();
        int childCount = CurLevelBG.transform.childCount;
        // The dots are filled only when there are no more small levels than dot objects. Otherwise
        // every dot stays hidden.
        if (levelInfo.Count <= childCount) 
        {
            for (int i = 0; i < levelInfo.Count; i++)
            {
                Transform obj = CurLevelBG.transform.GetChild(i);
                obj.GetComponent<LevelItemInfo>().SetInfo(levelInfo[i]);
                obj.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 开始限时福利流程
    /// </summary>
    public void StartTimeLimitedWelfareFlow()
    {
        TimeLimitedWelfareFlowBtn.GetComponent<CultureUI.TimeLimitedFlowWelfareUI>().StartFlow(0f);
    }
    /// <summary>
    /// 展示限时福利面板
    /// </summary>
    public void ShowTimeLimitedWelfarePanel()
    {
        TimeLimitedWelfarePanel.SetActive(true);
    }
    /// <summary>
    /// 隐藏限时福利流动按钮
    /// </summary>
    public void HideTimeLimitedWelfareFlowBtn()
    {
        TimeLimitedWelfareFlowBtn.SetActive(false);
    }
    /// <summary>
    /// 点击限时福利面板关闭按钮回调
    /// </summary>
    public void OnClickTimeLimitedWelfarePanelCloseBtn()
    {
        // Closing swaps the panel for the floating welfare button. The claim handler below does
        // the same and then calls Receive on that button's component.
        TimeLimitedWelfarePanel.SetActive(false);
        TimeLimitedWelfareFlowBtn.SetActive(true);
    }
    /// <summary>
    /// 点击限时福利面板领取按钮回调
    /// </summary>
    public void OnClickTimeLimitedWelfareRecieveBtn()
    {
        TimeLimitedWelfarePanel.SetActive(false);
        TimeLimitedWelfareFlowBtn.SetActive(true);
        TimeLimitedWelfareFlowBtn.GetComponent<CultureUI.TimeLimitedFlowWelfareUI>().Receive();

    }

    /// <summary>
    /// 刷新大关关卡进度UI
    /// </summary>
    /// <param name="smallId"></param>
    public void UpdateCurLevelCount(int smallId) 
    {
        int childCount = CurLevelBG.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform obj = CurLevelBG.transform.GetChild(i);
            // Each dot works out its own look from the current small-level id.
            obj.GetComponent<LevelItemInfo>().ShowState(smallId);
        }
    }

    /// <summary>
    /// The gold values are recomputed every frame, so the result screen, the reward reports and
    /// the payment always use the latest level gold. Extramoney, of the plane in use, is a
    /// percentage: 200 gold with Extramoney 25 gives curAddGold 250, the figure shown and paid.
    /// </summary>
    void Update() 
    {
        UpdateProgress();//更新进度
        FailTime();//失败倒计时
        curGold = (int)CurLevelGold;
        curAddGold = (int)(CurLevelGold * (1f + levelManager.synthesisUI.GetUsingSpaceShipData().Extramoney / 100f));
        // While the fragment tween runs, the bar mirrors myValue. Whenever the count equals the
        // total, the bar is pinned at full.
        if (IsUpdateFrameSize)
        {
            FrameScrollBar.fillAmount = myValue;
            if (CurFrameNum == TotalFrameNum)
            {
               FrameScrollBar.fillAmount = 1;
            }
        }
    }
    /// <summary>
    /// 点击下一关回调
    /// </summary>
    public void OnClickNext()
    {
        ShowUI(1);
        // Special levels hide the EX bar and the level dots here. OnClickBigNext shows them again.
        if (SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            ex.gameObject.SetActive(false);
            CurLevelBG.SetActive(false);
        }
        CallBack?.Invoke();
    }
    //大关点击进入下一关
    void OnClickBigNext(bool isThree=false)
    {
        // Leaving a Special level restores the widgets that OnClickNext hid and sets the level
        // type back to Normal.
        if(SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special)
        {
            ex.gameObject.SetActive(true);
            CurLevelBG.SetActive(true);
            SingtonTemplet<LevelTypeManager>.Instance.SetLevelType(LevelType.Normal);
        }
        // Pays the level gold with the plane's income bonus, multiplied by 3 for the triple claim.
        // The gold is reset right after, so the payment has to come first.
        if (isThree)
        {
            levelManager.synthesisUI.RefreshMyMoney(curAddGold * 3);
        }
        else
        {
            levelManager.synthesisUI.RefreshMyMoney(curAddGold);
        }
        ResetGold();
        // The black-hole fragments are claimed here too, so a later result does not add them again.
        CurGetFrameNum = 0;
        // ShowUI(0) hides every panel and clears the progress text, and the stored callback then
        // starts whatever comes next.
        ShowUI(0);
        CallBack?.Invoke();
    }
    /// <summary>
    /// 领取3倍回调
    /// </summary>
    void OnClickThreeGet() 
    {
        // Records the ad tap, then requests a rewarded video. The string matches the name of the
        // public OnClickThreeAfterGet below, which carries out the claim.
        DotManager.Instance.SDKDotRecordSend(DotManager.LevelThreeAd);
        m_ADManager.ShowRewardVideoAd("OnClickThreeAfterGet");
    }
    /// <summary>
    /// 实质领取3倍
    /// </summary>
    public void OnClickThreeAfterGet()
    {
        // The record reads curAddGold and CurGetFrameNum here. This has to come before
        // WaitThreeGet, because OnClickBigNext pays, resets the gold and zeroes the fragments.
        DotManager.Instance.SDKDotRecordSend(DotManager.LevelSuccessResult, "money", (curAddGold * 3).ToString(), "ship", CurGetFrameNum.ToString(), "level", SingtonTemplet<LevelModel>.Instance.CurTotalLevelId.ToString());
        AudioManager.PlayAudioEffectA(AudioConfig.ThreeGet);
        // From a normal win this pays three times the level gold with the bonus. From a failure it
        // only gives up the level.
        WaitThreeGet();
        // Cleared after use, so the next big result starts as a normal win.
        IsFailEnterBigResult = false;
        ResultAfterEffect();
    }
    /// <summary>
    /// 等待3倍领取
    /// </summary>
    void WaitThreeGet()
    {
        ThreeGetVideoBG.SetActive(false);
        // Hides the single claim button on the win path, so only the triple payment is made from
        // this screen.
        if (!IsFailEnterBigResult)
        {
            Get.gameObject.SetActive(false);
            OnClickBigNext(true);
        }
        else
        {
            OnClickGiveUp();
        }
    }
    //领取回调
    void OnClickGet() 
    {
        OnClickAfterGet();
    }
    /// <summary>
    /// 实质领取
    /// </summary>
    public void OnClickAfterGet()
    {
        // Recorded before OnClickBigNext, because that call resets the gold and zeroes the
        // fragment count that the record reads.
        DotManager.Instance.SDKDotRecordSend(DotManager.LevelSuccessResult, "money", curAddGold.ToString(), "ship", CurGetFrameNum.ToString(), "level", SingtonTemplet<LevelModel>.Instance.CurTotalLevelId.ToString());
        AudioManager.PlayAudioEffectA(AudioConfig.ThreeGet);
        Get.gameObject.SetActive(false);
        OnClickBigNext(false);
        ResultAfterEffect();
    }
    /// <summary>
    /// 点击领取后效果
    /// </summary>
    void ResultAfterEffect() 
    {
        levelManager.synthesisUI.RestartMoneySequence();
        levelManager.ResetMoveAndScale();
    }
    /// <summary>
    /// 点击继续回调
    /// </summary>
    void OnClickContinue() 
    {
        AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
        // Shows the EX guide again when its conditions hold, because the failure screen hid it.
        TempShowEXGuide();

        // Stops the countdown before the video, so it cannot reach zero and open the failure
        // result while the ad plays.
        FailUIIsTime = false;
        DotManager.Instance.SDKDotRecordSend(DotManager.LevelContinueAd);
        m_ADManager.ShowRewardVideoAd("WaitVideoEnd");

    }
    public void WaitVideoEnd()
    {
        SingtonTemplet<LevelModel>.Instance.IsFailResurrecte = true;
        SingtonTemplet<LevelModel>.Instance.ClearContinueList();
        SingtonTemplet<LevelModel>.Instance.IsUpdateCreate = false;
        // Returns to the battle screen and resumes through the stored callback. It then resets the
        // countdown widgets to 5 s, so a later failure starts fresh.
        ShowUI(1);
        CallBack?.Invoke();
        InitFailUITime = 5;
        FaileUITime.text = ((int)InitFailUITime).ToString();
        FaileUITimeEffect.text = ((int)InitFailUITime).ToString();
        FailTimeBGState.fillAmount = 1;
        FailUIIsTime=false;
        // Kills the failure fade without completing it, so its onComplete, FailDoFadeEnd, cannot
        // turn the countdown back on after the revive.
        FailUIGroup.DOKill();
        FailVideoBG.SetActive(false);
    }
    //失败领取退出游戏
    void OnClickFailResultReturnGame() 
    {
        // Gives up the level, then pays the raw CurLevelGold without the ship bonus used on a win.
        // For example, 120 gold pays 120 even with Extramoney 25. ResetGold runs last, so the
        // amount cannot be paid twice.
        OnClickGiveUp();
        if (CurLevelGold > 0)
        {
            levelManager.synthesisUI.RestartMoneySequence();
            levelManager.synthesisUI.RefreshMyMoney(CurLevelGold);
        }
        TempShowEXGuide();
        ResetGold();
    }
    /// <summary>
    /// 点击放弃回调
    /// </summary>
    public void OnClickGiveUp() 
    {
        AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
        FailUIIsTime = false;
        // Kills the failure fade, so FailDoFadeEnd cannot start the countdown again.
        FailUIGroup.DOKill();
        // Giving up clears no big level, so the menu credits no planets this time.
        levelManager.synthesisUI.m_IsAddPlanet = false;
        levelManager.ResetBigLevel(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId, 1);
        Progress.text = "";
        // HideBlackDescObj also switches the progress text back on.
        HideBlackDescObj();
        CurLevelBG.SetActive(true);

    }
    //点击暂停按钮回调
    void OnClickPause()
    {
        // The pause flag in LevelModel is set before the pause panel appears, and PauseUI gets
        // this instance to call back into.
        SingtonTemplet<LevelModel>.Instance.GameIsPause = true;
        PauseUI.SetInfo(this);
        PauseUI.gameObject.SetActive(true);
    }
    //大关领取界面点击
    void OnClickBG()
    {
        // Tapping the black-hole background opens the big result straight away, with the callback
        // stored by ShowBlackUI.
        ShowBigLevelUI(CallBack);
    }
    //前往机库按钮回调
    void OnClickGOPlane() 
    {
        AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
        Debug.Log("前往机库");
        // Claims the normal single gold first, then opens the ship screen through synthesisUI.
        OnClickGet();
        levelManager.synthesisUI.OnClickChangeBtn();
        
    }
    /// <summary>
    /// 展示战斗界面
    /// </summary>
    public void ShowBattlingUI() 
    {
        IsBigLevelSuccess = false;
        ShowUI(1);
    }
    /// <summary>
    /// 展示小关结算界面
    /// </summary>
    /// <param name="callBack">回调</param>
    public void ShowLittleLevelUI(Action callBack=null) 
    {
        IsBigLevelSuccess = false;
        CallBack = callBack;
        ShowUI(2);
        // Coroutines cannot start on an inactive GameObject, so the timed follow-up runs only when
        // this object is active.
        if (gameObject.activeSelf)
        {
            StartCoroutine(WaitTime());
        }
    }
    IEnumerator WaitTime() 
    {
        yield return new WaitForSeconds(1);
        // Fades the progress text back in, after ShowUI(2) faded it out through ProgressEffect.
        Progress.DOFade(1,0.2f);
        // While LevelModel does not report the level as ended, an interstitial is requested with
        // the EnterNextLevel tag. Otherwise OnClickNext runs directly.
        if (!SingtonTemplet<LevelModel>.Instance.IsLevelEnd())
        {
            levelManager.m_GoogleMobileAdsManager.ShowInterstitial("EnterNextLevel");
        }
        else
        {
            OnClickNext();
        }
    }
    /// <summary>
    /// 展示大关结算界面
    /// </summary>
    /// <param name="callBack">回调</param>
    public void ShowBigLevelUI(Action callBack = null)
    {
        // Hides the top gold counter, because the result screen shows its own count-up.
        ShowGoldInfoState(false);
        CallBack = callBack;
        IsBigLevelSuccess = true;
        ShowUI(3);
    }
    //显示大关界面完毕
    void BigDoFadeEnd() 
    {
        // The double reward doubles the stored gold before anything reads it, and Update then
        // derives curAddGold from the doubled value. For example, 150 becomes 300, and with
        // Extramoney 20 the screen shows and pays 360.
        if (levelManager.synthesisUI.IsDoubleReward()) 
        {
            CurLevelGold = CurLevelGold * 2f;
        }
        // The chain continues only when the level manager's MoveAndScale invokes LevelEffectEnd.
        levelManager.MoveAndScale(LevelEffectEnd);
    }
    void LevelEffectEnd() 
    {
        // Scales the success title in, then continues in LevelSuccessEnd.
        UIEffectManager.Instance.ScaleEffect(LevelSuccess.GetComponent<RectTransform>(), LevelSuccessEnd);
    }
    void LevelSuccessEnd() 
    {
        LevelSuccessEffect.SetActive(true);
        StartCoroutine(WaitShowBallTime());
    }
    IEnumerator WaitShowBallTime() 
    {
        // A zero-second wait only defers the rest to a later frame.
        yield return new WaitForSeconds(0);
        // After a failure the ball count stays hidden. On a win it shows language text 17 followed
        // by the ball count.
        if (IsFailEnterBigResult)
        {
            BallIcon.SetActive(false);
        }
        else
        {
            BallNum.text = SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(17) + " : " + SingtonTemplet<UIBallManager>.Instance.GetBallCount().ToString();
            BallIcon.SetActive(true);
        }
        StartCoroutine(WaitBallCount());
    }
    IEnumerator WaitBallCount() 
    {
        yield return new WaitForSeconds(0);
        PowerObj.SetActive(true);
        // Counts the label up from 0 to the gold with the bonus. The triple label shows three times
        // that.
        UIEffectManager.Instance.GoldEffect(BigLevelGold, 0, curAddGold, GoldPlus);
        ThreeGold.text = CultureUI.UIManager.Instance.GetNumberString(curAddGold * 3);
        // GoldPlusEnd runs at once rather than after the count-up, since GoldPlus, the count-up's
        // callback, is empty.
        GoldPlusEnd();
    }
    void AddCurGoldEnd() 
    {
        // Builds the bonus line from the ship's localized name and its Extramoney. Extramoney 25,
        // for example, ends the line in 25%.
        AddGoldDesc.text = SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(int.Parse(levelManager.synthesisUI.GetSpaceShipData().Name)) +
            "收益加成" + levelManager.synthesisUI.GetSpaceShipData().Extramoney + "%";
        Debug.Log("飞机属性加成=" + AddGoldDesc.text);
        UIEffectManager.Instance.CanvasGroupColor(AddGoldDesc.GetComponent<CanvasGroup>());
        UIEffectManager.Instance.LeftRightMove(AddGoldDesc.GetComponent<RectTransform>(), GoldPlus);
        SingtonTemplet<UIBallManager>.Instance.ClearData();
    }
    void GoldPlus() 
    {
    }
    void GoldPlusEnd() 
    {
        // Starts the fragment bar at what the ship already has. For example, 6 of 10 gives fill
        // 0.6 and the label 6/10.
        CurFrameNum = levelManager.synthesisUI.GetMyShipNum();
        TotalFrameNum = levelManager.synthesisUI.GetNeedShipNum();
        FrameCurProcess = (float)CurFrameNum / (float)TotalFrameNum;
        FrameScrollBar.fillAmount = FrameCurProcess;
        BigLevelFrameProcess.text = CurFrameNum + "/" + TotalFrameNum;
        // Quality is 1-based, so quality 1 picks the first sprite in m_ShipQualityList.
        BigLevelFrameBG.sprite = levelManager.synthesisUI.m_ShipQualityList[levelManager.synthesisUI.GetSpaceShipData().Quality-1];
        BigLevelFrameBG.gameObject.SetActive(true);
        BigLevelFrameEnd();
        WeaponName.text = SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(int.Parse(levelManager.synthesisUI.GetSpaceShipData().Name)) + SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(125);
    }
    void BigLevelFrameEnd() 
    {
        // Adds the black-hole fragments to the shown count: 6 plus 3 of 10 gives a target of 0.9.
        // The label keeps the old value until the tween ends.
        CurFrameNum += CurGetFrameNum;
        FrameTargetProcess = (float)CurFrameNum / (float)TotalFrameNum;
        FrameScrollBarEnd();
    }
    void FrameScrollBarEnd()
    {
        // The tween starts from the current fill. Update writes myValue to the bar while
        // IsUpdateFrameSize is true, and UpdateFrameSizeEnd runs after 0.25 s.
        myValue = FrameScrollBar.fillAmount;
        DOTween.To(() => myValue, (x) =>
        {
           myValue = x;
        }, FrameTargetProcess, 0.25f).onComplete = UpdateFrameSizeEnd; 
        IsUpdateFrameSize = true;
    }
    void UpdateFrameSizeEnd() 
    {
        IsUpdateFrameSize = false;
        // Pulses the bar background up to 1.2 and back to 1, and updates the label to the new
        // count, for example 9/10.
        ScrollBG.transform.DOScale(1.2f, 0.25f).onComplete = BigLevelFrameProcessEnd;
        BigLevelFrameProcess.text = CurFrameNum + "/" + TotalFrameNum;
        
        StartCoroutine(WaitNumChange());
    }
    void BigLevelFrameProcessEnd() 
    {
        ScrollBG.transform.DOScale(1f, 0.5f);
    }
    IEnumerator WaitNumChange() 
    {
        yield return new WaitForSeconds(0.25f);
        FrameScrollBar.transform.DOScale(1f, 0.2f);
        FrameScrollBarBackEnd();
    }
    void FrameScrollBarBackEnd() 
    {
        // Passes the ship in use and the fragments won to synthesisUI.RefreshShip, once the bar
        // animation is done.
        levelManager.synthesisUI.RefreshShip(levelManager.synthesisUI.GetShipId(),CurGetFrameNum);
        // A full count, for example 10 of 10, makes ShowThreeGet offer the hangar button in place
        // of the claim buttons.
        if (CurFrameNum == TotalFrameNum)
        {
            IsShowGOPanel = true;
        }
        WaitFrameSizeEnd();
    }
    void WaitFrameSizeEnd() 
    {
        ShowThreeGet();
    }
    void ShowThreeGet() 
    {
        // On a win with the ship completed, only the hangar button shows. Otherwise the triple and
        // single claim buttons appear and the ad manager refreshes its list. After a failure, only
        // the single claim is offered.
        if (!IsFailEnterBigResult)
        {
            if (IsShowGOPanel)
            {
                IsShowGOPanel = false;
                GOPlane.gameObject.SetActive(true);

            }
            else
            {
                ThreeGet.gameObject.SetActive(true);
                Get.gameObject.SetActive(true);
                m_ADManager.RefreshBtnList();
            }
        }
        else
        {
            Get.gameObject.SetActive(true);
        }
    }
    void ShowGet() 
    {
        
    }
    IEnumerator WaitShowGet()
    {
        yield return new WaitForSeconds(0);
        Get.gameObject.SetActive(true);
    }
    /// <summary>
    /// 展示大关黑洞结算界面
    /// </summary>
    /// <param name="callBack">回调</param>
    public void ShowBlackUI(Action callBack = null)
    {
        Debug.Log("展示黑洞结算");
        // Hides the black-hole notice and restores the progress text before the reward screen.
        HideBlackDescObj();
        CallBack = callBack;
        // Index 5 keeps the battle UI visible and flies the fragment frame in over it.
        ShowUI(5);
    }
    void WaitBlackFrameEnd() 
    {
        StartCoroutine(WaitShowFrameTime());
    }
    IEnumerator WaitShowFrameTime() 
    {
        // After the fly-in and a 1 s pause, the frame is hidden and returned to its start scale
        // and position. The big result then opens with the callback kept from ShowBlackUI.
        yield return new WaitForSeconds(1);
        BlackPlaneFrame.gameObject.SetActive(false);
        BlackPlaneFrame.transform.localPosition = InitBlackFramePos;
        BlackPlaneFrame.transform.localScale = Vector3.zero;
        ShowBigLevelUI(CallBack);
    }
    /// <summary>
    /// 展示大关失败界面
    /// </summary>
    /// <param name="callBack">回调</param>
    public void ShowFailUI(Action callBack = null)
    {
        IsGiveUpEnterfail = true;
        CallBack = callBack;
        ShowUI(4);
    }
    public void ShowFailResultUI() 
    {
        // Reuses the big result screen (index 3) for the failure path.
        ShowUI(3);
    }
    bool IsFailEnterBigResult=false;//对局失败界面进入大关成功界面
    Vector3 InitBlackFramePos;//飞机碎片初始位置
    void FailDoFadeEnd() 
    {
        // The countdown starts only once the failure screen has faded in. The pulsing number is
        // reset to scale 1 and alpha 0.8 before TimeEffect begins its loop.
        InitFailUITime = 5;
        FaileUITime.text = ((int)InitFailUITime).ToString();
        FaileUITimeEffect.text = ((int)InitFailUITime).ToString();
        FaileUITimeEffect.transform.localScale = Vector3.one;
        FaileUITimeEffect.color = new Color(FaileUITimeEffect.color.r, FaileUITimeEffect.color.g, FaileUITimeEffect.color.b, 0.8f);
        TimeEffect();
        FailTimeBGState.fillAmount = 1;//UI重置
        FailUIIsTime = true;//倒计时开启
    }
    void ProgressEffect() 
    {
        // Fades the progress text out, then fades the small-level description in.
        Progress.DOFade(0,0.1f).onComplete = ProgressEffectEnd;
    }
    void ProgressEffectEnd() 
    {
        LittleDesc.DOFade(1,0.6f);
    }
    public void ShowUI(int index)
    {
        // The battle UI stays up only for the black-hole reward (index 5).
        if (index!=5)
        {
            BattlingUI.SetActive(false);
        }
        // Every call first returns all panels, buttons, alphas, scales and counters to a hidden
        // baseline. Each screen therefore starts from the same state, whatever was shown before.
        LittleLevelUI.SetActive(false);
        BigLevelUI.SetActive(false);
        FailUI.SetActive(false);
        BlackHodeUI.SetActive(false);
        BlackGold.SetActive(false);
        BlackFrament.SetActive(false);
        Get.gameObject.SetActive(false);
        // Both canvas groups start at alpha 0, so the DOFade in cases 3 and 4 always fades in from
        // invisible.
        BigLevelGroup.alpha = 0;
        FailUIGroup.alpha = 0;
        PowerObj.SetActive(false);
        LevelSuccess.transform.localScale = Vector3.zero;
        AddGoldDesc.transform.localPosition = InitAddGoldDescPos;
        ThreeGet.gameObject.SetActive(false);
        AddGoldDesc.GetComponent<CanvasGroup>().alpha = 0.5f;
        BigLevelGold.text = "0";
        BigLevelFrameBG.gameObject.SetActive(false);
        GOPlane.gameObject.SetActive(false);
        BallIcon.SetActive(false);
        LevelSuccessEffect.SetActive(false);
        FailResult.SetActive(false);
        FailUITimeBG.SetActive(true);
        FailUIContinue.gameObject.SetActive(true);
        FailUIGiveUp.gameObject.SetActive(true);
        switch (index)
        {
            case 0:
                // Index 0 shows no panel. It ends the result flow and clears the progress text.
                IsBigLevelSuccess = false;
                Progress.text = "";
                break;
            case 1:
                BattlingUI.SetActive(true); 
                break;
            case 2:
                LittleLevelUI.SetActive(true);
                ProgressEffect();
                break;
            case 3:
                BigLevelUI.SetActive(true);
                // The big-level result chain starts only when this fade completes.
                BigLevelGroup.DOFade(1, 0.5f).onComplete=BigDoFadeEnd;
               
                break;
            case 4:
                FailUI.SetActive(true);
                // A revive is offered only when battle progress is 50 or more. Below that, the
                // continue, timer and give-up widgets are hidden, and FailTime goes straight to
                // the failure result after the fade.
                if (SingtonTemplet<LevelModel>.Instance.GetUpdateProgress() >= 50)
                {
                    FailUIContinue.gameObject.SetActive(true);
                    FailUITimeBG.gameObject.SetActive(true);
                    FailUIGiveUp.gameObject.SetActive(true);
                    m_ADManager.RefreshBtnList();
                }
                else
                {
                    FailUIContinue.gameObject.SetActive(false);
                    FailUITimeBG.gameObject.SetActive(false);
                    FailUIGiveUp.gameObject.SetActive(false);
                }
                FailUIGroup.DOFade(1, 0.5f).onComplete = FailDoFadeEnd;
                // Hides the EX guide while the failure screen is up. OnClickContinue and the
                // return handler may show it again.
                TempHideEXGuide();
                break;
            case 5:
                // Takes the fragment reward from the big level's FragmentAward. A value of the
                // form "a,b" draws with the int Random.Range, whose upper bound is exclusive, so
                // "2,5" gives 2 to 4.
                var levelInfo = SingtonTemplet<JsonManager>.Instance.GetTotalLevelData(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId);
                int randomNum = 0;
                if (levelInfo.FragmentAward.Contains(","))
                {
                    string[] fragments = levelInfo.FragmentAward.Split(',');
                    randomNum = UnityEngine.Random.Range((int.Parse(fragments[0])), (int.Parse(fragments[1])));
                    var myMum = levelManager.synthesisUI.GetMyShipNum();
                    var needNum=levelManager.synthesisUI.GetNeedShipNum();
                    // Amounts over 1 are clamped to what the ship still needs, so with 8 of 10
                    // owned a draw of 4 becomes 2. The number label is blank when the amount is 1
                    // or less.
                    if (randomNum > 1)
                    {
                        if (myMum+randomNum>needNum)
                        {
                            randomNum = needNum - myMum;
                            if (randomNum > 1)
                            {
                                BlackPlaneFrameNum.text = randomNum.ToString();
                            }
                            else
                            {
                                BlackPlaneFrameNum.text = "";
                            }
                        }
                        else
                        {
                            BlackPlaneFrameNum.text = randomNum.ToString();
                        }
                    }
                    else
                    {
                        BlackPlaneFrameNum.text = "";
                    }
                }
                else
                {
                    // A single value follows the same clamp and blank-label rule. It is parsed as
                    // a float and truncated, so "3.7" gives 3.
                    var myMum = levelManager.synthesisUI.GetMyShipNum();
                    var needNum = levelManager.synthesisUI.GetNeedShipNum();
                    randomNum = (int)float.Parse(levelInfo.FragmentAward);
                    if (randomNum > 1)
                    {
                        if (myMum + randomNum > needNum)
                        {
                            randomNum = needNum - myMum;
                            if (randomNum > 1)
                            {
                                BlackPlaneFrameNum.text = randomNum.ToString();
                            }
                            else
                            {
                                BlackPlaneFrameNum.text = "";
                            }
                        }
                        else
                        {
                            BlackPlaneFrameNum.text = randomNum.ToString();
                        }
                    }
                    else
                    {
                        BlackPlaneFrameNum.text = "";
                    }
                }
                // Ship visuals are set only when synthesisUI reports a ship id other than -1. The
                // big result's fragment icon is loaded here too, so it shows the same ship.
                if (levelManager.synthesisUI.GetShipId()!=-1)
                {
                  
                    BlackPlaneFrame.sprite = levelManager.synthesisUI.m_ShipQualityList[levelManager.synthesisUI.GetSpaceShipData().Quality - 1];
                    BlackPlaneIcon.sprite = levelManager.synthesisUI.LoadSprite(levelManager.synthesisUI.GetShipId());
                    BlackPlaneFrameName.text = SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(int.Parse(levelManager.synthesisUI.GetSpaceShipData().Name)) + SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(125);
                    BigLevelFrameProcessIcon.sprite = levelManager.synthesisUI.LoadSprite(levelManager.synthesisUI.GetShipId());
                    BlackPlaneFrame.transform.localScale = Vector3.zero;
                    BlackPlaneFrame.transform.localPosition = InitBlackFramePos;
                    BlackPlaneFrame.gameObject.SetActive(true);
                    
                }
                // Kept for the big result and the analytics records, whatever the amount.
                CurGetFrameNum = randomNum;
                // The frame grows to 3x and moves to y -80 over 0.5 s. When the move completes,
                // the flow continues in WaitBlackFrameEnd.
                BlackPlaneFrame.GetComponent<RectTransform>().DOScale(3, 0.5f).SetEase(Ease.InOutSine);
                BlackPlaneFrame.GetComponent<RectTransform>().DOLocalMoveY(-80, 0.5f).SetEase(Ease.InOutSine).onComplete = WaitBlackFrameEnd;
                break;
        }
    }
    /// <summary>
    /// 刷新进度
    /// </summary>
    void UpdateProgress() 
    {
        // Called from Update every frame, so the title always follows the current big level id.
        LevelTitle.text = "LEVEL" + SingtonTemplet<LevelModel>.Instance.CurTotalLevelId;
        if (!IsBigLevelSuccess)
        {
            LevelSuccess.SetActive(false);
            Progress.text = SingtonTemplet<LevelModel>.Instance.UpdateProgress();
        }
        else
        {
            LevelSuccess.SetActive(true);
        }
    }
    bool FailUIIsTime = false;
    /// <summary>
    /// Ticks only while the countdown is on. With progress at 50 or more it counts 5 s down: after
    /// 2.3 s the value is 2.7, the label shows 3 and the bar fill is 0.54. Reaching 0 clamps the
    /// value, stops the timer and opens the failure result once.
    /// </summary>
    void FailTime() 
    {
        if (!FailUIIsTime)
        {
            return;
        }
        if (SingtonTemplet<LevelModel>.Instance.GetUpdateProgress() >= 50)
        {
            InitFailUITime -= Time.deltaTime;
            if (InitFailUITime <= 0)
            {
                FailUIIsTime = false;
                InitFailUITime = 0;
            }
            FaileUITime.text = Math.Ceiling(InitFailUITime).ToString();
            FaileUITimeEffect.text = FaileUITime.text;
            FailTimeBGState.fillAmount = InitFailUITime / 5;
            if (InitFailUITime <= 0)
            {
                Debug.Log("失败进入大关结算");
                OpenFailResult();
            }
        }
        else 
        {
            // Below 50 there is no revive, so the first tick stops the timer and opens the result
            // directly.
            FailUIIsTime = false;
            OpenFailResult();
        }
    }
    /// <summary>
    /// 打开失败领取成就界面
    /// </summary>
    public void OpenFailResult() 
    {
        // Replaces the countdown buttons with the result panel while the failure screen stays up.
        // The HUD gold text becomes the amount shown and reported.
        TempHideEXGuide();
        IsGiveUpEnterfail = false;
        FailUI.SetActive(true);
        FailUIGroup.DOFade(1,0.5f);
        ShowGoldInfoState(false);
        FailResultGold.text = Gold.text;
        FailUITimeBG.SetActive(false);
        FailUIContinue.gameObject.SetActive(false);
        FailUIGiveUp.gameObject.SetActive(false);
        FailResult.SetActive(true);
        DotManager.Instance.SDKDotRecordSend(DotManager.LevelFailResult, "money", FailResultGold.text,"level",SingtonTemplet<LevelModel>.Instance.CurTotalLevelId.ToString());
    }
    /// <summary>
    /// EX添加
    /// </summary>
    public void ExAdd() 
    {
        if (ex!=null)
        {
            ex.ExAdd();
        }
    }
    /// <summary>
    /// 设置Ex进度条开启状态
    /// </summary>
    /// <param name="isStart"></param>
    public void SetEXIsStart(bool isStart) 
    {
        ex.SetEXIsStart(isStart);
    }
    /// <summary>
    /// EX重置
    /// </summary>
    public void EXReset()
    {
        if (ex != null)
        {
            ex.ExReset();
        }
    }
    /// <summary>
    /// 战力位置获取
    /// </summary>
    /// <returns></returns>
    public Vector3 GetGoldPos()
    {
        // Converts the gold icon's UI position to a world point. It gets the screen point through
        // the canvas camera, sets the depth to the z distance between the main camera and the
        // icon, then converts back through the main camera. An object named Canvas and a main
        // camera must exist.
        Vector3 screenPoint = RectTransformUtility.WorldToScreenPoint(GameObject.Find("Canvas").GetComponent<Canvas>().worldCamera, GoldBG.transform.position);
        screenPoint.z = Mathf.Abs(Camera.main.transform.position.z - GoldBG.transform.position.z);

        return Camera.main.ScreenToWorldPoint(screenPoint);
    }
    public Vector3 GetGoldScreenPos()
    {
        // Returns the raw UI transform position, with no conversion.
        return GoldBG.transform.position;
    }
    public void ShowEX() 
    {
        ex.ShowEXUI();
    }
    public void HideEX() 
    {
        ex.HideEXUI();
    }
    /// <summary>
    /// 更新战力数值，每次新增一个
    /// </summary>
    public void UpdateGold()
    {
        if (Gold != null)
        {
            CurLevelGold += InitSingeGold;
            Gold.text =  CultureUI.UIManager.Instance.GetNumberString(CurLevelGold);
        }
    }
    /// <summary>
    /// 更新战力数值，每次新增几个
    /// </summary>
    /// <param name="num"></param>
    public void UpdateObstaleGold(int num) 
    {
        CurLevelGold += InitSingeGold * num;
        Gold.text = CultureUI.UIManager.Instance.GetNumberString(CurLevelGold);
    }
    /// <summary>
    /// 设置战力数值
    /// </summary>
    /// <param name="gold"></param>
    public void UpdateGold(int gold) 
    {
        // A gold of 0 counts as one default step, not as nothing. With InitSingeGold 5,
        // UpdateGold(0) adds 5 and UpdateGold(12) adds 12.
        if (gold == 0)
        {
            CurLevelGold += InitSingeGold;
        }
        else
        {
            CurLevelGold += gold;
        }
        Gold.text =  CultureUI.UIManager.Instance.GetNumberString(CurLevelGold);
    }
    /// <summary>
    /// 关卡战力数值重置
    /// </summary>
    public void ResetGold() 
    {
        // Zeroes the level gold and the HUD text. It runs in Awake, after each win payment, and
        // when the player gives up or returns from the failure screen.
        CurLevelGold = 0;
        Gold.text = CultureUI.UIManager.Instance.GetNumberString(CurLevelGold);
    }
    /// <summary>
    /// 关卡战力数值获取
    /// </summary>
    /// <returns></returns>
    public float GetLevelGold() 
    {
        return CurLevelGold;
    }
    public void ShowGoldBig() 
    {
        // Resets the scale first, so repeated calls always bounce 1 to 1.2 to 1 over 0.1 s.
        GoldBGRect.localScale = Vector3.one;
        GoldBGRect.DOScale(1.2f,0.05f).onComplete = ShowGoldInit;
    }
    void ShowGoldInit() 
    {
        GoldBGRect.DOScale(1f,0.05f);
    }
    /// <summary>
    /// 展示黑洞描述UI
    /// </summary>
    public void ShowBlackDescObj()
    {
        // Hides the progress text under the 2 s notice. The timer hides only the notice, so the
        // text comes back only through HideBlackDescObj.
        Progress.enabled = false;
        BlackDescObj.SetActive(true);
        StartCoroutine(WaitBlackDescEnd());
    }
    IEnumerator WaitBlackDescEnd() 
    {
        yield return new WaitForSeconds(2);
        BlackDescObj.SetActive(false);
    }
    /// <summary>
    /// 隐藏黑洞描述UI
    /// </summary>
    public void HideBlackDescObj() 
    {
        Progress.enabled = true;
        BlackDescObj.SetActive(false);
    }
    #region 对象池
    /// <summary>
    /// 展示Critical描述
    /// </summary>
    /// <param name="critT">创建位置</param>
    public void ShowPromptDesc(CircleInfo critT)
    {
        // Takes a pooled prompt, starts it at zero scale and hands it the hit info, then shakes
        // the camera. The prompt must come back through AddPromptObj, or the queue runs dry.
        PromptInfo prompt = GetPromptObj();
        RectTransform rect = prompt.GetComponent<RectTransform>();
        rect.localScale = Vector3.zero;
        rect.gameObject.SetActive(true);
        prompt.SetInfo(this, critT);
        levelManager.ShowCameraShake();
    }
    public void ShowPowerNum(PowerInfo power)
    {
        // Same pattern for power numbers: each one must come back through AddPowerObj.
        PowerNumInfo powerNumInfo = GetPowerObj();
        powerNumInfo.GetComponent<RectTransform>().gameObject.SetActive(true);
        powerNumInfo.SetInfo(this, power);
    }
    Queue<PromptInfo> CriticalQueue = new Queue<PromptInfo>();//Critical战力值队列
    Queue<PowerNumInfo> PowerQueue = new Queue<PowerNumInfo>();//战力值队列
    /// <summary>
    /// 初始化Critical战力值队列
    /// </summary>
    void InitPromptPool()
    {
        // Fills the queue from the PromptPool children in order. Dequeue on an empty Queue throws
        // InvalidOperationException, so the child count caps how many prompts can be out at once.
        CriticalQueue.Clear();
        for (int i = 0, childCount = PromptPool.childCount; i < childCount; i++)
        {
            CriticalQueue.Enqueue(PromptPool.GetChild(i).GetComponent<PromptInfo>());
        }
    }
    /// <summary>  
    /// 初始化战力值队列
    /// </summary>
    void InitPowerPool() 
    {
        // Guarded, so only the first call builds the queue and later calls from GetPowerObj just
        // dequeue. PowerNumReset rebuilds the queue regardless.
        if (!IsPowerPoolInit)
        {
            PowerPool = transform.Find("PowerPool");
            IsPowerPoolInit = true;
            PowerQueue.Clear();
            for (int i = 0, childCount = PowerPool.childCount; i < childCount; i++)
            {
                Transform obj = PowerPool.GetChild(i);
                obj.gameObject.SetActive(false);
                PowerQueue.Enqueue(obj.GetComponent<PowerNumInfo>());
            }
        }
    }
    /// <summary>
    /// 获取战力值队列，出队操作
    /// </summary>
    /// <returns>返回战力值对象</returns>
    PowerNumInfo GetPowerObj()
    {
        InitPowerPool();
        return PowerQueue.Dequeue();
    }
    /// <summary>
    /// 获取Critical值队列，出队操作
    /// </summary>
    /// <returns>返回Critical值对象</returns>
    PromptInfo GetPromptObj()
    {
        // Sets PowerModel.IsCrit each time a prompt is taken.
        SingtonTemplet<PowerModel>.Instance.IsCrit = true;
        return CriticalQueue.Dequeue();
    }
    /// <summary>
    /// 回收Critical值对象
    /// </summary>
    /// <param name="obj">要回收的对象</param>
    public void AddPromptObj(PromptInfo obj)
    {
        obj.gameObject.SetActive(false);
        CriticalQueue.Enqueue(obj);
    }
    /// <summary>
    /// 回收战力值队列对象
    /// </summary>
    /// <param name="obj">要回收的对象</param>
    public void AddPowerObj(PowerNumInfo obj)
    {
        // Zero scale matches the state the pool resets use, so a reused object starts shrunk.
        obj.transform.localScale = Vector3.zero;
        obj.gameObject.SetActive(false);
        PowerQueue.Enqueue(obj);
    }

    #endregion

    /// <summary>
    /// 重置UI组件路径
    /// </summary>
    void InitLevelNewProcess() 
    {
        // For each path object that is active, hides it and only the first active child under it.
        for (int i = 0; i < LevelNewProcessCount; i++)
        {
            Transform obj = LevelNewProcess.transform.GetChild(i);
            if (obj.gameObject.activeSelf)
            {
                obj.gameObject.SetActive(false);
                for (int j = 0; j < obj.childCount; j++)
                {
                    if (obj.GetChild(j).gameObject.activeSelf)
                    {
                        obj.GetChild(j).gameObject.SetActive(false);
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Base path length. Each small level beyond the first adds 50.
    /// </summary>
    int InitDis=300;
    /// <summary>
    /// 获取新路径UI
    /// </summary>
    /// <param name="count">数量</param>
    /// <param name="startIndex">开始数值</param>
    /// <returns>路径对象</returns>
    public List<LevelProcessInfo> GetNewProcessOBJ(int count,int startIndex=0)
    {
        List<LevelProcessInfo> levelProcessInfo = new List<LevelProcessInfo>();
        // Returns the children from startIndex up to count - 1, so count is an end index, not a
        // size. For example, (5, 2) returns children 2, 3 and 4. An end index past childCount
        // makes GetChild throw.
        for (int i = startIndex; i < count; i++)
        {
            levelProcessInfo.Add(LevelNewProcess.transform.GetChild(i).GetComponent<LevelProcessInfo>());
        }
        return levelProcessInfo;
    }
    /// <summary>
    /// 设置路径UI
    /// </summary>
    public void ResetCurLevelProcessInfo()
    {
        InitLevelNewProcess();
        var count = SingtonTemplet<JsonManager>.Instance.GetLevelCount(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId).Count;
        Debug.Log("小关卡数量="+ count);
        // Children 0 and 1 are the start and end markers, and children 2 to count+1 are the
        // small-level points.
        var sArr = GetNewProcessOBJ(2, 0);//起点
        var mArr = GetNewProcessOBJ(count+2, 2);//中间
        var eArr = GetNewProcessOBJ(count*2+1, count);//终点
        // With 3 small levels the length is 300 + 2 × 50 = 400. The markers then sit at -200 and
        // 200, and the points at -200 + 400/4 × (i+1), that is -100, 0 and 100.
        CurLevelDis = InitDis+ (count - 1) * 50;
          float Stayt = (CurLevelDis / 2f)*-1;
          float end = Stayt*-1;
          sArr[0].SetInfo(0, Stayt);
          sArr[1].SetInfo(1, end);
          Debug.Log(mArr.Count);
          for (int i = 0; i < mArr.Count; i++)
          {
              mArr[i].SetInfo(2,(Stayt + (float)CurLevelDis / (count+1) * (i+1)));
          }
        for (int i = 0; i < eArr.Count; i++)
        {
        }
    }
    public void ShowEXTime(float time) 
    {
        UpdateEXTime(time);
        exTime.gameObject.SetActive(true);
    }
    public void UpdateEXTime(float time)
    {
        // Rounds to one decimal, so 3.46 s shows as "3.5s".
        var myTime = Mathf.Round(time * 10) / 10f;
        exTime.text = myTime.ToString() + "s";
    }
    public void HideEXTime()
    {
        exTime.gameObject.SetActive(false);
    }
    public void ResetEXTime() 
    {
        exTime.gameObject.SetActive( false);
        exTime.text = "";
    }
    /// <summary>
    /// 战力值飞入UI顶部
    /// </summary>
    void ShowUIBall() 
    {
        // Shows the ball layer for 2 s, then hides it and counts the gold label from 0 to curGold,
        // without the bonus, ending in AddCurGoldEnd.
        UIBall.SetActive(true);
        StartCoroutine(WaitShowBall());
        SingtonTemplet<UIBallManager>.Instance.ShowCurLevelBall(UIBallObj);
    }
    IEnumerator WaitShowBall() 
    {
        yield return new WaitForSeconds(2);
        UIBall.SetActive(false);
        PowerObj.SetActive(true);
        UIEffectManager.Instance.GoldEffect(BigLevelGold, 0, curGold, AddCurGoldEnd);
        SingtonTemplet<UIBallManager>.Instance.ClearData();
    }
    /// <summary>
    /// 显示战力情况
    /// </summary>
    /// <param name="isShow"></param>
    public void ShowGoldInfoState(bool isShow)
    {
        GoldInfo.SetActive(isShow);
    }
    bool IsPowerPoolInit = false;//Power对象池已经初始化
    /// <summary>
    /// 更新战力值状态
    /// </summary>
    public void PowerNumReset()
    {
        // Clears the power records in PowerModel and rebuilds the power queue from every PowerPool
        // child, hidden at zero scale, so objects still on screen return to the pool. Objects
        // under R_PowerPool are removed through the shared pool manager.
        SingtonTemplet<PowerModel>.Instance.StartPowerInfoList.Clear();
        SingtonTemplet<PowerModel>.Instance.IsShowPowerNum = false;//是否展示战力记分板
        Debug.Log("记分板清空");
        SingtonTemplet<PowerModel>.Instance.PowerNumInfoList.Clear();
        PowerQueue.Clear();
        PowerPool = transform.Find("PowerPool");
        for (int i = 0, childCount = PowerPool.childCount; i < childCount; i++)
            {
                Transform obj = PowerPool.GetChild(i);
                obj.gameObject.SetActive(false);
                obj.localScale = Vector3.zero;
                PowerQueue.Enqueue(obj.GetComponent<PowerNumInfo>());
            }
        SingtonTemplet<GameObjectPoolManager>.Instance.RemoveAllGameObject(PoolConfig.R_PowerPool);

        }
        public void ResetPowerPool()
        {
            // Hides and shrinks the pool children without changing the queue.
            PowerPool = transform.Find("PowerPool");
            for (int i = 0, childCount = PowerPool.childCount; i < childCount; i++)
            {
                Transform obj = PowerPool.GetChild(i);
                obj.gameObject.SetActive(false);
                obj.localScale = Vector3.zero;
            }
        }
    /// <summary>
    /// 展示长按界面引导
    /// </summary>
    public void ShowLongPressGuide() 
    {
        LongPressGuide.SetActive(true);
    }
    /// <summary>
    /// 隐藏长按界面引导
    /// </summary>
    public void HideLongPressGuide() 
    {
        // Each guide is hidden only on the first call, which records it as seen in GuideConfig.
        // Once it is recorded, later calls leave the object as it is.
        if (!GuideConfig.GetGuideState(GuideConfig.LongPress)) 
        {
            LongPressGuide.SetActive(false);
            GuideConfig.SetGuideState(GuideConfig.LongPress);
        }
    }
    /// <summary>
    /// 躲避黑洞引导
    /// </summary>
    public void ShowAvoidBlackGuide() 
    {
        AvoidBlackGuide.SetActive(true);
        IsShowAvoidBlackGuide = true;
    }
    /// <summary>
    /// 隐藏躲避黑洞引导
    /// </summary>
    public void HideAvoidBlackGuide()
    {
        // Nothing is hidden or recorded unless ShowAvoidBlackGuide ran on this instance.
        if (!IsShowAvoidBlackGuide)
        {
            return;
        }
        if (!GuideConfig.GetGuideState(GuideConfig.AvoidBlack))
        {
            AvoidBlackGuide.SetActive(false);
            GuideConfig.SetGuideState(GuideConfig.AvoidBlack);
        }
    }
    /// <summary>
    /// 连续射击引导
    /// </summary>
    public void ShowContinueLongPressGuide()
    {
        ContinueLongPressGuide.SetActive(true);
    }
    /// <summary>
    /// 隐藏连续射击引导
    /// </summary>
    public void HideContinueLongPressGuide()
    {
        if (!GuideConfig.GetGuideState(GuideConfig.ContinueLongPress))
        {
            ContinueLongPressGuide.SetActive(false);
            GuideConfig.SetGuideState(GuideConfig.ContinueLongPress);
        }
    }
    /// <summary>
    /// 显示EX引导
    /// </summary>
    public void ShowEXGuide() 
    {
        EXGuide.SetActive(true);
    }
    /// <summary>
    /// 隐藏EX引导
    /// </summary>
    public void HideEXGuide()
    {
        if (!GuideConfig.GetGuideState(GuideConfig.EXFirstAchieve))
        {
            EXGuide.SetActive(false);
            GuideConfig.SetGuideState(GuideConfig.EXFirstAchieve);
        }
    }
    /// <summary>
    /// 临时隐藏EX引导
    /// </summary>
    public void TempHideEXGuide() 
    {
        EXGuide.SetActive(false);
    }
    /// <summary>
    /// 临时显示EX引导
    /// </summary>
    public void TempShowEXGuide()
    {
        // The EX guide returns only from the EX unlock level on, while the first EX use is not yet
        // recorded and the EX slider is full.
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId>= SingtonTemplet<LevelModel>.Instance.EXUnLockLevel)
        {
            if (!GuideConfig.GetGuideState(GuideConfig.EXFirstAchieve))
            {
                if (ex.EXSlider.fillAmount>=1f)
                {
                    EXGuide.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// 展示EX子弹数量限制提示
    /// </summary>
    public void ShowEXSockPrompt() 
    {
        EXSockPrompt.SetActive(true);
        // The prompt hides itself after 1 s.
        StartCoroutine(WaitEXSockPrompt());
    }
    IEnumerator WaitEXSockPrompt() 
    {
        yield return new WaitForSeconds(1);
        EXSockPrompt.SetActive(false);
    }
    /// <summary>
    /// 展示Ex显示状态
    /// </summary>
    public void ShowEXSockState() 
    {
        ex.ShowEXSockState();
    }
    /// <summary>
    /// 展示暂停状态
    /// </summary>
    public void ShowPauseState() 
    {
        // The pause button appears only from level 2 on, and ShowEXState applies the same rule to
        // the EX bar.
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId > 1)
        {
            Pause.gameObject.SetActive(true);
        }
        else
        {
            Pause.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 展示EX状态
    /// </summary>
    public void ShowEXState() 
    {
        if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId > 1)
        {
            EXOBJ.SetActive(true);
        }
        else
        {
            EXOBJ.SetActive(false);
        }
    }
    /// <summary>
    /// 失败回退UI特效
    /// </summary>
    void TimeEffect() 
    {
        // The number pulses for 0.8 s, then TimeEffectEnd resets it and starts again. It keeps
        // repeating while the countdown runs and the label shows a number above 0, so it ends with
        // the countdown, or when Continue or GiveUp stops it.
        FaileUITimeEffect.transform.DOScale(1.8f,0.8f);
        FaileUITimeEffect.DOFade(0,0.8f);
        StartCoroutine(WaitDoFade());
    }
    IEnumerator WaitDoFade() 
    {
        yield return new WaitForSeconds(0.8f);
        TimeEffectEnd();
    }
    void TimeEffectEnd() 
    {
        FaileUITimeEffect.transform.localScale = Vector3.one;
        FaileUITimeEffect.color = new Color(FaileUITimeEffect.color.r, FaileUITimeEffect.color.g, FaileUITimeEffect.color.b, 0.8f);
        // The label is parsed as an integer, so it must hold a whole number, as FailTime and
        // FailDoFadeEnd write it. When the loop stops, both labels show the whole seconds left,
        // for example 0 after a timeout.
        if (FailUIIsTime && int.Parse(FaileUITimeEffect.text) > 0)
        {
            TimeEffect();
        }
        else 
        {
            FaileUITime.text = ((int)InitFailUITime).ToString();
            FaileUITimeEffect.text = ((int)InitFailUITime).ToString();
        }
    }
}
