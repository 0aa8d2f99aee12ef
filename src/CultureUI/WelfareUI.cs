/*
 * Shows an ad-funded reward: a coin amount scaled by a stored bonus percentage, plus a spaceship
 * once a 900-second cooldown has passed. Its state lives in PlayerPrefs. CanShip is the claim
 * flag, ReceiveTimeStamp and ReceiveJiachengTimeStamp are seconds stamps read back through
 * UIManager, and JiaCheng is the bonus percentage. OnOpen and OnRefresh recompute the cooldown,
 * the bonus and the reward, and OnUpdate ticks the countdown each second. A finished ad or the
 * guide button pays out through SynthesisUI, writes new stamps and raises the bonus by 10. OnInit
 * needs a SynthesisUI as user data and an active scene object named ADManager.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ConfigModel;

namespace CultureUI
{
    public class WelfareUI : UIForm
    {
        [SerializeField]
        private Image m_WelfarePanel;
        [SerializeField]
        private Image m_WelfareImage;
        [SerializeField]
        private Image m_ShipPanel;
        [SerializeField]
        private Image m_SpImage;
        [SerializeField]
        private Image m_ChangeImage;
        [SerializeField]
        private Text m_WelfareName;
        [SerializeField]
        private Text m_SpName;
        [SerializeField]
        private Text m_LeftTimeText;
        [SerializeField]
        private Text m_SpMoney;
        [SerializeField]
        private Text m_SpNum;
        [SerializeField]
        private Text m_JiachengText;
        [SerializeField]
        private Text m_JiachengNextText;
        [SerializeField]
        private Button m_OpenBtn;
        [SerializeField]
        private GameObject m_GetBtn;
        [SerializeField]
        private Image m_GetImg;
        [SerializeField]
        private GameObject m_HeiDongEffect;

        private SynthesisUI m_SynthesisUI;
        private long m_DValue;
        private float m_AddMoney;
        private int m_AddShipId;
        private float m_ElapseSeconds = 0;
        /// <summary>
        /// Holds the seconds elapsed since the last ship claim, until the countdown branch of
        /// SetReceiveData replaces it with the seconds remaining. RefreshReceiveTime then lowers it
        /// by 1 each second.
        /// </summary>
        private float m_LeftTime;
        private ADManager m_ADManager;
        private RectTransform m_ShipPanelRectTransform;

        /// <summary>
        /// Minimum value of CurTotalLevelId before the ship reward can be offered.
        /// </summary>
        private int m_ReceiveLevel = 3;
        /// <summary>
        /// Ship cooldown in seconds, compared against GetReceiveTime.
        /// </summary>
        private int m_LeftAllTime = 900;
        private int m_JiachengAllTime = 600;//十分钟

        public override void OnInit(int serialId, int depthInUI, object userData)
        {
            base.OnInit(serialId, depthInUI, userData);
            // Every later call into SynthesisUI depends on this cast. If user data is missing,
            // OnADWelfareReturn returns early, but other methods use m_SynthesisUI without a
            // check.
            m_SynthesisUI = userData as SynthesisUI;
            m_ShipPanelRectTransform = m_ShipPanel.transform.GetComponent<RectTransform>();


            DateTime now = DateTime.Now;
            DateTimeToStamp(now);

            m_ADManager = GameObject.Find("ADManager").GetComponent<ADManager>();

            InitData();

            //假手提示，记录位置
            GuideConfig.GetImg2 = m_GetImg;
        }

        public void InitData()
        {


            m_AddMoney = 0;
            m_AddShipId = 0;

            // Hands the get button to ADManager. That happens only here, so a reopen through
            // OnRefresh does not register it again.
            m_ADManager.AddBtnList(m_GetBtn.gameObject);
        }

        public override void OnOpen(object userData)
        {
            base.OnOpen(userData);

            if (m_WelfarePanel)
            {
                m_WelfarePanel.gameObject.SetActive(false);
            }

            if (m_ShipPanel)
            {
                m_ShipPanel.gameObject.SetActive(true);
            }

            //（1）未达到接收等级，直接显示时间中
            //（2）达到接收等级，没有存储CanShip且离线大于15分钟，赠送，在Textbox也显示时间
            //（3）达到接收等级，没有存储CanShip，在TextBox显示时间
            //（4）达到接收等级，存储CanShip，显示空，接受getbtn,就直接清除所有条件，重开界面进程……
            m_SynthesisUI = userData as SynthesisUI;

            // This order matters. SetJiachengData may reset JiaCheng to 0, and
            // OpenShipWelfarePanel then reads JiaCheng to price the reward.
            SetReceiveData();
            SetJiachengData();
            OpenShipWelfarePanel();
        }

        //设置接受广告数据（星舰）
        public void SetReceiveData()
        {
            m_LeftTime = -1;
            int jilu = 0;//只存储第一次沈塘周期中是否符合领取条件
            string canShipKey = "CanShip";

            m_SpName.gameObject.SetActive(true);
            m_LeftTimeText.gameObject.SetActive(false);
            // Elapsed seconds since the last claim, or 0 if no claim has been stamped yet.
            m_LeftTime = UIManager.Instance.GetReceiveTime();
            m_SpImage.color = new Color(1f, 1f, 1f, 1f);

            //文字图片界面控制
            m_ChangeImage.color = new Color(1f, 1f, 1f, 1f);
            if (PlayerPrefs.HasKey(canShipKey))
            {
                jilu = PlayerPrefs.GetInt(canShipKey, jilu);
            }

            // The first open at or above the unlock level, with no flag stored yet, makes the ship
            // claimable at once. Below the level no branch runs, and the ship name stays visible
            // at full opacity.
            if (jilu == 0 && SingtonTemplet<LevelModel>.Instance.CurTotalLevelId >= m_ReceiveLevel && !PlayerPrefs.HasKey(canShipKey))
            {
                jilu = 1;
                PlayerPrefs.SetInt(canShipKey, jilu);
            }
            //离线时间大于15分钟赠送(加设置)
            else if (jilu == 0 && SingtonTemplet<LevelModel>.Instance.CurTotalLevelId > m_ReceiveLevel && m_LeftTime >= m_LeftAllTime)//判断时间是否大于15分钟并等级大于解锁等级，满足则需要赠送
            {
                jilu = 1;
                PlayerPrefs.SetInt(canShipKey, jilu);
            }
            else if (jilu == 0 && SingtonTemplet<LevelModel>.Instance.CurTotalLevelId >= m_ReceiveLevel && PlayerPrefs.HasKey(canShipKey))
            {

                // When the cooldown is still running, the remaining time is shown instead of the
                // name. For example, 300 elapsed seconds leave 600, shown as 10:00, and both
                // images are dimmed to 39% alpha.
                if (m_LeftTime >= m_LeftAllTime)
                {
                    jilu = 1;
                    PlayerPrefs.SetInt(canShipKey, jilu);
                }
                //离线时间不大于15分钟
                else
                {

                    //时间减少
                    m_LeftTime = m_LeftAllTime - m_LeftTime;
                    int m = (int)(m_LeftTime / 60);
                    int s = (int)(m_LeftTime % 60);
                    m_LeftTimeText.text = $"{m:D2}:{s:D2}";

                    //文字变化
                    m_SpName.gameObject.SetActive(false);
                    m_LeftTimeText.gameObject.SetActive(true);
                    m_SpImage.color = new Color(1f, 1f, 1f, 39 / 100f);

                    //文字图片界面控制
                    m_ChangeImage.color = new Color(1f, 1f, 1f, 39 / 100f);


                }
            }
        }

        //设置接受数据（加成）
        public void SetJiachengData()
        {
            int jiacheng = 0;
            string jiachengKey = "JiaCheng";
            float jiachengTime = UIManager.Instance.GetJiachengTime();
            if (PlayerPrefs.HasKey(jiachengKey))
            {
                jiacheng = PlayerPrefs.GetInt(jiachengKey, jiacheng);
            }
            // GetJiachengTime gives 0 when no bonus stamp exists, so the bonus only resets after a
            // claim has stamped the time and 600 seconds have passed.
            if (jiachengTime >= m_JiachengAllTime)
            {
                jiacheng = 0;
                PlayerPrefs.SetInt(jiachengKey, 0);
            }
            m_JiachengText.text = jiacheng + "%";
            // The next level is drawn as the current bonus plus 110. A bonus of 20 shows 20% and
            // 130%.
            m_JiachengNextText.text = (jiacheng + 10 + 100) + "%";
        }

        //每一秒刷新接受星舰时间
        public void RefreshReceiveTime()
        {

            // This runs only after the CanShip key exists. The exact check against 0 works because
            // m_LeftTime starts as a whole number and drops by exactly 1 each tick.
            if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId >= m_ReceiveLevel && m_LeftTime >= 0 && PlayerPrefs.HasKey("CanShip"))
            {
                //停止开始
                if (m_LeftTime == 0)
                {
                    // At zero the ship is made claimable, and SetReceiveData restores the name and
                    // full opacity.
                    PlayerPrefs.SetInt("CanShip", 1);
                    SetReceiveData();
                }
                else
                {
                    m_LeftTime -= 1;
                    int m = (int)(m_LeftTime / 60);
                    int s = (int)(m_LeftTime % 60);
                    m_LeftTimeText.text = $"{m:D2}:{s:D2}";
                }

            }

        }

        //点击获取领取
        public void OnClickGetBtn()
        {
            // Records an analytics event, then asks ADManager for a reward video and passes the
            // name of the method that pays out.
            DotManager.Instance.SDKDotRecordSend(DotManager.WelfareAd, new object[] { });

            m_ADManager.ShowRewardVideoAd("OnADWelfareReturn");

            //添加引导设置
            if (SingtonTemplet<LevelModel>.Instance.levelManager != null && SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide != null)
            {
                SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide.CloseWelfarePanel2();
            }
        }

        //假手按钮接受
        public void OnClickGetBtnGuide()
        {
            // Pays out at once without showing an ad. It is used by the guide's tutorial button.
            OnADWelfareReturn();
            //添加引导设置
            if (SingtonTemplet<LevelModel>.Instance.levelManager != null && SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide != null)
            {
                SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide.CloseWelfarePanel2();
            }
        }

        //广告福利
        public void OnADWelfareReturn()
        {
            if (m_SynthesisUI == null)
            {
                return;
            }

            // The bonus raise inside SetOfflineTime does not change this payout, because
            // m_AddMoney keeps the value set by the last OpenShipWelfarePanel call.
            SetOfflineTime();

            m_SynthesisUI.RefreshMyMoney(m_AddMoney);
            //隐藏当前界面
            OnHide();

            m_SynthesisUI.RestartMoneySequence();
        }

        //设置离线领取时间（离线收益）
        public void SetOfflineTime()
        {
            int shipNum = 0;
            // A stored CanShip of 1 means the ship is claimable, so this claim grants the ship.
            // Below the unlock level it is never set. Every claim restarts the bonus timer.
            if (PlayerPrefs.GetInt("CanShip", 0) == 1)
            {
                //福利忍术
                //记录当前时间
                DateTime now = DateTime.Now;
                long timeStamp = UIManager.Instance.DateTimeToStampByS(now);

                PlayerPrefs.SetString("ReceiveTimeStamp", timeStamp.ToString());
                PlayerPrefs.SetString("ReceiveJiachengTimeStamp", timeStamp.ToString());
                //该值置零，用于控制文字变化
                // Clears the claim flag. SetReceiveData then sees 0 elapsed seconds and shows the
                // full 15-minute countdown.
                PlayerPrefs.SetInt("CanShip", 0);
                SetReceiveData();
                // Grants one ship of the id chosen when the panel was last built.
                m_SynthesisUI.RefreshShip(m_AddShipId, 1);
                shipNum = 1;
                DotManager.Instance.SDKDotRecordSend(DotManager.WelfareReceive, new object[] { "money", m_AddMoney.ToString(), "ship", shipNum.ToString() });
            }
            else
            {
                //加成忍术
                //记录当前时间
                DateTime now = DateTime.Now;
                long timeStamp = UIManager.Instance.DateTimeToStampByS(now);

                // Only the bonus stamp is refreshed here. The ship cooldown stamp and the CanShip
                // flag are left as they were.
                PlayerPrefs.SetString("ReceiveJiachengTimeStamp", timeStamp.ToString());
                shipNum = 0;
                DotManager.Instance.SDKDotRecordSend(DotManager.WelfareReceive, new object[] { "money", m_AddMoney.ToString() });
            }

            int jiacheng = 0;
            string jiachengKey = "JiaCheng";
            UIManager.Instance.GetJiachengTime();
            if (PlayerPrefs.HasKey(jiachengKey))
            {
                jiacheng = PlayerPrefs.GetInt(jiachengKey, jiacheng);
            }
            // Each claim adds 10 to the bonus, with no cap in this code. The bonus stamp was just
            // written, so SetJiachengData sees about 0 elapsed seconds and keeps it. A bonus of 20
            // becomes 30 and displays 30% and 140%.
            PlayerPrefs.SetInt(jiachengKey, jiacheng + 10);
            SetJiachengData();
            //福利图标变化
            m_SynthesisUI.SetReceiveData();
        }
        //打开具体的界面
        public void OnClickWelfareImage()
        {
            m_WelfarePanel.gameObject.SetActive(false);
            m_ShipPanel.gameObject.SetActive(true);
        }

        //出现插屛广告
        public void OnClickOpenADBtn()
        {
            m_WelfarePanel.gameObject.SetActive(false);
            m_ShipPanel.gameObject.SetActive(false);
            // Invoke calls the method by its name string, so renaming CloseAD or
            // OpenShipWelfarePanel silently stops these delayed steps.
            Invoke("CloseAD", 3f);
            AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
        }

        //关闭插屛广告
        public void CloseAD()
        {
            m_WelfarePanel.gameObject.SetActive(true);
            m_ShipPanel.gameObject.SetActive(false);
            m_OpenBtn.gameObject.SetActive(false);
            // The sequence hides both panels, shows the welfare panel 3 seconds later, then
            // returns to the ship panel 2 seconds after that.
            Invoke("OpenShipWelfarePanel", 2f);
        }

        //打开星舰加速功能页面
        public void OpenShipWelfarePanel()
        {
            m_WelfarePanel.gameObject.SetActive(false);
            m_ShipPanel.gameObject.SetActive(true);
            m_HeiDongEffect.SetActive(false);

            m_AddShipId = m_SynthesisUI.GetShipId();
            Spaceship data = m_SynthesisUI.GetSpaceShipDataByID(m_AddShipId);

            //加成
            int jiacheng = 0;
            string jiachengKey = "JiaCheng";
            UIManager.Instance.GetJiachengTime();
            if (PlayerPrefs.HasKey(jiachengKey))
            {
                jiacheng = PlayerPrefs.GetInt(jiachengKey, jiacheng);
            }

            //设置加速数量
            m_AddMoney = m_SynthesisUI.GetSpeedMoneyNum() * 30 * (1 + jiacheng * 0.01f);

            // The money reward is set before this check, so a missing ship still leaves a coin
            // payout ready.
            if (data == null)
            {
                return;
            }

            // Quality is used as a 1-based index into the quality sprite list.
            m_ChangeImage.sprite = m_SynthesisUI.m_ShipQualityList[data.Quality - 1];
            //星舰相关改动
            m_SpImage.sprite = m_SynthesisUI.LoadSprite(data.Id);
            m_SpMoney.text = UIManager.Instance.GetNumberString(m_AddMoney);
            // The ship's Name field is parsed as an integer language id, and text 125 is appended
            // to it.
            m_SpName.text = SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(int.Parse(data.Name)) + SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(125);

        }
        //---------------------------Override-------------------------------//
        public override void OnRefresh(object userData)
        {
            base.OnRefresh(userData);

            SetReceiveData();
            SetJiachengData();
            OpenShipWelfarePanel();
        }
        public override void OnClose()
        {
            base.OnClose();
        }

        //隐藏
        public void OnHide()
        {
            // This deactivates the object directly, without calling UIManager. The form stays
            // registered, so OpenUIForm takes the refresh path and reactivates it, and UIManager
            // keeps calling OnUpdate while it is hidden.
            gameObject.SetActive(false);
            //设置福利特效
            m_SynthesisUI.SetWelfareBtnEffect(true);
            //设置星球池优先级
            m_SynthesisUI.SortingOrder(2);
        }

        //---------------------------更新挂载控制奖励倒计时刷新-----------------------------//
        public override void OnUpdate()
        {
            base.OnUpdate();
            m_ElapseSeconds += Time.deltaTime;
            // UIManager calls this from FixedUpdate, so deltaTime is the fixed step. Subtracting 1
            // keeps the remainder, so the countdown runs about once per second of accumulated
            // time.
            if (m_ElapseSeconds >= 1)
            {
                m_ElapseSeconds -= 1;
                RefreshReceiveTime();
            }

        }

        public override void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
        {
            base.OnDepthChanged(uiGroupDepth, depthInUIGroup);
        }

        public long DateTimeToStamp(DateTime now)
        {
            DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Gives the same result as UIManager.DateTimeToStampByS: whole seconds since the Unix
            // epoch, measured in local time.
            return (long)((now - startTime).TotalSeconds);
        }

    }
}
