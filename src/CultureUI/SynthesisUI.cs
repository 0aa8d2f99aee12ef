/*
 * Runs the upgrade screen shown between battles. It loads the ship, planet and develop tables from
 * JsonManager and reads saved progress from PlayerPrefs, then drives the ship list, five attribute
 * upgrade buttons, money income, the offline reward and the timed double-income reward. OnInit
 * caches scene objects and settings once. OnOpen then builds the ship list, planet income and
 * attribute data in a fixed order, and OnUpdate adds income and re-checks the red points and
 * double timer once per second. State shared across methods includes m_Money (saved as "MyMoney"),
 * per-minute income m_SpeedMoney with its bonus fraction m_SpeedPer, the selected attribute index
 * m_AttributeId, and DOTween sequences that are built once and then restarted or paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Collections.Generic;
using ConfigModel;

/// <summary>
/// 合成界面
/// </summary>
namespace CultureUI
{
	/// <summary>
	/// A UI form. The Inspector fields must be assigned in the prefab, and several lists must hold
	/// at least five entries, one per attribute button, because the loops index them 0 to 4.
	/// </summary>
	public class SynthesisUI : UIForm
	{
		[SerializeField]
		private Text m_LevelNum;
		[SerializeField]
		private Text m_MoneyTxt;
		[SerializeField]
		private Text m_SpeedTxt;
		[SerializeField]
		private Text m_AttributeTxt;
		[SerializeField]
		private Text m_AttributeName;
		[SerializeField]
		private Text m_AttributeTxtLevel;
		[SerializeField]
		private Text m_AttributeNameLevel;
		[SerializeField]
		private Text m_NeedMoneyTxt;
		[SerializeField]
		private Image m_StartBtnText;
		[SerializeField]
		private Text m_PlaneNumText;
		[SerializeField]
		private Text m_LeftTimeText;
		[SerializeField]
		private Text m_DoubleLeftTimeText;
		[SerializeField]
		private Button m_SettingBtn;
		[SerializeField]
		private Button m_WelfareBtn;
		[SerializeField]
		private Button m_StartBtn;
		[SerializeField]
		private Button m_ChangeBtn;
		[SerializeField]
		private Button m_LevelUpBtn;
		[SerializeField]
		private Image m_LevelUpImg;
		[SerializeField]
		private Button m_LockWelfareBtn;
		[SerializeField]
		private Button m_DoubleBtn;
		[SerializeField]
		private Button m_LockDoubleBtn;
		[SerializeField]
		private GameObject m_Item;
		[SerializeField]
		private Image m_BtnImage;
		[SerializeField]
		private Image m_LockBtnImage;
		[SerializeField]
		private Text m_BtnLevelUpText;
		[SerializeField]
		private Text m_OfflineMoneyTxt;
		[SerializeField]
		private Text m_ThreeMoney;
		[SerializeField]
		private Text m_MessageText;
		[SerializeField]
		private Scrollbar m_Scrollbar;
		[SerializeField]
		private ParticleSystem m_LevelUpEffect;
		[SerializeField]
		private GameObject m_PlaneRedPoint;
		[SerializeField]
		private GameObject m_ChangeAnimation;
		[SerializeField]
		private GameObject m_LevelUpAnimation;
		[SerializeField]
		private GameObject m_AinmationImage;
		[SerializeField]
		private GameObject m_WelfareEffect;
		[SerializeField]
		private GameObject m_DoubleEffect;
		[SerializeField]
		private GameObject m_ThreeGetBtn;
		[SerializeField]
		private GameObject m_RecieveBtn;
		[SerializeField]
		private Image m_UpImg;
		[SerializeField]
		private List<Button> m_AttributeList;
		[SerializeField]
		private List<GameObject> m_AttributeAnimationList;
		[SerializeField]
		private List<GameObject> m_MoneyAnimationList;
		/// <summary>
		/// Found by path in OnInit, so the prefab hierarchy names must match those paths.
		/// </summary>
		private GameObject m_BackPanel;
		private GameObject m_ChangePanel;
		private GameObject m_ScrollContent;
		private GameObject m_OfflinePanel;
		/// <summary>
		/// Level id last seen by OnUpdate; a difference from LevelModel's current id triggers the
		/// level-change refresh.
		/// </summary>
		private int m_CurTotalLevelId;

		/// <summary>
		/// Index 0–4 of the selected attribute button. It starts at -1 in InitData so the first
		/// OnClickAttributeBtn call is not skipped by its same-id early return.
		/// </summary>
		private int m_AttributeId;
		/// <summary>
		/// Current money, kept in step with the "MyMoney" key by RefreshMyMoney.
		/// </summary>
		private float m_Money;
		/// <summary>
		/// Frame time accumulator; OnUpdate runs its income tick each time this reaches one second.
		/// </summary>
		private float m_ElapseSeconds;
		/// <summary>
		/// Income per minute before the bonus. Planet purchases add to it, and OnUpdate credits one
		/// sixtieth of the boosted value each second.
		/// </summary>
		public float m_SpeedMoney;
		/// <summary>
		/// Income bonus as a fraction taken from the fifth attribute's percent parameter; "15"
		/// becomes 0.15, which multiplies income by 1.15.
		/// </summary>
		public float m_SpeedPer;

		/// <summary>
		/// Zero-based list index of the ship in use, used by SetScrollContentPos.
		/// </summary>
		private int m_UseId;
		private int m_PlaneNum;
		/// <summary>
		/// Height of one ship row, captured from the in-use item so the scroll offset can be
		/// computed.
		/// </summary>
		private float m_ItemHeight;

		private bool m_CanReceive;
		private bool m_CanDouble;
		/// <summary>
		/// Welfare countdown seconds; -1 means no countdown, and RefreshReceiveTime only ticks
		/// while this is 0 or more.
		/// </summary>
		private float m_LeftTime;
		/// <summary>
		/// Holds the time returned by UIManager.GetDoubleTime. While the boost is active,
		/// SetDoubleData turns it into the remaining seconds, which RefreshDoubleTime counts down.
		/// </summary>
		private float m_DoubleLeftTime;
		private float m_OfflineMoneyNum;

		/// <summary>
		/// Durations in seconds: 1200 for the welfare timer, 300 for the double boost, and 600 more
		/// of cooldown after the boost.
		/// </summary>
		private int m_LeftAllTime = 20 * 60;
		private int m_DoubleLeftAllTime = 5 * 60;
		private int m_DoubleAfterAllTime = 10 * 60;

		/// <summary>
		/// Default unlock levels; InitUnlockLevel overwrites all five from the unlock table during
		/// InitData.
		/// </summary>
		private int m_ReceiveLevel = 3;
		private int m_DoubleLevel = 3;
		private int m_ExUnlockLevel = 4;
		private int m_ExTimeUnlockLevel = 4;
		private int m_HuoLiUnlockLevel = 5;
		private ADManager m_ADManager;
		private LevelManager m_LevelManager;
		private BattleUI m_BattleUI;


		private GameObject TimeLimitedWelfarePanel;
		private GameObject TimeLimitedWelfareFlowBtn;


		/// <summary>
		/// Ship list items keyed by ship Id. Filled once per open by InitScrollData, so a duplicate
		/// Id in the table makes Add throw.
		/// </summary>
		public Dictionary<int, PlaneItem> m_ItemMap;
		public List<AttributeData> m_AttributeDataList;
		/// <summary>
		/// Develop rows keyed by id. Attribute i starts at i*100000+1 and each level adds one, so a
		/// missing key means the attribute is past its last level.
		/// </summary>
		private Dictionary<int, Develop> m_DevelopMap;
		private List<Spaceship> m_SpaceshiList;
		private Dictionary<int, BtnImageData> m_BtnImageDataMap;

		/// <summary>
		/// Sprite cache keyed by texture name. Textures that are not found are stored as null so
		/// they are not loaded again.
		/// </summary>
		public Dictionary<string, Sprite> m_ShipImageDictionary;
		/// <summary>
		/// Id of the locked ship being collected toward; stays -1 until SetShipId finds one.
		/// </summary>
		public int m_ShipId = -1;
		public List<GameObject> m_RedPointList;
		public List<Text> m_RedPointNumList;


		public List<Sprite> m_PlanetSpriteList;

		public List<Sprite> m_ShipQualityList;


		public List<Planet> m_PlanetList;
		public bool m_IsAddPlanet = true;
		private RectTransform m_LevelUpRectTransform;
		private Sequence m_AttributeLevelSequence;
		private Sequence m_AttributeParamSequence;
		private Sequence m_LevelUpSequence;
		private Sequence m_MoneySequence;
		/// <summary>
		/// Indexed by attribute button 0–4, parallel to m_RedPointList and m_BtnImageDataMap.
		/// </summary>
		private List<Sequence> m_BtnSequenceList;
		private List<Sequence> m_RedPointSequenceList;
		private List<Sequence> m_MoneySequenceList;
		private List<MeshRenderer> m_AnimationRendererList;
		/// <summary>
		/// Starting anchored position of each coin, restored by ResetMoneyAnimation after each
		/// fly-in.
		/// </summary>
		private List<Vector2> m_MoneyPostionList;
		private StarStatisticsUI m_StarStatisticsUI;
		private RectTransform m_AttributeNameRectTransform;
		private RectTransform m_AttributeTxtRectTransform;
		private RectTransform m_AttributeTxtLevelRectTransform;
		private RectTransform m_AttributeNameLevelRectTransform;
		private RectTransform m_AinmationImageRectTransform;

		//初始化
		public override void OnInit(int serialId, int depthInUI, object userData)
		{
			// The four main buttons start visible, and the change and level-up animations start
			// hidden until red points call for them.
			base.OnInit(serialId, depthInUI, userData);
			m_CurTotalLevelId = 0;
			m_SettingBtn.gameObject.SetActive(true);
			m_WelfareBtn.gameObject.SetActive(true);
			m_StartBtn.gameObject.SetActive(true);
			m_ChangeBtn.gameObject.SetActive(true);
			m_ChangeAnimation.SetActive(false);
			m_LevelUpAnimation.SetActive(false);
			m_LevelUpEffect.Pause();

			// Gives the guide system the images it highlights for the upgrade and welfare steps.
			GuideConfig.UpgradeImg = m_LevelUpImg;
			GuideConfig.GetImg = m_WelfareBtn.image;

			m_BackPanel = transform.Find("Panel").gameObject;
			m_ADManager = GameObject.Find("ADManager").GetComponent<ADManager>();
			m_ChangePanel = transform.Find("Panel/ChangePanel").gameObject;
			m_ChangePanel.SetActive(false);
			m_ScrollContent = m_ChangePanel.transform.Find("Back/ScrollView/Viewport/Content").gameObject;
			m_OfflinePanel = transform.Find("Panel/OfflinePanelBg").gameObject;

			GameObject canvas = GameObject.Find("Canvas").gameObject;
			m_BattleUI = canvas.transform.Find("UI_Battle").GetComponent<BattleUI>();

			TimeLimitedWelfarePanel = m_BackPanel.transform.Find("TimeLimitedWelfarePanelBg").gameObject;

			TimeLimitedWelfareFlowBtn = m_BackPanel.transform.Find("TimeLimitedFlowWelfareBtn").gameObject;


			m_LevelUpRectTransform = m_LevelUpBtn.transform.GetComponent<RectTransform>();
			m_AttributeNameRectTransform = m_AttributeName.rectTransform;
			m_AttributeTxtRectTransform = m_AttributeTxt.rectTransform;
			m_AttributeTxtLevelRectTransform = m_AttributeTxtLevel.transform.GetComponent<RectTransform>();
			m_AttributeNameLevelRectTransform = m_AttributeNameLevel.transform.GetComponent<RectTransform>();
			m_AinmationImageRectTransform = m_AinmationImage.transform.GetComponent<RectTransform>();
			// Both attribute labels start at x 68. RefreshAttributePos later places the level
			// texts at 73 plus each label's width, so they sit just after the labels.
			m_AttributeNameRectTransform.anchoredPosition = new Vector2(68f, m_AttributeNameRectTransform.anchoredPosition.y);
			m_AttributeTxtRectTransform.anchoredPosition = new Vector2(68f, m_AttributeTxtRectTransform.anchoredPosition.y);


			// 音效、设备震动
			int isMusic = 1;
			// Music defaults to on when no choice is saved; vibration defaults to SettingUI's
			// current value. Any stored value above 0 counts as enabled.
			string musicKey = "IsMusic";
			if (PlayerPrefs.HasKey(musicKey))
			{
				isMusic = PlayerPrefs.GetInt(musicKey, isMusic);
			}
			SettingUI.IsMusic = isMusic > 0;
			int isVibrate = SettingUI.m_IntVibrate;
			string vibrateKey = "IsVibrate";
			if (PlayerPrefs.HasKey(vibrateKey))
			{
				isVibrate = PlayerPrefs.GetInt(vibrateKey, isVibrate);
			}
			SettingUI.IsVibrate = isVibrate > 0;

			// The first five renderers come from the attribute animations and the sixth from the
			// level-up animation. SortingOrder changes all six together: 0 when another form
			// opens, 1 over the change panel and 2 on the plain screen.
			m_AnimationRendererList = new List<MeshRenderer>();
			for (int i = 0; i < 5; i++)
			{
				m_AnimationRendererList.Add(m_AttributeAnimationList[i].GetComponent<MeshRenderer>());
				m_AnimationRendererList[i].sortingOrder = 2;
			}
			m_AnimationRendererList.Add(m_LevelUpAnimation.transform.GetChild(0).GetComponent<MeshRenderer>());
			m_AnimationRendererList[5].sortingOrder = 2;

			// Narrows the level-up glow on tall screens. At a height/width ratio of 2 the x scale
			// is 0.382, and it drops by 0.1 per unit above that; a ratio of 2.5 gives 0.332.
			float screenScale = (float)Screen.height / Screen.width;
			if (screenScale >= 2f)
			{
				float xScale = (0.382f) - (screenScale - 2f) * 0.1f;
				m_LevelUpAnimation.transform.GetChild(1).localScale = new Vector3(xScale, 0.45f, 1f);
			}

			// Registers the two ad-reward buttons with ADManager.
			m_ADManager.AddBtnList(m_ThreeGetBtn.gameObject);
			m_ADManager.AddBtnList(m_RecieveBtn.gameObject);

		}


		//打开
		public override void OnOpen(object userData)
		{
			// Each open rebuilds all list data from the tables and PlayerPrefs.
			base.OnOpen(userData);

			// Null if userData is not a LevelManager; OnClickStartBtn checks for that before
			// starting a battle.
			m_LevelManager = userData as LevelManager;

			// InitScrollData must run before InitData, because it creates m_LevelUpSequence, which
			// RefreshRedPointById uses. InitPlanetData adds planet income to m_SpeedMoney before
			// InitData computes the offline reward.
			InitScrollData();
			InitPlanetData();

			InitData();
			SetReceiveData();
			SetDoubleData();
			SettingUI.SetLanguage();
			DotManager.Instance.SDKDotRecordSend(DotManager.Login);
		}
		/// <summary>
		/// The locked double button is shown only while the boost countdown runs, so true means
		/// income is currently boosted.
		/// </summary>
		public bool IsDoubleReward()
		{
			return m_LockDoubleBtn.gameObject.activeSelf;
		}
		/// <summary>
		/// Switches both button glows and the level-up animation together. Called with false when
		/// another panel covers the screen and with true when the change panel closes.
		/// </summary>
		public void SetWelfareBtnEffect(bool isShow)
		{
			m_WelfareEffect.SetActive(isShow);
			m_DoubleEffect.SetActive(isShow);
			m_LevelUpAnimation.SetActive(isShow);
		}

		#region 奖励数据
		/// <summary>
		/// Sets the double-income buttons from the saved "CanDouble" state: 0 ready (double button
		/// shown), 1 boost running (countdown and locked button shown), 2 cooldown (both hidden
		/// until the cooldown coroutine runs). The defaults set here stay when nothing is saved and
		/// the level is high enough.
		/// </summary>
		public void SetDoubleData()
		{
			m_DoubleLeftTime = -1f;
			int state = 0;
			string key = "CanDouble";
			m_DoubleLeftTimeText.gameObject.SetActive(false);
			m_DoubleBtn.gameObject.SetActive(true);
			m_LockDoubleBtn.gameObject.SetActive(false);
			m_DoubleLeftTime = UIManager.Instance.GetDoubleTime();
			if (PlayerPrefs.HasKey(key))
			{
				state = PlayerPrefs.GetInt(key, state);
			}

			// True when a state is saved or the level is below the unlock level; otherwise the
			// defaults set above stay and state stays 0.
			if (state != 0 || SingtonTemplet<LevelModel>.Instance.CurTotalLevelId < m_DoubleLevel || PlayerPrefs.HasKey(key))
			{
				// Example: 400 seconds reported while in state 1 is at least 300, so the state
				// moves to 2. Since 400 is below 900, the coroutine restores the button 500
				// seconds later.
				if (state == 1 && SingtonTemplet<LevelModel>.Instance.CurTotalLevelId >= m_DoubleLevel)
				{
					// The boost lasts 5 minutes. After that, the state is cooldown (2) and the button
					// stays hidden until 15 minutes in total have passed.
					if (m_DoubleLeftTime >= m_DoubleLeftAllTime)
					{
						state = 2;
						PlayerPrefs.SetInt(key, state);
						m_DoubleLeftTimeText.gameObject.SetActive(false);

						// A value of exactly 900 matches neither branch, so the buttons keep the
						// defaults set at the top, with the double button visible.
						if (m_DoubleLeftTime > m_DoubleLeftAllTime + m_DoubleAfterAllTime)
						{
							m_DoubleBtn.gameObject.SetActive(true);
							m_LockDoubleBtn.gameObject.SetActive(false);
						}
						else if (m_DoubleLeftTime < m_DoubleLeftAllTime + m_DoubleAfterAllTime)
						{
							float loadTime = (m_DoubleLeftAllTime + m_DoubleAfterAllTime) - m_DoubleLeftTime;
							StartCoroutine(SetDoubleAfterTime(loadTime));
							m_DoubleBtn.gameObject.SetActive(false);
							m_LockDoubleBtn.gameObject.SetActive(false);
						}
					}
					else
					{
						// Turns elapsed time into remaining time for the countdown. For example
						// 120 elapsed gives 180 remaining, shown as "03:00".
						m_DoubleLeftTime = m_DoubleLeftAllTime - m_DoubleLeftTime;
						m_DoubleLeftTimeText.gameObject.SetActive(true);
						int minutes = (int)(m_DoubleLeftTime / 60);
						int seconds = (int)(m_DoubleLeftTime % 60);
						m_DoubleLeftTimeText.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);
						m_DoubleBtn.gameObject.SetActive(false);
						m_LockDoubleBtn.gameObject.SetActive(true);
					}
				}
				else if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId < m_DoubleLevel)
				{
					// Below the unlock level both buttons stay hidden and m_CanDouble ends false.
					state = 0;
					m_DoubleBtn.gameObject.SetActive(false);
					m_LockDoubleBtn.gameObject.SetActive(false);
				}
				else if (state == 2)
				{
					// Cooldown already saved: show the double button once 900 seconds have passed,
					// or schedule its return for the rest of the cooldown.
					if (m_DoubleLeftTime > m_DoubleLeftAllTime + m_DoubleAfterAllTime)
					{
						m_DoubleBtn.gameObject.SetActive(true);
						m_LockDoubleBtn.gameObject.SetActive(false);
					}
					else if (m_DoubleLeftTime < m_DoubleLeftAllTime + m_DoubleAfterAllTime)
					{
						float loadTime = (m_DoubleLeftAllTime + m_DoubleAfterAllTime) - m_DoubleLeftTime;
						StartCoroutine(SetDoubleAfterTime(loadTime));
						m_DoubleBtn.gameObject.SetActive(false);
						m_LockDoubleBtn.gameObject.SetActive(false);
					}
				}
			}

			// Any nonzero state, running or cooling down, counts as m_CanDouble.
			m_CanDouble = state > 0 ? true : false;
		}

		/// <summary>
		/// Saves the start time as a seconds-based stamp string and state 1, then re-runs
		/// SetDoubleData so the buttons and countdown match the new state.
		/// </summary>
		public void SetDoubleTime()
		{
			DateTime nowTime = DateTime.Now;
			long time = UIManager.Instance.DateTimeToStampByS(nowTime);
			PlayerPrefs.SetString("DoubleTimeStamp", time.ToString());
			PlayerPrefs.SetInt("CanDouble", 1);
			SetDoubleData();
		}
		/// <summary>
		/// Waits out the rest of the cooldown, then makes the double reward available again.
		/// </summary>
		IEnumerator<WaitForSeconds> SetDoubleAfterTime(float time)
		{
			yield return new WaitForSeconds(time);
			SetDoubleAfterData();
		}
		/// <summary>
		/// Waits the given seconds, then asks the ADManager found in the scene to load a rewarded
		/// ad.
		/// </summary>
		IEnumerator<WaitForSeconds> SetLoadAd(float time)
		{
			yield return new WaitForSeconds(time);
			GameObject.Find("ADManager").GetComponent<ADManager>().LoadRewardAd();

		}
		/// <summary>
		/// Ends the cooldown: saves state 0 and shows the double button. The locked button is left
		/// as it is.
		/// </summary>
		public void SetDoubleAfterData()
		{
			PlayerPrefs.SetInt("CanDouble", 0);
			m_DoubleBtn.gameObject.SetActive(true);
			m_DoubleLeftTimeText.gameObject.SetActive(false);
			m_DoubleLeftTimeText.gameObject.SetActive(false);
		}
		/// <summary>
		/// Reads the saved "CanReceive" flag into m_CanReceive. The welfare button is shown only
		/// once the level reaches m_ReceiveLevel. Resetting m_LeftTime to -1 stops
		/// RefreshReceiveTime's countdown.
		/// </summary>
		public void SetReceiveData()
		{
			m_LeftTime = -1f;
			int state = 0;
			string key = "CanReceive";
			m_LeftTimeText.gameObject.SetActive(false);
			m_WelfareBtn.gameObject.SetActive(true);
			m_LockWelfareBtn.gameObject.SetActive(false);
			if (PlayerPrefs.HasKey(key))
			{
				state = PlayerPrefs.GetInt(key, state);
			}

			// Whatever was set above, the welfare button's visibility depends only on the level.
			m_WelfareBtn.gameObject.SetActive(false);
			if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId >= m_ReceiveLevel)
			{
				m_WelfareBtn.gameObject.SetActive(true);
			}

			m_CanReceive = state > 0 ? true : false;
		}

		/// <summary>
		/// One-second tick for the welfare countdown. At zero it saves "CanReceive" as 1 and
		/// re-runs SetReceiveData, which sets m_LeftTime back to -1 and stops the tick.
		/// </summary>
		public void RefreshReceiveTime()
		{
			if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId >= m_ReceiveLevel)
			{
				if (m_LeftTime >= 0f && PlayerPrefs.HasKey("CanReceive"))
				{
					if (m_LeftTime == 0)
					{
						PlayerPrefs.SetInt("CanReceive", 1);
						SetReceiveData();
					}
					else
					{
						// Example: 125 becomes 124, shown as "02:04".
						m_LeftTime -= 1;
						int minutes = (int)(m_LeftTime / 60);
						int seconds = (int)(m_LeftTime % 60);
						m_LeftTimeText.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);
					}
				}
			}
		}
		/// <summary>
		/// Called from OnUpdate once per second. It acts only while the boost is running (saved
		/// state 1) and the level has unlocked doubling.
		/// </summary>
		public void RefreshDoubleTime()
		{
			if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId >= m_DoubleLevel)
			{
				if (m_DoubleLeftTime >= 0f && PlayerPrefs.HasKey("CanDouble") && PlayerPrefs.GetInt("CanDouble") == 1)
				{
					// When the countdown hits zero, state 2 is saved and SetDoubleData switches
					// the screen to the cooldown layout.
					if (m_DoubleLeftTime == 0)
					{
						PlayerPrefs.SetInt("CanDouble", 2);
						SetDoubleData();
					}
					else
					{
						// Example: 61 becomes 60, shown as "01:00".
						m_DoubleLeftTime -= 1;
						int minutes = (int)(m_DoubleLeftTime / 60);
						int seconds = (int)(m_DoubleLeftTime % 60);
						m_DoubleLeftTimeText.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);
					}
				}
			}

		}

		# endregion

		#region 行星数据
		public void InitPlanetData()
		{

			// Adds income for every unlocked planet owned, on top of whatever m_SpeedMoney already
			// holds. Owning 3 of a planet with weight 2 adds 6 per minute. Locked planets add
			// nothing even if a count is saved.
			int curTotalLevelId = SingtonTemplet<LevelModel>.Instance.CurTotalLevelId;
			m_PlanetList = new List<Planet>();
			m_PlanetList = SingtonTemplet<JsonManager>.Instance.DeserializeJsonToList<PlanetModelInfo, Planet>();
			for (int i = 0; i < m_PlanetList.Count; i++)
			{
				int id = m_PlanetList[i].Id;
				int num = 0;
				string key = "MyPlanetNum_" + id;
				if (curTotalLevelId >= m_PlanetList[i].Unlocklevel)
				{
					if (PlayerPrefs.HasKey(key))
					{
						num = PlayerPrefs.GetInt(key, num);
					}
					m_SpeedMoney += num * m_PlanetList[i].Moneyweight;
				}

			}
		}

		# endregion

		#region 飞机数据
		//初始列表
		public void InitScrollData()
		{
			// Builds one list item per ship from the table. Each item's owned count, unlocked flag
			// and in-use flag come from PlayerPrefs keys ending in the ship Id, and items are
			// parented under the change panel's scroll content.
			m_PlaneNum = 0;
			m_RedPointNumList = new List<Text>();
			m_ShipImageDictionary = new Dictionary<string, Sprite>();
			m_ItemMap = new Dictionary<int, PlaneItem>();
			m_SpaceshiList = new List<Spaceship>();
			m_SpaceshiList = SingtonTemplet<JsonManager>.Instance.DeserializeJsonToList<SpaceshipModelInfo, Spaceship>();


			for (int i = 0; i < m_SpaceshiList.Count; i++)
			{
				GameObject itemClone = Instantiate(m_Item);
				int id = m_SpaceshiList[i].Id;
				int num = 0;
				string numKey = "MyShipNum_" + id;
				if (PlayerPrefs.HasKey(numKey))
				{
					num = PlayerPrefs.GetInt(numKey, num);
				}

				int isUnlock = 0;
				string isUnlockKey = "IsUnlock_" + id;
				if (PlayerPrefs.HasKey(isUnlockKey))
				{
					isUnlock = PlayerPrefs.GetInt(isUnlockKey, isUnlock);
				}

				int isUse = 0;
				string isUseKey = "IsUse_" + id;
				if (PlayerPrefs.HasKey(isUseKey))
				{
					isUse = PlayerPrefs.GetInt(isUseKey, isUse);
				}
				if (isUnlock > 0)
				{
					m_PlaneNum++;
				}

				PlaneItemData item = new PlaneItemData(id, num, isUnlock > 0, isUse > 0, m_SpaceshiList[i]);

				RectTransform rect = itemClone.transform.GetComponent<RectTransform>();
				PlaneItem planeItem = itemClone.transform.GetComponent<PlaneItem>();
				planeItem.InitData(item, this);
				itemClone.transform.SetParent(m_ScrollContent.transform);
				// SetParent keeps the world scale by default, so the local scale is reset to 1 to
				// match the layout.
				rect.localScale = new Vector3(1f, 1f, 1f);
				itemClone.SetActive(true);
				// m_UseId stores the list index, not the Id. The row height is taken from this
				// item for SetScrollContentPos.
				if (isUse == 1)
				{
					m_UseId = i;
					m_ItemHeight = rect.sizeDelta.y;
				}
				m_ItemMap.Add(id, planeItem);
			}

			// A first launch unlocks plane 1 before the plane to collect is chosen among the locked ones.
			InitUsingName();
			SetShipId();
			SetPlaneRedPoint();
			// Loads the weapon model named by the saved "UseName".
			SingtonTemplet<WeaponModel>.Instance.GetWeaponModel(GetUsingName());
			StartTextAnimation();
			LevelUpBtntAnimation();
			// Shows unlocked over total ships, for example "3/10".
			m_PlaneNumText.text = m_PlaneNum + "/" + m_SpaceshiList.Count;
		}

		public void StartTextAnimation()
		{
			// Endless loop: over 1 second the start text grows to 1.2x while fading in to full
			// alpha, then shrinks back while fading to half. The sequence is not stored, so
			// nothing here pauses it.
			float time = 1f;
			float maxScale = 1.2f;
			Ease ease = Ease.InOutSine;
			Sequence sequence = DOTween.Sequence();
			m_StartBtnText.color = new Color(255, 255, 255, 0.5f);
			Tweener tweener1 = m_StartBtnText.rectTransform.DOScale(maxScale, time).SetEase(ease);
			Tweener tweener2 = m_StartBtnText.DOFade(1f, time).SetEase(ease);
			Tweener tweener3 = m_StartBtnText.rectTransform.DOScale(1f, time).SetEase(ease);
			Tweener tweener4 = m_StartBtnText.DOFade(0.5f, time).SetEase(ease);

			sequence.Append(tweener1);
			sequence.Join(tweener2);

			sequence.Append(tweener3);
			sequence.Join(tweener4);

			sequence.SetLoops(-1);
		}
		public void LevelUpBtntAnimation()
		{
			// Builds the level-up button pulse: up to 1.05x and back, 0.3 seconds each, then a 2
			// second rest, looping. It is created paused; RefreshRedPointById starts it when the
			// selected attribute is affordable.
			float time = 0.3f;
			float maxScale = 1.05f;
			Ease ease = Ease.InOutSine;
			m_LevelUpSequence = DOTween.Sequence();
			m_LevelUpRectTransform = m_LevelUpBtn.transform.GetComponent<RectTransform>();
			Tweener tweener1 = m_LevelUpRectTransform.DOScale(maxScale, time).SetEase(ease);
			Tweener tweener2 = m_LevelUpRectTransform.DOScale(1f, time).SetEase(ease);

			m_LevelUpSequence.Append(tweener1);
			m_LevelUpSequence.Append(tweener2);
			m_LevelUpSequence.AppendInterval(2);

			m_LevelUpSequence.SetLoops(-1);
			m_LevelUpSequence.Pause();
		}

		public void AttributeLevelAnimation()
		{
			// Enlarges the level text to 1.5x over 0.3 seconds, and the completion callback
			// shrinks it back.
			float time = 0.3f;
			float maxScale = 1.5f;
			Ease ease = Ease.InOutSine;
			Tweener tweener1 = m_AttributeNameLevelRectTransform.DOScale(maxScale, time).SetEase(ease);
			tweener1.onComplete = AfterAttributeLevelAnimation;
		}
		public void AfterAttributeLevelAnimation()
		{
			// Second half of the level-text pop started by AttributeLevelAnimation.
			float time = 0.3f;
			Ease ease = Ease.InOutSine;
			m_AttributeNameLevelRectTransform.DOScale(1f, time).SetEase(ease);
		}

		public void AttributeParamAnimation()
		{
			float time = 0.3f;
			float maxScale = 1.5f;
			Ease ease = Ease.InOutSine;
			Tweener tweener1 = m_AttributeTxtLevelRectTransform.DOScale(maxScale, time).SetEase(ease);
			tweener1.onComplete = AfterAttributeParamAnimation;
		}
		public void AfterAttributeParamAnimation()
		{
			float time = 0.3f;
			Ease ease = Ease.InOutSine;
			m_AttributeTxtLevelRectTransform.DOScale(1f, time).SetEase(ease);
		}

		//初始化正在使用的名称
		public void InitUsingName()
		{
			// Runs only on a first launch, when no "UseName" is saved. Ship Id 1 must be in
			// m_ItemMap, or the lookup throws.
			string nameKey = "UseName";
			string name = "";
			if (!PlayerPrefs.HasKey(nameKey))
			{
				PlaneItem item = m_ItemMap[1];
				item.IsUnlock(true);
				item.IsUse(true);
				name = PlayerPrefs.GetString(nameKey, name);
			}
		}
		//设置滚动后的位置
		public void SetScrollContentPos()
		{
			// Picks the row to scroll to: one above the in-use row (at least 0), or two above when
			// the last row is in use. With 10 ships, index 4 gives 3, index 0 gives 0 and index 9
			// gives 7.
			int id = m_UseId - 1 < 0 ? 0 : m_UseId - 1;
			id = m_UseId == m_SpaceshiList.Count - 1 ? m_UseId - 2 : id;


			// The offset adds 30 per row on top of the row height, for example 3 rows of 150 give
			// 3*150 + 90 = 540.
			Vector2 pos = m_ScrollContent.transform.GetComponent<RectTransform>().anchoredPosition;
			m_ScrollContent.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(pos.x, m_ItemHeight * id + 30 * id);
		}
		//设置显示飞机红点
		public void SetPlaneRedPoint()
		{
			// Shows the change-button red point and animation if any item reports its unlock
			// button as showing; returns at the first such item.
			m_PlaneRedPoint.SetActive(false);
			m_ChangeAnimation.SetActive(false);
			foreach (var item in m_ItemMap)
			{
				if (item.Value.IsUnlockBtnShow())
				{
					m_PlaneRedPoint.SetActive(true);
					m_ChangeAnimation.SetActive(true);
					return;
				}
			}
		}
		//获得正在学习的飞机数据
		public Spaceship GetSpaceShipData()
		{
			// Returns the ship being collected. If m_ShipId matches no ship (for example -1 when
			// none qualified), it falls back to the last ship. An empty list throws.
			for (int i = 0; i < m_SpaceshiList.Count; i++)
			{
				if (m_SpaceshiList[i].Id == m_ShipId)
				{
					return m_SpaceshiList[i];
				}
			}
			return m_SpaceshiList[m_SpaceshiList.Count - 1];
		}
		//通过ID获得飞机数据
		public Spaceship GetSpaceShipDataByID(int id)
		{
			// Returns null when no ship has this Id.
			for (int i = 0; i < m_SpaceshiList.Count; i++)
			{
				if (m_SpaceshiList[i].Id == id)
				{
					return m_SpaceshiList[i];
				}
			}
			return null;
		}
		//获得正在学习的飞机所需数量
		public int GetNeedShipNum()
		{
			// Same lookup and last-ship fallback as GetSpaceShipData, returning only the piece
			// count needed.
			for (int i = 0; i < m_SpaceshiList.Count; i++)
			{
				if (m_SpaceshiList[i].Id == m_ShipId)
				{
					return m_SpaceshiList[i].Needpiece;
				}
			}
			return m_SpaceshiList[m_SpaceshiList.Count - 1].Needpiece;
		}
		//获得正在学习的飞机已经拥有的数量
		public int GetMyShipNum()
		{
			// Returns 0 when no count is saved for the current target ship.
			int num = 0;
			string key = "MyShipNum_" + m_ShipId;
			if (PlayerPrefs.HasKey(key))
			{
				num = PlayerPrefs.GetInt(key, num);
			}
			return num;
		}
		public void ResetAttributeId()
		{
			// Saves every attribute back to its first level: 100001, 200001, up to 500001 under
			// AttributeId_0 to AttributeId_4. In-memory data is not reloaded here.
			for (int i = 1; i <= 5; i++)
			{
				int id = i * 100000 + 1;
				string key = "AttributeId_" + (i - 1);
				PlayerPrefs.SetInt(key, id);
			}
		}

		public void SetShipId()
		{
			// Picks the first locked ship still short of its needed pieces, in dictionary
			// enumeration order. If none qualifies, m_ShipId keeps its previous value.
			foreach (var item in m_ItemMap)
			{
				PlaneItemData itemData = item.Value.m_PlaneItemData;
				if (!itemData.IsUnlock)
				{
					if (itemData.MyNum < itemData.NeedNum)
					{
						m_ShipId = item.Key;
						return;
					}
				}
			}
		}
		//切换显示的飞机
		public void SetUsingPlane(int id)
		{
			// Converts the Id to a zero-based index, which matches InitScrollData's list index
			// when Ids run 1, 2, 3 in table order. Every other item is cleared from use, and the
			// weapon model is reloaded from the saved "UseName".
			m_UseId = id - 1;
			foreach (var item in m_ItemMap)
			{
				if (item.Key != id)
				{
					item.Value.IsUse(false);
				}
			}
			SingtonTemplet<WeaponModel>.Instance.GetWeaponModel(GetUsingName());
		}
		//获得正在使用的飞机数据（未存储时为1号飞机）
		public Spaceship GetUsingSpaceShipData()
		{
			// Returns null if the saved Id is not in the ship table.
			return GetSpaceShipDataByID(PlayerPrefs.GetInt("UseID", 1));
		}
		//获得正在使用的飞机名称
		public string GetUsingName()
		{
			return PlayerPrefs.GetString("UseName", "");
		}


		//获得正在学习的飞机编号
		public int GetShipId()
		{
			return m_ShipId;
		}
		#endregion
		#region 图片加载
		public Sprite LoadSprite(int shipId)
		{
			// Returns null for an unknown ship, otherwise the sprite named by its piece picture.
			if (!m_ItemMap.ContainsKey(shipId)) return null;
			PlaneItemData itemData = m_ItemMap[shipId].m_PlaneItemData;
			return LoadSprite(itemData.Piecepicture);
		}
		//加载头像
		public Sprite LoadSprite(string name)
		{
			// Loads on the first request only. A missing texture yields a cached null.
			if (!m_ShipImageDictionary.ContainsKey(name))
				LoadImage(name);
			return m_ShipImageDictionary[name];
		}
		//加载图片
		public void LoadImage(string name)
		{
			// Loads from Resources under "Textures/" and wraps the whole texture in a sprite with
			// a centered pivot. Add throws for a name already cached, which LoadSprite's check
			// prevents.
			Texture2D texture = Resources.Load("Textures/" + name) as Texture2D;
			if (texture == null)
			{
				m_ShipImageDictionary.Add(name, null);
				return;
			}
			Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			m_ShipImageDictionary.Add(name, sprite);
		}
		#endregion

		#region 显示、隐藏
		public void ShowSynthesisUI(bool isShow)
		{
			// Hides or shows the main panel and its money, settings and coin-target parts
			// together.
			m_BackPanel.SetActive(isShow);
			m_SettingBtn.gameObject.SetActive(isShow);
			m_MoneyTxt.gameObject.SetActive(isShow);
			m_AinmationImage.gameObject.SetActive(isShow);
			// On showing after a level above 1, one planet is awarded per entry in the previous
			// level's level list. The planet id is the part after the first '_' in Starmodel, so
			// "abc_3" adds one of planet 3.
			if (isShow && SingtonTemplet<LevelModel>.Instance.CurTotalLevelId > 1 && m_IsAddPlanet)
			{
				List<Level> list = SingtonTemplet<JsonManager>.Instance.GetLevelCount(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId - 1);
				for (int i = 0; i < list.Count; i++)
				{
					string[] dataArr = list[i].Starmodel.Split('_');
					AddPlanet(int.Parse(dataArr[1]), 1);
				}
			}

			// Always re-armed, so a caller that sets m_IsAddPlanet to false skips the award only
			// once.
			m_IsAddPlanet = true;
			m_LevelUpEffect.Stop();
			if (isShow)
			{
				// Selects the first attribute with a visible red point. OnClickAttributeBtn
				// ignores the call if it is already selected.
				for (int i = 0; i < m_RedPointList.Count; i++)
				{
					if (m_RedPointList[i].activeSelf)
					{
						OnClickAttributeBtn(i);
						break;
					}
				}
			}
		}

		#endregion

		public void InitData()
		{
			// Builds the five attribute entries from saved develop ids, then sets up selection,
			// money, income, the offline reward and the animations in dependent order.
			m_AttributeId = -1;
			List<Develop> developItems = SingtonTemplet<JsonManager>.Instance.DeserializeJsonToList<DevelopModelInfo, Develop>();
			SingtonTemplet<JsonManager>.Instance.DeserializeJsonToList(developItems, out m_DevelopMap);
			m_AttributeDataList = new List<AttributeData>();
			m_BtnImageDataMap = new Dictionary<int, BtnImageData>();
			//生成属性数据
			for (int i = 1; i <= 5; i++)
			{
				// Attribute i defaults to its first level id, for example i = 2 gives 200001. A
				// saved id replaces it.
				int id = i * 100000 + 1;
				string key = "AttributeId_" + (i - 1);
				if (PlayerPrefs.HasKey(key))
				{
					id = PlayerPrefs.GetInt(key, id);
				}
				Develop data = null;
				if (m_DevelopMap != null && m_DevelopMap.ContainsKey(id))
				{
					data = m_DevelopMap[id];
				}
				// A saved id past the last level is missing from the map, so the previous level's
				// row supplies the display data. The entry keeps the past-last id, and later
				// ContainsKey checks read it as maxed. The indexer throws if id-1 is missing too.
				if (data == null)
				{
					data = m_DevelopMap[id - 1];
				}
				if (data != null)
				{
					// The fifth attribute's bonus comes from the level below the current id,
					// because each id names the next level to buy. Id 500004 uses 500003's
					// parameter, while the first level gives a 0 bonus.
					if (i == 5)
					{
						if (id == i * 100000 + 1)
						{
							m_SpeedPer = 0;
						}
						else
						{
							Develop lastData = m_DevelopMap[id - 1];
							m_SpeedPer = float.Parse(lastData.Parameter) * 0.01f;
						}
					}
					AttributeData attribute = new AttributeData(id, data.Costmoney, data.Messege, data.Lvmessege, data.Parameter);
					m_AttributeDataList.Add(attribute);
					//按钮
					Button btn = m_AttributeList[i - 1];
					//act_done图标
					BtnImageData btnImageData = new BtnImageData(btn.transform.GetChild(1).gameObject, btn.transform.GetChild(2).gameObject, btn.transform.GetChild(4).gameObject, btn.transform.GetChild(3).gameObject);
					// The button's child order is fixed here; UpImage and LockImage are later read
					// for pulses and the locked check.
					m_BtnImageDataMap.Add(i - 1, btnImageData);

				}
			}

			// Unlock levels, button pulses and red-point pulses must exist before
			// OnClickAttributeBtn, because selection refreshes lock images and red points. Below
			// m_HuoLiUnlockLevel attribute 0 is locked, so attribute 1 is selected instead.
			InitUnlockLevel();
			InitBtnSequence();
			InitRedPointSequence();
			if (SingtonTemplet<LevelModel>.Instance.CurTotalLevelId < m_HuoLiUnlockLevel)
			{
				OnClickAttributeBtn(1);
			}
			else
			{
				OnClickAttributeBtn(0);
			}
			m_LevelNum.text = "LEVEL " + SingtonTemplet<LevelModel>.Instance.CurTotalLevelId;
			m_CurTotalLevelId = SingtonTemplet<LevelModel>.Instance.CurTotalLevelId;
			//初始化金钱
			InitMoney();
			//初始化每秒金额
			InitSpeedMoney();
			//计算离线金额
			OfflineMoney();

			// The badge text references and the red points are refreshed after money is loaded so
			// the counts reflect saved money.
			InitRedPointNumList();
			RefreshRedPoint();
			RefreshAttributeBuyBtn();
			InitMoneySequence();

		}
		public void InitUnlockLevel()
		{
			// Unlock table rows 1 to 5 set the thresholds for attribute 0, attribute 2, attribute
			// 3, the welfare button and the double reward.
			m_HuoLiUnlockLevel = SingtonTemplet<JsonManager>.Instance.GetUnLockData(1).Unlock_Level;
			m_ExUnlockLevel = SingtonTemplet<JsonManager>.Instance.GetUnLockData(2).Unlock_Level;
			m_ExTimeUnlockLevel = SingtonTemplet<JsonManager>.Instance.GetUnLockData(3).Unlock_Level;
			m_ReceiveLevel = SingtonTemplet<JsonManager>.Instance.GetUnLockData(4).Unlock_Level;
			m_DoubleLevel = SingtonTemplet<JsonManager>.Instance.GetUnLockData(5).Unlock_Level;
		}
		public void InitBtnSequence()
		{
			// Builds one paused, looping pulse per attribute's up arrow: y scale up to 1.2 and
			// back in 0.1 seconds each, then a 2 second rest.
			float time = 0.1f;
			float waitTime = 2f;
			float maxScale = 1.2f;
			Ease ease = Ease.InOutSine;
			m_BtnSequenceList = new List<Sequence>();
			for (int i = 0; i < 5; i++)
			{
				Sequence sequence = DOTween.Sequence();
				RectTransform rect = m_BtnImageDataMap[i].UpImage.GetComponent<RectTransform>();
				Tweener tweener1 = rect.DOScaleY(maxScale, time).SetEase(ease);
				Tweener tweener2 = rect.DOScaleY(1f, time).SetEase(ease);

				// Staggers the buttons by 0.05 seconds each, so button 4 starts 0.2 seconds after
				// button 0.
				sequence.AppendInterval(i * 0.05f);
				sequence.Append(tweener1);
				sequence.Append(tweener2);
				sequence.AppendInterval(waitTime);
				sequence.SetLoops(-1);
				sequence.Pause();
				// A separate 2 second rotation tween started at once; it is not part of the stored
				// sequence.
				Vector3 rotation = new Vector3(0.0f, 0.0f, 360f);
				rect.DORotate(rotation, 2.0f);
				m_BtnSequenceList.Add(sequence);
			}
		}

		public void InitMoneySequence()
		{
			// Builds a paused, looping spin for each coin, saves each coin's start position and
			// hides it. A final sequence pulses the coin target image.
			float time = 0.1f;
			int maxRotate = 180;
			m_MoneySequenceList = new List<Sequence>();
			m_MoneyPostionList = new List<Vector2>();
			for (int i = 0; i < m_MoneyAnimationList.Count; i++)
			{

				Sequence sequence = DOTween.Sequence();
				// Each coin spins at its own random speed, taking 0.5 to 2 seconds per half turn.
				time = UnityEngine.Random.Range(0.5f, 2f);
				// Integer Range(-1, 2) returns -1, 0 or 1, and only 0 maps to -1. So about one
				// coin in three spins to -180 and the rest to +180.
				int random = UnityEngine.Random.Range(-1, 2) == 0 ? -1 : 1;
				RectTransform rect = m_MoneyAnimationList[i].transform.GetComponent<RectTransform>();
				Tweener t1 = rect.DORotate(new Vector3(0.0f, 0f, random * maxRotate), time).SetEase(Ease.Linear);
				sequence.Append(t1);
				sequence.SetLoops(-1);
				sequence.Pause();
				m_MoneyPostionList.Add(rect.anchoredPosition);
				m_MoneySequenceList.Add(sequence);
				m_MoneyAnimationList[i].SetActive(false);
			}
			// The target pulse goes to 1.6x and back to 1.3x in 0.1 seconds each, looping while
			// coins arrive.
			m_MoneySequence = DOTween.Sequence();
			Tweener t3 = m_AinmationImage.transform.DOScale(1.6f, 0.1f).SetEase(Ease.Linear);
			Tweener t4 = m_AinmationImage.transform.DOScale(1.3f, 0.1f).SetEase(Ease.Linear);
			m_MoneySequence.Append(t3);
			m_MoneySequence.Append(t4);
			m_MoneySequence.SetLoops(-1);

			m_MoneySequence.Pause();
		}

		public void RestartMoneySequence()
		{
			// Plays the coin reward: all spins restart, each coin flies to the target image over 1
			// second, staggered 0.01 seconds per index, while shrinking to 0.7.
			for (int i = 0; i < m_MoneySequenceList.Count; i++)
			{
				m_MoneySequenceList[i].Restart(true);
			}
			for (int i = 0; i < m_MoneyAnimationList.Count; i++)
			{
				m_MoneyAnimationList[i].SetActive(true);
				m_MoneyAnimationList[i].transform.DOLocalMove(m_AinmationImageRectTransform.anchoredPosition, 1f).SetDelay(i * 0.01f).SetEase(Ease.InOutSine);
				// Coin 18's slower 1.3 second shrink also triggers ResetMoneyAnimation when it
				// ends. With fewer than 19 coins, only the 1.5 second Invoke below resets.
				if (i == 18)
				{
					m_MoneyAnimationList[i].transform.DOScale(0.7f, 1.3f).SetEase(Ease.InOutSine).onComplete = ResetMoneyAnimation;
				}
				else if (i == 0)
				{
					m_MoneyAnimationList[i].transform.DOScale(0.7f, 1f).SetEase(Ease.InOutSine);
				}
				else
				{
					m_MoneyAnimationList[i].transform.DOScale(0.7f, 1f).SetEase(Ease.InOutSine);
				}
			}
			// The target pulse starts at 0.8 seconds, as coins arrive, and everything is reset at
			// 1.5 seconds.
			Invoke("ResetMoneyAnimation", 1.5f);
			Invoke("StartMoneyAnimation", 0.8f);
			AudioManager.PlayAudioEffectA(AudioConfig.UpgradeGold);
		}

		public void StartMoneyAnimation()
		{
			m_MoneySequence.Restart(true);
		}
		public void ResetMoneyAnimation()
		{
			// Stops every coin tween and puts the target and coins back to their resting scale,
			// start position and hidden state, ready for the next reward.
			m_MoneySequence.Pause();
			m_AinmationImage.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
			for (int i = 0; i < m_MoneySequenceList.Count; i++)
			{
				m_MoneySequenceList[i].Pause();
			}
			for (int i = 0; i < m_MoneyAnimationList.Count; i++)
			{
				m_MoneyAnimationList[i].SetActive(false);
				m_MoneyAnimationList[i].transform.GetComponent<RectTransform>().anchoredPosition = m_MoneyPostionList[i];
				m_MoneyAnimationList[i].transform.localScale = new Vector3(1.3f, 1.3f, 1f);
			}
		}

		public void InitRedPointSequence()
		{
			// Same staggered, looping, paused pulse as the arrows, but the red point's y scale
			// moves between 1.7 and 1.5.
			float time = 0.1f;
			float waitTime = 2f;
			float maxScale = 1.7f;
			Ease ease = Ease.InOutSine;
			m_RedPointSequenceList = new List<Sequence>();
			for (int i = 0; i < 5; i++)
			{
				Sequence sequence = DOTween.Sequence();
				RectTransform rect = m_RedPointList[i].GetComponent<RectTransform>();
				Tweener tweener1 = rect.DOScaleY(maxScale, time).SetEase(ease);
				Tweener tweener2 = rect.DOScaleY(1.5f, time).SetEase(ease);
				sequence.AppendInterval(i * 0.05f);
				sequence.Append(tweener1);
				sequence.Append(tweener2);
				sequence.AppendInterval(waitTime);
				sequence.SetLoops(-1);
				sequence.Pause();
				m_RedPointSequenceList.Add(sequence);
				// Attribute glows start hidden; RefreshRedPoint controls them afterward.
				m_AttributeAnimationList[i].SetActive(false);
			}


		}
		public void InitRedPointNumList()
		{
			// Appends each red point's "Text" child. The list was created empty in InitScrollData,
			// so indexes match m_RedPointList.
			for (int i = 0; i < m_RedPointList.Count; i++)
			{
				m_RedPointNumList.Add(m_RedPointList[i].transform.Find("Text").GetComponent<Text>());
			}
		}

		//离线金额
		public void OfflineMoney()
		{
			// UIManager's offline time is ignored below 6 and capped at 120. The reward is
			// floor(time * (1 + bonus) * income). For example 200 caps to 120, and with bonus 0.1
			// and income 50 that gives floor(120 * 1.1 * 50) = 6600.
			long AllTime = 120;
			long offlineTime = UIManager.Instance.GetOfflineTime();
			// A short absence returns before touching the panel, leaving it as it was.
			if (offlineTime < 6)
			{
				return;
			}
			if (offlineTime > AllTime)
			{
				offlineTime = AllTime;
			}
			float offlineMoney = Mathf.Floor(offlineTime * (1 + m_SpeedPer) * m_SpeedMoney);
			m_OfflineMoneyNum = offlineMoney;
			m_OfflinePanel.SetActive(false);
			// The panel appears only for a positive reward and shows both the single amount and
			// the tripled ad amount.
			if (offlineMoney > 0)
			{
				m_OfflinePanel.SetActive(true);
				m_OfflineMoneyTxt.text = UIManager.Instance.GetNumberString(offlineMoney);
				m_ThreeMoney.text = UIManager.Instance.GetNumberString(offlineMoney * 3);
			}

		}

		public void HideOfflinePanel()
		{
			m_OfflinePanel.SetActive(false);
		}
		//添加离线金额
		public void AddOfflineMoney(int times)
		{
			// A value of 1 pays the base reward at once. Any other value plays a rewarded ad, and
			// the callback named "AddOfflineMoneyAdAfter" pays triple.
			if (times == 1)
			{
				RefreshMyMoney(m_OfflineMoneyNum * times);
				HideOfflinePanel();
				RestartMoneySequence();
				DotManager.Instance.SDKDotRecordSend(DotManager.OfflineReceive, "money", (m_OfflineMoneyNum * times).ToString());
			}
			else
			{
				DotManager.Instance.SDKDotRecordSend(DotManager.OfflineAd);
				m_ADManager.ShowRewardVideoAd("AddOfflineMoneyAdAfter");
			}
		}
		//添加离线金额
		public void AddOfflineMoneyAdAfter()
		{
			// Ad callback that pays three times the offline reward, closes the panel and plays the
			// coin animation.
			RefreshMyMoney(m_OfflineMoneyNum * 3);
			HideOfflinePanel();
			RestartMoneySequence();
			DotManager.Instance.SDKDotRecordSend(DotManager.OfflineReceive, "money", (m_OfflineMoneyNum * 3).ToString());
		}
		//初始化金钱数量
		public void InitMoney()
		{
			// Keeps the current m_Money, 0 on a first run, when nothing is saved.
			string key = "MyMoney";
			if (PlayerPrefs.HasKey(key))
			{
				m_Money = PlayerPrefs.GetFloat(key, m_Money);
			}
			m_MoneyTxt.text = UIManager.Instance.GetNumberString(m_Money);
		}

		//初始化每秒金额
		public void InitSpeedMoney()
		{
			// A saved "SpeedMoney" replaces the planet income InitPlanetData summed. The label
			// shows the boosted per-minute value.
			string key = "SpeedMoney";
			if (PlayerPrefs.HasKey(key))
			{
				m_SpeedMoney = PlayerPrefs.GetFloat(key, m_SpeedMoney);
			}
			m_SpeedTxt.text = UIManager.Instance.GetNumberString(m_SpeedMoney * (1 + m_SpeedPer)) + " / min";
		}
		public float GetSpeedMoneyNum()
		{
			// Boosted income per minute, the same value OnUpdate credits in sixtieths.
			return m_SpeedMoney * (1 + m_SpeedPer);
		}
		//刷新红点数据
		public void RefreshRedPoint()
		{
			// Hides every badge and glow first, so only attributes whose affordable count is
			// positive become visible again.
			for (int i = 0; i < m_RedPointList.Count; i++)
			{
				m_RedPointList[i].SetActive(false);
				m_AttributeAnimationList[i].SetActive(false);
				RefreshRedPointById(i);
			}
		}

		//刷新红点数据ById
		public void RefreshRedPointById(int id)
		{
			// Ids with no red point or no built button are skipped.
			if (m_RedPointList.Count <= id) return;
			if (!m_BtnImageDataMap.ContainsKey(id)) return;
			// num is how many levels in a row current money could pay for; it is shown on the
			// badge.
			int num = GetRefNumById(id);
			if (num > 0)
			{
				m_RedPointList[id].SetActive(true);
				m_RedPointNumList[id].text = "" + num;
				// Pulses start only for unselected buttons not already pulsing. A locked button
				// hides its badge and pauses again, so locked attributes never pulse.
				if (m_AttributeId != id && !m_BtnSequenceList[id].IsPlaying())
				{
					m_BtnSequenceList[id].Restart(true);
					m_RedPointSequenceList[id].Restart(true);
					if (m_BtnImageDataMap[id].LockImage.activeSelf)
					{
						m_RedPointList[id].SetActive(false);
						m_BtnSequenceList[id].Pause();
						m_RedPointSequenceList[id].Pause();
					}

				}
				else if (m_AttributeId == id)
				{
					// The selected button stops pulsing, because the level-up button pulses
					// instead.
					m_BtnSequenceList[id].Pause();
					m_RedPointSequenceList[id].Pause();
				}

			}
			else
			{
				// Nothing affordable: stop both pulses and restore the arrow's scale, since a
				// pause can leave it mid-pulse.
				m_BtnSequenceList[id].Pause();
				m_RedPointSequenceList[id].Pause();
				m_BtnImageDataMap[id].UpImage.transform.localScale = new Vector3(1f, 1f, 1f);
			}

			// For the selected attribute the level-up button pulses and brightens when affordable.
			// Otherwise its pulse stops and its scale is restored. Its glow stays off either way.
			if (m_AttributeId == id)
			{
				if (num > 0)
				{
					if (!m_LevelUpSequence.IsPlaying())
					{
						m_LevelUpSequence.Restart(true);
						SetBtnColor(true);
						m_LevelUpAnimation.SetActive(true);
					}
				}
				else
				{
					m_LevelUpSequence.Pause();
					m_LevelUpAnimation.SetActive(false);
					m_LevelUpRectTransform.localScale = new Vector2(1f, 1f);

				}
				m_AttributeAnimationList[id].SetActive(false);
			}
		}
		//根据状态获得更新属性的次数
		public int GetRefNumById(int id)
		{
			// Adds level costs cumulatively from the current id until money falls short, the table
			// ends or 1000 levels are counted. With 250 money and costs of 100 each, the totals
			// 100 and 200 count and 300 does not, giving 2. A maxed attribute gives 0.
			int refNum = 0;
			int steps = 0;
			long totalMoney = 0;
			AttributeData data = m_AttributeDataList[id];
			for (int d = data.ID; m_DevelopMap.ContainsKey(d); d++)
			{
				if (m_Money < totalMoney || steps >= 1000)
				{
					break;
				}
				steps++;
				// Costs are parsed as doubles and cut to whole numbers.
				totalMoney += (long)double.Parse(m_DevelopMap[d].Costmoney);
				if (m_Money >= totalMoney)
				{
					refNum++;
				}
			}
			return refNum;
		}

		//设置按钮颜色
		public void SetBtnColor(bool isCan)
		{
			// The enabled look shows the active image and dark text; the disabled look shows the
			// locked image and gray text.
			if (isCan)
			{
				m_BtnImage.gameObject.SetActive(true);
				m_LockBtnImage.gameObject.SetActive(false);
				m_NeedMoneyTxt.color = new Color(30f / 255f, 55f / 255f, 48f / 255f, 1);
				m_BtnLevelUpText.color = new Color(30f / 255f, 55f / 255f, 48f / 255f, 1);
			}
			else
			{
				m_BtnImage.gameObject.SetActive(false);
				m_LockBtnImage.gameObject.SetActive(true);
				m_BtnLevelUpText.color = new Color(75f / 255f, 75f / 255f, 75 / 255f, 1);
				m_NeedMoneyTxt.color = new Color(75f / 255f, 75f / 255f, 75 / 255f, 1);
			}
		}

		//刷新属性图标状态
		public void RefreshAttributeImage()
		{
			// Marks the pressed image on the selected button. Only attributes 0, 2 and 3 have
			// unlock levels; 1 and 4 are never locked here.
			for (int i = 0; i < 5; i++)
			{
				if (m_BtnImageDataMap.ContainsKey(i))
				{
					BtnImageData btnData = m_BtnImageDataMap[i];
					if (m_AttributeId == i)
					{
						btnData.ShowPressImage(true);
					}
					else
					{
						btnData.ShowPressImage(false);
					}
					btnData.ShowLockImage(false);
					// Locked buttons show the lock image and hide the button image, which
					// OnClickAttributeBtn and RefreshRedPointById read through LockImage.
					if (i == 0 && SingtonTemplet<LevelModel>.Instance.CurTotalLevelId < m_HuoLiUnlockLevel)
					{
						btnData.ShowLockImage(true);
						btnData.ShowBtnImage(false);
					}
					else if (i == 2 && SingtonTemplet<LevelModel>.Instance.CurTotalLevelId < m_ExUnlockLevel)
					{
						btnData.ShowLockImage(true);
						btnData.ShowBtnImage(false);
					}
					else if (i == 3 && SingtonTemplet<LevelModel>.Instance.CurTotalLevelId < m_ExTimeUnlockLevel)
					{
						btnData.ShowLockImage(true);
						btnData.ShowBtnImage(false);
					}
				}
			}
		}
		//刷新属性信息
		public void RefreshAttributeMessage()
		{
			// Fills the selected attribute's name, description, percent and level, for example id
			// 300012 shows "Lv12".
			if (m_AttributeDataList.Count >= m_AttributeId + 1)
			{
				AttributeData data = m_AttributeDataList[m_AttributeId];
				m_AttributeName.text = SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(int.Parse(data.Lvmessege));
				m_AttributeTxt.text = SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(int.Parse(data.Message));
				m_AttributeTxtLevel.text = data.Parameter + "%";
				m_AttributeNameLevel.text = "Lv" + data.ID % 10000;
				// The level text stays hidden until RefreshAttributePos can place it after layout.
				// Cancelling first keeps only one pending call.
				m_AttributeTxtLevel.gameObject.SetActive(false);
				CancelInvoke("RefreshAttributePos");
				Invoke("RefreshAttributePos", 0.03f);
				m_NeedMoneyTxt.text = UIManager.Instance.GetNumberString(data.CostMoney);
				// Registers the labels with the language manager.
				SingtonTemplet<LanuageManager>.Instance.AddLanguageDic(m_AttributeTxt, int.Parse(data.Message));
				SingtonTemplet<LanuageManager>.Instance.AddLanguageDic(m_AttributeName, int.Parse(data.Lvmessege));
			}


		}

		//刷新属性显隐位置
		public void RefreshAttributePos()
		{
			// A zero width means layout has not run yet, so it retries every 0.1 seconds with the
			// level texts hidden.
			if (m_AttributeNameRectTransform.rect.width <= 0)
			{
				CancelInvoke("RefreshAttributePos");
				Invoke("RefreshAttributePos", 0.1f);
				m_AttributeTxtLevel.gameObject.SetActive(false);
				m_AttributeNameLevel.gameObject.SetActive(false);
				return;
			}
			// Places each level text at 73 plus its label's width; a 120 wide label puts it at
			// 193.
			m_AttributeNameLevelRectTransform.anchoredPosition = new Vector2(73f + m_AttributeNameRectTransform.rect.width, m_AttributeNameRectTransform.anchoredPosition.y);
			m_AttributeTxtLevelRectTransform.anchoredPosition = new Vector2(73f + m_AttributeTxtRectTransform.rect.width, m_AttributeTxtRectTransform.anchoredPosition.y);
			m_AttributeTxtLevel.gameObject.SetActive(true);
			m_AttributeNameLevel.gameObject.SetActive(true);
		}

		public void RefreshMyMoney(float money)
		{
			// Negative amounts spend money. Every change is saved at once.
			m_Money += money;
			m_MoneyTxt.text = UIManager.Instance.GetNumberString(m_Money);
			PlayerPrefs.SetFloat("MyMoney", m_Money);
		}

		public void RefreshShip(int shipId, int shipNum)
		{
			// Unknown ship ids are ignored. Adding pieces can change the collect target and the
			// change-button red point, so both are recomputed.
			if (m_ItemMap.ContainsKey(shipId))
			{
				m_ItemMap[shipId].AddMyMum(shipNum);
				SetShipId();
				SetPlaneRedPoint();
			}
		}
		public void OnClickAddShipBtn()
		{
		}

		public void RefreshPlane()
		{
			// Recounts unlocked ships using keys IsUnlock_1 to IsUnlock_N by position number, not
			// by each ship's Id.
			m_PlaneNum = 0;
			for (int i = 1; i <= m_SpaceshiList.Count; i++)
			{
				int isUnlock = 0;
				string isUnlockKey = "IsUnlock_" + i;
				if (PlayerPrefs.HasKey(isUnlockKey))
				{
					isUnlock = PlayerPrefs.GetInt(isUnlockKey, isUnlock);
				}
				if (isUnlock > 0)
				{
					m_PlaneNum++;
				}
			}
			m_PlaneNumText.text = m_PlaneNum + "/" + m_SpaceshiList.Count;
		}

		public void AddPlanet(int planetId, int planetNum)
		{
			// Form 10003 is the StarStatisticsUI that OnClickPlanetBtn opens. While it is closed,
			// this screen saves the planet count and adds its income itself.
			if (!UIManager.Instance.HasUIForm(10003))
			{
				int num = 0;
				string key = "MyPlanetNum_" + planetId;
				if (PlayerPrefs.HasKey(key))
				{
					num = PlayerPrefs.GetInt(key, num);
				}
				num += planetNum;
				PlayerPrefs.SetInt(key, num);
				// The table is indexed by planetId - 1. For example planet 3 with weight 5 bought
				// twice adds 10 per minute.
				m_SpeedMoney += planetNum * m_PlanetList[planetId - 1].Moneyweight;
				m_SpeedTxt.text = UIManager.Instance.GetNumberString(m_SpeedMoney * (1 + m_SpeedPer)) + " / min";
			}
			else
			{
				// While the planet screen is open, the change is forwarded to the reference
				// OnClickPlanetBtn cached.
				m_StarStatisticsUI.AddPlanet(planetId, planetNum);
			}

		}


		public void RefreshSpeedMoney(float money)
		{
			// Replaces the income and redraws the boosted per-minute label.
			m_SpeedMoney = money;
			m_SpeedTxt.text = UIManager.Instance.GetNumberString(m_SpeedMoney * (1 + m_SpeedPer)) + " / min";
		}

		//刷新属性数据
		public void RefreshAttributeData(int id)
		{
			// Moves the selected attribute to level id and saves it. Past the last level only the
			// id changes, which later ContainsKey checks read as maxed, and the level-up button is
			// hidden.
			AttributeData data = m_AttributeDataList[m_AttributeId];
			//已学满
			if (!m_DevelopMap.ContainsKey(id))
			{
				data.ID = id;
				m_AttributeDataList[m_AttributeId] = data;
				m_LevelUpBtn.gameObject.SetActive(false);
				PlayerPrefs.SetInt("AttributeId_" + m_AttributeId, data.ID);
			}
			else
			{
				// The next level's texts, parameter and cost replace the entry; the cost is parsed
				// as a double and cut to a whole number.
				Develop nextData = m_DevelopMap[id];

				data.ID = id;
				data.Message = nextData.Messege;
				data.Lvmessege = nextData.Lvmessege;
				data.Parameter = nextData.Parameter;
				data.CostMoney = (long)double.Parse(nextData.Costmoney);
				m_AttributeDataList[m_AttributeId] = data;
				m_LevelUpBtn.gameObject.SetActive(true);

				PlayerPrefs.SetInt("AttributeId_" + m_AttributeId, id);
			}
		}
		IEnumerator<WaitForSeconds> SetMessageTextShow(float time)
		{
			// Hides the message text after the delay.
			yield return new WaitForSeconds(time);
			m_MessageText.gameObject.SetActive(false);
		}
		//属性按钮点击事件
		public void OnClickAttributeBtn(int id)
		{
			//引导
			if (id == 1)
			{
				// The guide step for attribute 1 runs even when it is already selected, since it
				// comes before the same-id early return.
				GuideConfig.UpgradeImg = m_LevelUpImg;

				if (SingtonTemplet<LevelModel>.Instance.levelManager != null)
				{
					if (SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide != null)
					{
						SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide.CloseCultivatePanel2();
					}
				}
			}
			// Reselecting the current attribute does nothing.
			if (m_AttributeId == id) return;
			if (m_BtnImageDataMap.ContainsKey(id))
			{
				//未解锁
				if (m_BtnImageDataMap[id].LockImage.activeSelf)
				{
					// Locked buttons only show a message box (language text 38 for attribute 0, 39
					// for 2 and 3) and never change the selection. Attributes 2 and 3 also show
					// m_MessageText for one second.
					if (id == 0)
					{
						UIManager.Instance.OpenUIForm<MessageBoxUI>(10005, "MessageBoxUI", SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(38));
					}
					if (id == 2)
					{
						UIManager.Instance.OpenUIForm<MessageBoxUI>(10005, "MessageBoxUI", SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(39));
						m_MessageText.gameObject.SetActive(true);
						StartCoroutine(SetMessageTextShow(1));
					}
					if (id == 3)
					{
						UIManager.Instance.OpenUIForm<MessageBoxUI>(10005, "MessageBoxUI", SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(39));
						m_MessageText.gameObject.SetActive(true);
						StartCoroutine(SetMessageTextShow(1));
					}
					return;
				}
			}
			// Selecting refreshes lock images, texts, red points and the buy button together. A
			// maxed attribute then hides the level-up button.
			m_AttributeId = id;
			RefreshAttributeImage();
			RefreshAttributeMessage();
			RefreshRedPoint();
			RefreshAttributeBuyBtn();
			AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
			AttributeData data = m_AttributeDataList[m_AttributeId];
			if (data.ID < 0 || !m_DevelopMap.ContainsKey(data.ID))
			{
				m_LevelUpSequence.Pause();
				m_LevelUpBtn.gameObject.SetActive(false);
				return;
			}
			m_LevelUpBtn.gameObject.SetActive(true);

		}
		//刷新属性购买按钮状态
		public void RefreshAttributeBuyBtn()
		{
			// When a guide is active, the upgrade highlight moves to m_UpImg once the
			// CultivateClick1 step is done, and guide panels 1 and 3 close.
			if (SingtonTemplet<LevelModel>.Instance.levelManager != null)
			{
				if (SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide != null)
				{
					if (GuideConfig.GetGuideState(GuideConfig.CultivateClick1))
					{
						GuideConfig.UpgradeImg = m_UpImg;
					}

					SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide.CloseCultivatePanel1();
					SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide.CloseCultivatePanel3();
				}
			}


			// The button looks enabled only for an attribute with a next level that current money
			// covers. Otherwise it looks disabled and the level-up effect stops.
			if (m_AttributeDataList.Count >= m_AttributeId + 1)
			{
				AttributeData data = m_AttributeDataList[m_AttributeId];
				if (data.ID < 0 || !m_DevelopMap.ContainsKey(data.ID))
				{
					SetBtnColor(false);
					m_LevelUpEffect.Stop();
					return;
				}
				if (m_Money < data.CostMoney)
				{
					SetBtnColor(false);
					m_LevelUpEffect.Stop();
					return;
				}
				SetBtnColor(true);
			}
		}
		public void SetWelfare()
		{
			// Points the guide's welfare highlight back to the welfare button.
			GuideConfig.GetImg = m_WelfareBtn.image;
		}
		//属性升级按钮点击事件
		public void OnClickAttributeBuyBtn()
		{
			// The checks repeat RefreshAttributeBuyBtn's, so a click on a disabled-looking button
			// still buys nothing.
			if (m_AttributeDataList.Count >= m_AttributeId + 1)
			{
				AttributeData data = m_AttributeDataList[m_AttributeId];
				if (data.ID < 0 || !m_DevelopMap.ContainsKey(data.ID))
				{
					return;
				}
				if (m_Money < data.CostMoney)
				{
					return;
				}
				// Spends the cost first. Levels are consecutive ids, so the next level is the
				// current id plus one.
				RefreshMyMoney(-data.CostMoney);
				m_LevelUpEffect.Stop();
				m_LevelManager.ShowWeaponUpgrade();
				int nextId = data.ID + 1;
				// For the fifth attribute, the level just bought sets the bonus. A parameter of
				// "10" gives 0.1, so income shows as 1.1x.
				if (m_AttributeId + 1 == 5)
				{
					Develop lastData = m_DevelopMap[data.ID];
					m_SpeedPer = float.Parse(lastData.Parameter) * 0.01f;
					m_SpeedTxt.text = UIManager.Instance.GetNumberString(m_SpeedMoney * (1 + m_SpeedPer)) + " / min";
				}
				RefreshAttributeData(nextId);
				RefreshAttributeMessage();
				RefreshRedPoint();
				RefreshAttributeBuyBtn();
				m_LevelUpEffect.Play();
				AttributeData attributeData = m_AttributeDataList[m_AttributeId];

				// Sends the new id and its level, id % 10000, to analytics. Then the pop
				// animations, sound and a short vibration pattern {0, 100} play.
				DotManager.Instance.SDKDotRecordSend(DotManager.SkillUp, "skillid", attributeData.ID, "skilllevel", (attributeData.ID % 10000).ToString());

				AttributeLevelAnimation();
				AttributeParamAnimation();
				AudioManager.PlayAudioEffectA(AudioConfig.UpgradeGold);
				DotManager.Instance.StartShock(new long[] { 0, 100 });

			}
		}
		//开始按钮点击事件
		public void OnClickStartBtn()
		{
			// Hides this screen and starts a battle when a LevelManager was passed to OnOpen.
			OnHide();

			if (m_LevelManager)
			{
				m_LevelManager.StartBattle();
			}
			AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
		}
		//切换炮台点击事件
		public void OnClickChangeBtn()
		{
			// Refreshes every ship item, scrolls to the in-use ship, opens the change panel, and
			// moves the animations behind it with sorting order 1.
			foreach (var item in m_ItemMap)
			{
				item.Value.OnRefresh();
			}
			SetScrollContentPos();
			m_ChangePanel.SetActive(true);
			SetWelfareBtnEffect(false);
			SortingOrder(1);
			AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
		}
		//点击设置按钮
		public void OnClickSettingBtn()
		{
			AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
			// Opens SettingUI as form 10001, passing this screen.
			UIManager.Instance.OpenUIForm<SettingUI>(10001, "SettingUI", this);
		}
		//点击星球按钮
		public void OnClickPlanetBtn()
		{
			// Drops the animations to order 0, opens the planet screen as form 10003, and caches
			// it so AddPlanet can forward to it.
			SortingOrder(0);
			SetWelfareBtnEffect(false);
			UIManager.Instance.OpenUIForm<StarStatisticsUI>(10003, "StarStatisticsUI", this);
			m_StarStatisticsUI = UIManager.Instance.GetUIForm<StarStatisticsUI>(10003);
			AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
		}

		public void SortingOrder(int layer)
		{
			// Moves all six effect renderers to one order so they stay behind or above other
			// panels together.
			for (int i = 0; i < m_AnimationRendererList.Count; i++)
			{
				m_AnimationRendererList[i].sortingOrder = layer;
			}
		}

		//领取
		public void OnClickWelfareBtn()
		{
			// Opens the welfare form and closes the guide's welfare step if a guide is active.
			SortingOrder(0);
			UIManager.Instance.OpenUIForm<WelfareUI>((int)UIFormId.WelfareUI, "WelfareUI", this);
			AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
			SetWelfareBtnEffect(false);
			if (SingtonTemplet<LevelModel>.Instance.levelManager != null)
			{
				if (SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide != null)
				{
					SingtonTemplet<LevelModel>.Instance.levelManager.globalGuide.CloseWelfarePanel();
				}
			}
		}
		//奖励翻倍
		public void OnClickDoubleBtn()
		{
			// Opens the time-limited panel, from which an ad starts the double boost.
			ShowTimeLimitedWelfarePanel();

		}
		//切换飞机页关闭按钮
		public void OnClickCloseChangeBtn()
		{
			// Restores the animation order and the button glows hidden by OnClickChangeBtn.
			m_ChangePanel.SetActive(false);
			SortingOrder(2);
			SetWelfareBtnEffect(true);
			AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
		}

		public void ShowTimeLimitedWelfarePanel()
		{
			// Panel with the ad button for the double boost.
			TimeLimitedWelfarePanel.SetActive(true);
		}

		public void HideTimeLimitedWelfareFlowBtn()
		{
			// Hides the floating time-limited welfare button.
			TimeLimitedWelfareFlowBtn.SetActive(false);
		}

		public void OnClickTimeLimitedWelfarePanelCloseBtn()
		{
			// Closes the time-limited panel with no reward.
			TimeLimitedWelfarePanel.SetActive(false);
		}

		public void OnClickTimeLimitedWelfareRecieveBtn()
		{
			// Plays a rewarded ad; the callback named "OnClickTimeLimitedWelfareRecieveAfter"
			// grants the boost.
			DotManager.Instance.SDKDotRecordSend(DotManager.DoubleAd);
			m_ADManager.ShowRewardVideoAd("OnClickTimeLimitedWelfareRecieveAfter");
		}
		public void OnClickTimeLimitedWelfareRecieveAfter()
		{
			// Starts the boost: SetDoubleTime saves the start stamp and state 1, which gives the 5
			// minute countdown. The panel closes and the coin animation plays.
			PlayerPrefs.SetInt("CanDouble", 1);

			SetDoubleTime();
			TimeLimitedWelfarePanel.SetActive(false);

			RestartMoneySequence();
			DotManager.Instance.SDKDotRecordSend(DotManager.DoubleReceive);
		}
		public void OnClickLockDouble()
		{
			// Shown when the locked double button is pressed while a boost is running.
			m_ADManager.ShowMessageTips(1);
		}
		public override void OnClose()
		{
			// Nothing extra is released on close.
			base.OnClose();

		}

		//关闭
		public void OnHide()
		{
			// Hides the screen without closing the form, and re-arms m_IsAddPlanet as
			// ShowSynthesisUI does.
			ShowSynthesisUI(false);
		}

		//更新
		public override void OnUpdate()
		{
			// Runs the income tick and the level-change check every frame.
			base.OnUpdate();

			// Subtracting 1 keeps the remainder, so 1.03 becomes 0.03. At most one tick runs per
			// frame. Each tick credits one sixtieth of the boosted income: 120 with bonus 0.5
			// makes 180 per minute, so 3 per tick.
			m_ElapseSeconds += Time.deltaTime;
			if (m_ElapseSeconds >= 1f)
			{
				m_ElapseSeconds = m_ElapseSeconds - 1;
				RefreshMyMoney(m_SpeedMoney * (1 + m_SpeedPer) / 60);
				RefreshRedPoint();
				RefreshDoubleTime();
			}
			// A level change redraws the level text, re-checks the welfare and double unlocks and
			// the attribute locks, and reports the new level to analytics.
			if (m_CurTotalLevelId != SingtonTemplet<LevelModel>.Instance.CurTotalLevelId)
			{
				m_CurTotalLevelId = SingtonTemplet<LevelModel>.Instance.CurTotalLevelId;
				m_LevelNum.text = "LEVEL " + SingtonTemplet<LevelModel>.Instance.CurTotalLevelId;
				SetReceiveData();
				SetDoubleData();
				RefreshAttributeImage();
				DotManager.Instance.SDKDotRecordLevelUpSend(SingtonTemplet<LevelModel>.Instance.CurTotalLevelId);
			}
		}

		//深度发生变化
		public override void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
		{
			base.OnDepthChanged(uiGroupDepth, depthInUIGroup);
		}

		public override void OnRefresh(object userData)
		{
			base.OnRefresh(userData);
		}

	}
}
