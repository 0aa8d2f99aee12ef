/*
 * Holds one ship entry's state for a card: its id, owned pieces, unlock and in-use flags, plus
 * display fields copied from a ConfigModel.Spaceship in the constructor. The constructor writes
 * nothing to PlayerPrefs. The MyNum, IsUnlock and IsUse setters each save the new value under a
 * key built from the id, so saved state changes only through those setters. Because this is a
 * struct, each holder works on its own copy.
 */
using UnityEngine;

namespace CultureUI
{
	public struct PlaneItemData {

        
        /// <summary>
        /// 数据id
        /// </summary>
        private int m_ID;

        /// <summary>
        /// 自己拥有的数量
        /// </summary>
        private int m_MyNum;
        /// <summary>
        /// 解决需要的数量
        /// </summary>
        private int m_NeedNum;
        /// <summary>
        /// 是否使用
        /// </summary>
        private bool m_IsUse;
        /// <summary>
        /// 是否已经解锁
        /// </summary>
        private bool m_IsUnlock;

        private string m_Name;
        private int m_Quality;
        private int m_Power;
        private string m_AttributeTxt;
        private string m_Blackpicture;
        private string m_Realpicture;
        private string m_Piecepicture;

        /// <summary>
        /// Kept for the IsUse setter, which reads its Model. It is null when the struct is built
        /// without config data.
        /// </summary>
        private ConfigModel.Spaceship m_SpaceshipData;



        public PlaneItemData(int id, int myNum, bool isUnlock,  bool isUse , ConfigModel.Spaceship useData = null)
        {
            m_ID = id;
            m_MyNum = myNum;
            m_IsUse = isUse;
            m_IsUnlock = isUnlock;
            m_SpaceshipData = useData;
            // Defaults used when no config is given: zero pieces needed, quality 1 and empty
            // strings.
            m_NeedNum = 0;
            m_Quality = 1;
            m_Name = "";
            m_Power = 0;
            m_AttributeTxt = "";
            m_Blackpicture = "";
            m_Realpicture = "";
            m_Piecepicture = "";
            if (useData != null)
            {
                m_Power = useData.Power;
                m_Quality = useData.Quality;
                m_NeedNum = useData.Needpiece;
                m_Name = useData.Name;
                // An Extramoney of 15 becomes the text "15%".
                m_AttributeTxt = "" + useData.Extramoney + "%";
                m_Realpicture = useData.Realpicture;
                // Missing picture names fall back to fixed default sprite names.
                if (m_Realpicture == null)
                {
                    m_Realpicture = "huanfeiji";

                }
                m_Blackpicture = useData.Blackpicture;
                if (m_Blackpicture == null)
                {
                    m_Blackpicture = "huanfeiji";
                }
                m_Piecepicture = useData.Piecepicture;
                if (m_Piecepicture == null)
                {
                    m_Piecepicture = "lansuipian";
                }
            }

            

        }

        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// 攻击力
        /// </summary>
        public int Power
        {
            get { return m_Power; }
            set { m_Power = value; }
        }
        public int MyNum
        {
            get { return m_MyNum; }
            set { 
                m_MyNum = value;
                // The key is "MyShipNum_" plus the id, such as MyShipNum_3 for ship 3.
                PlayerPrefs.SetInt("MyShipNum_" + m_ID, m_MyNum);
            }
        }
        public int NeedNum
        {
            get { return m_NeedNum; }
            set { m_NeedNum = value; }
        }
        public int Quality
        {
            get { return m_Quality; }
            set { m_Quality = value; }
        }
        public bool IsUnlock
        {
            get { return m_IsUnlock; }
            set { m_IsUnlock = value; 
                // Stored as 1 or 0, since PlayerPrefs has no bool type.
                PlayerPrefs.SetInt("IsUnlock_" + m_ID, m_IsUnlock ? 1 : 0);
            }
        }
        public bool IsUse
        {
            get { return m_IsUse; }
            set { m_IsUse = value; 
                PlayerPrefs.SetInt("IsUse_" + m_ID, m_IsUse ? 1 : 0);
                // Only setting true records the model name and id of the ship in use, and setting
                // false leaves those keys unchanged. Reading Model here needs the config data from
                // the constructor.
                if (m_IsUse)
                {
                    PlayerPrefs.SetString("UseName", m_SpaceshipData.Model);
                    PlayerPrefs.SetInt("UseID", m_ID);
                }
                
            }
        }

        /// <summary>
        /// Read-only, because the display fields are fixed by the constructor.
        /// </summary>
        public string AttributeTxt
        {
            get { return m_AttributeTxt; }
        }

        public string Name
        {
            get { return m_Name; }
        }
        public string Realpicture
        {
            get { return m_Realpicture; }
        }
        public string Blackpicture
        {
            get { return m_Blackpicture; }
        }
        public string Piecepicture
        {
            get { return m_Piecepicture; }
        }
    }
}
