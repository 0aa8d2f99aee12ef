using GoogleMobileAds.Api.Mediation.AppLovin;
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using CultureUI;

/// <summary>
/// Starts the ad SDKs, keeps one interstitial and one rewarded ad loaded, gates interstitials
/// behind a countdown and routes earned rewards to UI screens by a string key.
/// </summary>
public class GoogleMobileAdsManager : MonoBehaviour
{
    
    /// <summary>
    /// Cooldown in seconds restored after each closed interstitial; the first wait uses
    /// m_InterstitialAdLeftTime's initial 180 instead.
    /// </summary>
    private readonly float m_InterstitialAdTime = 600;

    [Header("插屏广告ID")]
    public string InterstitialAndID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    public string InterstitialIosAD = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    private string m_InterstitialParam = "";
    /// <summary>
    /// Counts down in Update; at or below zero interstitials become allowed until one is closed.
    /// </summary>
    private float m_InterstitialAdLeftTime = 180f;

    private SynthesisUI m_SynthesisUI;
    private WelfareUI m_WelfareUI;
    private BattleUI m_BattleUI;
    #region 公共方法

    public void Awake()
    {
    }

    public void Start()
    {
        //关闭广告失败次数
        m_FailedNum = 0;
        // The reward key is set by ShowRewardVideoAd and cleared after the reward or the close, so
        // a stale key never pays out twice.
        m_RewardParam = "";
        //初始化admob与appLovin
        
        MobileAds.Initialize("YOUR_ADMOB_APP_ID");
        AppLovin.Initialize();
        //请求奖励视频广告
        RequestRewardBasedVideo();
        //请求插屏广告
        RequestInterstitial();
        // Needs a root object named "Canvas" with child "UI_Battle" holding BattleUI; the battle
        // rewards go to this reference.
        GameObject mainUI = GameObject.Find("Canvas").gameObject;
        m_BattleUI = mainUI.transform.Find("UI_Battle").GetComponent<BattleUI>();
    }

    // 返回带有任何Targeting信息的AdRequest对象
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    // 请求插屏广告
    public void RequestInterstitial()
    {
        // Replaced just below: InterstitialIosAD in iOS builds, InterstitialAndID on every other
        // platform.
        string adUnitId = "unexpected_platform";
        
#if UNITY_IOS
        adUnitId = InterstitialIosAD;
#else
        adUnitId = InterstitialAndID;
#endif

        //销毁旧的广告
        if (interstitial != null)
        {
            // The old ad is destroyed before its field is overwritten, since only the newest
            // instance keeps a reference.
            interstitial.Destroy();
        }

        // 创建高级插屏广告的新实例。
        interstitial = new InterstitialAd(adUnitId);

        // 事件处理程序
        interstitial.OnAdLoaded += HandleOnAdLoadedInterstitial;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoadInterstitial;
        interstitial.OnAdOpening += HandleOnAdOpenedInterstitial;
        interstitial.OnAdClosed += HandleOnAdClosedInterstitial;
        interstitial.OnAdLeavingApplication += HandleOnAdLeavingApplicationInterstitial;

        AdRequest request = CreateAdRequest();

        //异步广告请求发起。请求完成后，该过程返回。当请求操作完成后，所有相关的回调将被触发。
        interstitial.LoadAd(request);
    }

