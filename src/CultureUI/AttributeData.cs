using UnityEngine;

namespace CultureUI
{
    /// <summary>
    /// Immutable-looking row of attribute config; every field has a public setter, and as a struct,
    /// copies do not share edits.
    /// </summary>
    public struct AttributeData
    {
        /// <summary>
        /// 数据id
        /// </summary>
        private int m_ID;

        private long m_CostMoney;

        /// <summary>
        /// 详细信息
        /// </summary>
        private string m_Message;

        /// <summary>
        /// 详细  等级信息
        /// </summary>
        private string m_Lvmessege;

       

        public AttributeData(int id, string money, string message, string lv , string parameter)
        {
            m_ID = id;
            // Parsed as double then truncated toward zero, so "12.9" becomes 12 and "1e3" becomes
            // 1000; a non-numeric or null string throws here.
            m_CostMoney = (long)double.Parse(money);
            m_Message = message;
            m_Lvmessege = lv;
            m_Parameter = parameter;
        }

        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public long CostMoney
        {
            get { return m_CostMoney; }
            set { m_CostMoney = value; }
        }

        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }

        public string Lvmessege
        {
            get { return m_Lvmessege; }
            set { m_Lvmessege = value; }
        }

        private string m_Parameter;

        public string Parameter
        {
            get { return m_Parameter; }
            set { m_Parameter = value; }
        }
    }
}
