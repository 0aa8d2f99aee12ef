/*
 * Drives one planet card. InitData stores a copy of the PlanetItemData and the owning SynthesisUI,
 * and writes the unlock level, the owned count, the money per planet and the total money. It then
 * picks the sprite by id and shows the locked or unlocked layout. Changing the count through
 * SetMyMum or AddMyMum also marks the planet as unlocked. Unlocked cards show the image in full
 * color, and locked ones tint it dark.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CultureUI
{
    public class PlanetItem : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_LockBack;
        [SerializeField]
        private GameObject m_UnLockBack;
        [SerializeField]
        private Text m_LockText;
        [SerializeField]
        private Text m_NumText;
        [SerializeField]
        private Text m_SingleMoney;
        [SerializeField]
        private Text m_TotalMoney;
        [SerializeField]
        private Image m_Image;
        [SerializeField]
        private Image m_LockKuangImage;
        [SerializeField]
        private Image m_UnlockKuangImage;
        
        /// <summary>
        /// A struct copy owned by this card. Edits stay in this card, apart from the count that its
        /// setter saves.
        /// </summary>
        public PlanetItemData m_PlanetItemData;



        private SynthesisUI m_SynthesisUI;

        public void InitData(PlanetItemData data, SynthesisUI ui)
        {
            m_PlanetItemData = data;
            m_SynthesisUI = ui;


            m_LockText.text = "Lv" + data.UnlockLevel + LanuageManager.Instance.GetLanguageDesc(102);
            m_NumText.text = LanuageManager.Instance.GetLanguageDesc(61) + " "+ data.MyNum.ToString();
            m_SingleMoney.text = UIManager.Instance.GetNumberString(data.MoneyWeight);
            // The total is money weight times owned count, so a weight of 50 with 3 owned gives
            // 150 before formatting.
            m_TotalMoney.text = UIManager.Instance.GetNumberString(data.MoneyWeight * data.MyNum);
            // Ids are 1-based: planet 1 uses the first sprite in the list.
            m_Image.sprite = m_SynthesisUI.m_PlanetSpriteList[data.ID - 1];
            RefreshPlaneItem();
        }

        /// <summary>
        /// Rewrites only the level and count texts. The money texts and layout stay as they are.
        /// </summary>
        public void OnRefresh()
        {
            

            m_LockText.text = "Lv" + m_PlanetItemData.UnlockLevel + LanuageManager.Instance.GetLanguageDesc(102);
            m_NumText.text = LanuageManager.Instance.GetLanguageDesc(61) + " " + m_PlanetItemData.MyNum.ToString();
        }

        public void RefreshPlaneItem()
        {
            // 如果已经解锁
            if (m_PlanetItemData.IsUnlock)
            {
                m_LockBack.SetActive(false);
                m_UnLockBack.SetActive(true);


                m_LockKuangImage.gameObject.SetActive(false);
                m_UnlockKuangImage.gameObject.SetActive(true);
                m_Image.color = new Color(1, 1, 1, 1);
            }
            else
            {
                m_LockBack.SetActive(true);
                m_UnLockBack.SetActive(false);

                m_LockKuangImage.gameObject.SetActive(true);
                m_UnlockKuangImage.gameObject.SetActive(false);
                // The locked tint multiplies the sprite by about 0.29 in red and green and 0 in
                // blue, which darkens it.
                m_Image.color = new Color(75.0f/255.0f, 75.0f/255.0f, 0, 1);


            }
        }
        

        public void SetImage(string name)
        {
            Sprite img = m_SynthesisUI.LoadSprite(name);
            if (img == null)
            {
                return;
            }
            m_Image.sprite = img;
        }

        public void SetMyMum(int num)
        {
            m_PlanetItemData.MyNum = num;
            RefreshNum();
            RefreshPlaneItem();
        }
        public void AddMyMum(int num)
        {
            m_PlanetItemData.MyNum += num;
            RefreshNum();
            RefreshPlaneItem();
        }

        private void RefreshNum()
        {
            // Any count change, including to zero, marks the planet as unlocked in memory.
            if (!m_PlanetItemData.IsUnlock)
            {
                m_PlanetItemData.IsUnlock = true;
            }
            m_NumText.text = LanuageManager.Instance.GetLanguageDesc(61) + " " + m_PlanetItemData.MyNum.ToString();
            m_TotalMoney.text = UIManager.Instance.GetNumberString(m_PlanetItemData.MoneyWeight * m_PlanetItemData.MyNum);
        }

        /// <summary>
        /// Changes only the flag and the layout. The count and money texts stay as they are.
        /// </summary>
        public void IsUnlock(bool isUnlock)
        {

            m_PlanetItemData.IsUnlock = isUnlock;
            RefreshPlaneItem();
        }
        
    }
}