    //显示插屏广告
    public void ShowInterstitial(string param)
    {
        // Stored so the close handler knows what to resume once the ad is dismissed.
        m_InterstitialParam = param;
        // While the cooldown runs nothing is shown, but "EnterNextLevel" must still advance the
        // level or the game would stall.
        if (!m_isShowInterstitial)
        {
            if (m_InterstitialParam == "EnterNextLevel")
            {
                SingtonTemplet<LevelModel>.Instance.levelManager.AfterShowInterstitial();
            }
            
            return;
        }

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            // Not loaded yet: the level still advances so the player is not blocked waiting for an
            // ad.
            if (m_InterstitialParam == "EnterNextLevel")
            {
                SingtonTemplet<LevelModel>.Instance.levelManager.AfterShowInterstitial();
            }
        }
    }

    public void HandleOnAdLoadedInterstitial(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoadInterstitial(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpenedInterstitial(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosedInterstitial(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");

        //销毁广告
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        //资源替换 加载广告
        RequestInterstitial();

        //重置时间
        m_isShowInterstitial = false;
        // Restarts the cooldown only after an ad was really shown and closed, so skipped or
        // unloaded shows do not reset it.
        m_InterstitialAdLeftTime = m_InterstitialAdTime;

        // Level advance happens here, after the ad is dismissed, rather than in ShowInterstitial
        // when an ad did show.
        if (m_InterstitialParam == "EnterNextLevel")
        {
            SingtonTemplet<LevelModel>.Instance.levelManager.AfterShowInterstitial();
        }
    }

    public void HandleOnAdLeavingApplicationInterstitial(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeavingApplication event received");
    }

    //请求视频广告
    private void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID"; //发行着陆奖励
        Debug.LogError("----adUnitId：" + adUnitId);

        // A new RewardedAd is made for each request; the prior instance is not destroyed here.
        rewardBasedVideo = new RewardedAd(adUnitId);

        // 使用事件处理程序
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdFailedToShow+= HandleRewardedAdFailedToShow;
        rewardBasedVideo.OnUserEarnedReward += HandleUserEarnedReward;

        Debug.LogError("----RequestRewardBasedVideo------2-----");

        // 发出广告请求
        AdRequest request = CreateAdRequest();
        rewardBasedVideo.LoadAd(request);
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdErrorEventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
        // Retries one time only; m_FailedNum stays at 1 until a close, reward or show call resets
        // it, which stops endless reload loops.
        if (m_FailedNum < 1 && (rewardBasedVideo==null || !rewardBasedVideo.IsLoaded()) )
        {
            LoadRewardAd();
            m_FailedNum++;
        }
    }

    public void HandleRewardedAdFailedToShow(object sender, AdErrorEventArgs args)
    {
        MonoBehaviour.print("HandleRewardedAdFailedToShow event received with message: " + args.Message);
        if (m_FailedNum < 1 && (rewardBasedVideo == null || !rewardBasedVideo.IsLoaded()))
        {
            LoadRewardAd();
            m_FailedNum++;
        }
    }
    
    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
        m_FailedNum = 0;
        // A rewarded ad is used once, so a fresh one is requested after each close.
        LoadRewardAd();

        m_RewardParam = "";
    }

    public void HandleUserEarnedReward(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
       "HandleRewardedAdRewarded event received for " + amount.ToString() + " " + type);
        m_FailedNum = 0;
        // The key is read before being cleared; clearing first would send an empty key and grant
        // nothing.
        RewardVideoVerify(m_RewardParam);
        m_RewardParam = "";
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }


    public void LoadRewardAd()
    {
        RequestRewardBasedVideo();
    }


   
    //显示奖励视频广告
    public void ShowRewardVideoAd(string param)
    {
        LanuageManager.Instance.GetLanguageDesc(2);
        if (rewardBasedVideo == null )
        {
            Debug.LogError("----rewardBasedVideo == null-----------");
        }
        m_RewardParam = param;
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
         
            rewardBasedVideo.Show();
        }
        else
        {
            // A reload is only forced once the single automatic retry was used up; otherwise a
            // load is assumed to be pending.
            if (m_FailedNum >= 1)
            {
                LoadRewardAd();
            }
            
        }

        // Reset after each show attempt so the next load failure gets its one retry again.
        m_FailedNum = 0;
    }

    /// <summary>
    /// Routes a reward to its screen by the key passed to ShowRewardVideoAd; unknown or empty keys
    /// do nothing. Screens are fetched lazily and cached.
    /// </summary>
    public void RewardVideoVerify(string param)
    {
       
        if (m_SynthesisUI == null)
        {
            m_SynthesisUI = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
        }
        if (m_WelfareUI == null)
        {
            m_WelfareUI = UIManager.Instance.GetUIForm<WelfareUI>((int)UIFormId.WelfareUI);
        }
        Debug.Log("----收到-----------" + param);
        if (param == "WaitVideoEnd")
        {
            m_BattleUI.WaitVideoEnd();
            DotManager.Instance.SDKDotRecordSend(DotManager.LevelContinueAd_Success);
        }else if (param == "OnClickAfterGet")
        {
            m_BattleUI.OnClickAfterGet();
        }else if (param == "OnClickThreeAfterGet")
        {
            m_BattleUI.OnClickThreeAfterGet();
            DotManager.Instance.SDKDotRecordSend(DotManager.LevelThreeAd_Success);
        }
        else if (param == "OnADWelfareReturn")
        {
            m_WelfareUI.OnADWelfareReturn();
            DotManager.Instance.SDKDotRecordSend(DotManager.WelfareAd_Success);
        }
        else if (param == "AddOfflineMoneyAdAfter")
        {
            m_SynthesisUI.AddOfflineMoneyAdAfter();
            DotManager.Instance.SDKDotRecordSend(DotManager.OfflineAd_Success);
        }
        else if (param == "OnClickTimeLimitedWelfareRecieveAfter")
        {
            m_SynthesisUI.OnClickTimeLimitedWelfareRecieveAfter();
            DotManager.Instance.SDKDotRecordSend(DotManager.DoubleAd_Success);
        }
    }

    public void Update()
    {
        //插屏广告
        if (m_isShowInterstitial)
        {
            return;
        }

        // Frame-time countdown; e.g. at 60 fps, 180 seconds takes about 10800 frames.
        m_InterstitialAdLeftTime -= Time.deltaTime;
        if (m_InterstitialAdLeftTime <= 0)
        {
            m_isShowInterstitial = true;
        }
    }

    //判断是否有奖励广告
    public bool IsLoaded()
    {
        if (rewardBasedVideo != null && rewardBasedVideo.IsLoaded())
        {
            return true;
        }
        return false;
        
    }
    #endregion
    private RewardedAd rewardBasedVideo;
    private string m_RewardParam = "";
    private int m_FailedNum;
    private bool m_isShowInterstitial;
    private InterstitialAd interstitial;
}
