/*
 * Lists every planet from the owning SynthesisUI as a scrolling row and keeps running totals of
 * owned planets and money. OnInit takes the SynthesisUI from userData and builds the rows once;
 * later OnInit calls return early because m_PlanetList is already set. Counts come from
 * PlayerPrefs keys made of "MyPlanetNum_" plus the planet id. AddPlanet updates one row, both
 * totals and the SynthesisUI speed money together. OnHide hands the sorting order and the welfare
 * effect back to SynthesisUI.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace CultureUI
{
    public class StarStatisticsUI : UIForm
    {
        #region 变量定义 //========================
        private int m_AttributeId = -1;
        #endregion //======================== 变量定义

        #region 引用 //========================
        [SerializeField]
        private GameObject m_Item;
        [SerializeField]
        private Text m_TotalNumText;
        [SerializeField]
        private Text m_TotalMoneyText;
        [SerializeField]
        private GameObject m_ScrollContent;
        #endregion //======================== 引用

        #region 数据成员
        /// <summary>
        /// After InitData this refers to the same list object as m_SynthesisUI.m_PlanetList.
        /// </summary>
        private List<ConfigModel.Planet> m_PlanetList;
        /// <summary>
        /// Rows keyed by planet id; Dictionary.Add throws if two planets share an id.
        /// </summary>
        private Dictionary<int, PlanetItem> m_ItemMap;
        private SynthesisUI m_SynthesisUI;
        private int m_TotalNum;
        private float m_TotalMoney;
        #endregion

        #region 事件 //========================
        public override void OnInit(int serialId, int depthInUI, object userData)
        {
            base.OnInit(serialId, depthInUI, userData);
            // Guard so the rows are instantiated only on the first OnInit.
            if (m_PlanetList != null)
                return;

            // userData is expected to be a SynthesisUI; any other object makes the cast yield
            // null, and InitData then fails when it reads m_SynthesisUI.m_PlanetList.
            m_SynthesisUI = userData as SynthesisUI;
            InitData();
            RefreshTotalNumText();
        }
        /// <summary>
        /// 初始化所有行星数据
        /// </summary>
        public void InitData()
        {
            m_TotalNum = 0;
            int curTotalLevelId = SingtonTemplet<LevelModel>.Instance.CurTotalLevelId;
            m_PlanetList = new List<ConfigModel.Planet>();
            m_ItemMap = new Dictionary<int, PlanetItem>();
            m_PlanetList = m_SynthesisUI.m_PlanetList;
            for (int i = 0; i < m_PlanetList.Count; i++)
            {
                GameObject itemObj = GameObject.Instantiate(m_Item);
                int id = m_PlanetList[i].Id;
                // Saved counts are read only for unlocked planets, where CurTotalLevelId is at
                // least Unlocklevel; a locked planet adds 0 to both totals even if a key exists.
                int playerPrefsNum = 0;
                string keyNum = "MyPlanetNum_" + id; //存储行星数量的键
                // 解锁
                if (curTotalLevelId >= m_PlanetList[i].Unlocklevel)
                {
                    if (PlayerPrefs.HasKey(keyNum))
                    {
                        playerPrefsNum = PlayerPrefs.GetInt(keyNum, playerPrefsNum);
                    }
                    // For example, 3 owned planets with Moneyweight 2.5 add 7.5.
                    m_TotalMoney += playerPrefsNum * m_PlanetList[i].Moneyweight;
                }
                m_TotalNum += playerPrefsNum;

                PlanetItemData itemData = new PlanetItemData(id, playerPrefsNum, curTotalLevelId >= m_PlanetList[i].Unlocklevel, m_PlanetList[i]);
                RectTransform itemRect = itemObj.transform.GetComponent<RectTransform>();
                PlanetItem item = itemObj.transform.GetComponent<PlanetItem>();
                item.InitData(itemData, m_SynthesisUI);
                itemObj.transform.SetParent(m_ScrollContent.transform);
                itemRect.localScale = new Vector3(1f, 1f, 1f);
                itemObj.SetActive(true);
                m_ItemMap.Add(id, item);
            }
            // The sum built in the loop is replaced by SynthesisUI's m_SpeedMoney, so the money
            // total starts from that value.
            m_TotalMoney = m_SynthesisUI.m_SpeedMoney;
        }

        public override void OnOpen(object userData)
        {
            base.OnOpen(userData);
        }
        #endregion //======================== 事件

        /// <summary>
        /// 刷新KMM总量
        /// </summary>
        public void RefreshTotalNumText()
        {
            m_TotalNumText.text = m_TotalNum.ToString();
            // The money shown is the total scaled by 1 plus m_SpeedPer; a total of 100 with
            // m_SpeedPer 0.2 shows the formatted value of 120.
            m_TotalMoneyText.text = UIManager.Instance.GetNumberString(m_TotalMoney * (1f + m_SynthesisUI.m_SpeedPer));
        }
        /// <summary>
        /// 增加行星
        /// planetId 行星种类id
        /// </summary>
        /// <param name="planetId"></param>
        public void AddPlanet(int planetId, int planetNum)
        {
            // Unknown ids are ignored. The money lookup uses index planetId-1, so planet id N must
            // sit at position N-1 in m_PlanetList; id 1, for example, reads element 0.
            if (m_ItemMap.ContainsKey(planetId))
            {
                m_ItemMap[planetId].AddMyMum(planetNum);
                m_TotalMoney += planetNum * m_PlanetList[planetId-1].Moneyweight;
                AddTotalNum(planetNum);
                // SynthesisUI receives the unscaled total; the m_SpeedPer factor is applied only
                // when the text is drawn.
                m_SynthesisUI.RefreshSpeedMoney(m_TotalMoney);
            }
        }
        /// <summary>
        /// 增加KMM总量
        /// </summary>
        /// <param name="num"></param>
        public void AddTotalNum(int num)
        {
            m_TotalNum += num;
            RefreshTotalNumText();
        }
        #region 点击事件 //========================
        /// <summary>
        /// Only records the selected id; repeating the current id returns early.
        /// </summary>
        public void OnClickAttributeBtn(int id)
        {
            if (m_AttributeId == id)
                return;

            m_AttributeId = id;
        }
        public override void OnClose()
        {
            base.OnClose();
        }

        /// <summary>
        /// Hiding puts SynthesisUI back to sorting order 2 and re-enables its welfare button
        /// effect.
        /// </summary>
        public void OnHide()
        {
            gameObject.SetActive(false);
            m_SynthesisUI.SortingOrder(2);
            m_SynthesisUI.SetWelfareBtnEffect(true);
            AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
        }
        #endregion //======================== 点击事件
        public override void OnUpdate()
        {
            base.OnUpdate();
        }

        public override void OnDepthChanged(int uiGroupDepth, int depthInUIGroup)
        {
            base.OnDepthChanged(uiGroupDepth, depthInUIGroup);
        }

        public override void OnRefresh(object userData)
        {
            base.OnRefresh(userData);
            // Each row refreshes itself; the totals are not recomputed here.
            foreach (var item in m_ItemMap)
            {
                item.Value.OnRefresh();
            }
        }
    }
}
