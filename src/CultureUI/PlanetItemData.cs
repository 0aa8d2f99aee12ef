/*
 * Holds one planet entry's state: its id, owned count and unlock flag, plus the unlock level,
 * money weight, model name and picture name copied from a ConfigModel.Planet in the constructor.
 * Only the MyNum setter writes to PlayerPrefs, so the unlock flag lives only in the struct.
 */
using UnityEngine;

namespace CultureUI
{
    public struct PlanetItemData
    {
        /// <summary>
        /// 数据id
        /// </summary>
        private int m_ID;
        /// <summary>
        /// 自己拥有的数量
        /// </summary>
        private int m_MyNum;
        /// <summary>
        /// 是否已经拥有
        /// </summary>
        private bool m_IsUnlock;

        private string m_StarModel;
        private string m_Starpicture;
        private int m_UnlockLevel;
        private int m_MoneyWeight;
        

        private ConfigModel.Planet m_PlanetData;



        public PlanetItemData(int id, int myNum,  bool isUnlock , ConfigModel.Planet useData = null)
        {
            m_ID = id;
            m_MyNum = myNum;
            m_IsUnlock = isUnlock;
            m_PlanetData = useData;
            m_StarModel = "";
            m_UnlockLevel = 0;
            // Without config data the planet needs level 0 and has weight 0, so its total money is
            // always 0.
            m_MoneyWeight = 0;
            m_Starpicture = "";

            if (useData != null)
            {
                m_StarModel = m_PlanetData.Starmodel;
                m_UnlockLevel = m_PlanetData.Unlocklevel;
                m_MoneyWeight = m_PlanetData.Moneyweight;
                m_Starpicture = m_PlanetData.Starpicture;
            }



        }

        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
       
        public int MyNum
        {
            get { return m_MyNum; }
            set { 
                m_MyNum = value;
                // The key is "MyPlanetNum_" plus the id, which keeps it apart from the ship keys.
                PlayerPrefs.SetInt("MyPlanetNum_" + m_ID, m_MyNum);
            }
        }
        
        public bool IsUnlock
        {
            get { return m_IsUnlock; }
            // Unlike MyNum, this setter saves nothing, so the unlock state comes only from what
            // the constructor receives and later sets.
            set { m_IsUnlock = value; }
        }

        public string StarModel
        {
            get { return m_StarModel; }
        }

        public string Starpicture
        {
            get { return m_Starpicture; }
        }
        public int UnlockLevel
        {
            get { return m_UnlockLevel; }
        }
        public int MoneyWeight
        {
            get { return m_MoneyWeight; }
        }
    }
}
