/*
 * Drives one ship card in the ship list. InitData stores a copy of the ship's PlaneItemData and
 * the owning SynthesisUI, and writes the localized name, extra-money and power texts. It also sets
 * the piece count and progress fill, then picks which buttons, frames and images to show. The
 * card's look comes from the unlock flag, the in-use flag, the owned pieces and the fill. A locked
 * card with no pieces shows the dark image, partial pieces show progress, a full fill offers
 * unlock, and an unlocked card offers use or shows that it is in use. Changes go through the data
 * struct's setters, which save to PlayerPrefs, and then the card is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;


namespace CultureUI
{
    public class PlaneItem : MonoBehaviour
    {

        
        [SerializeField]
        private Text m_NameTxt;
        [SerializeField]
        private Image m_Image;
        [SerializeField]
        private Text m_AttributeTxt;
        [SerializeField]
        private Button m_UseBtn;
        [SerializeField]
        private Button m_UsingBtn;
        [SerializeField]
        private Button m_UnlockBtn;
        [SerializeField]
        private Text m_ChangeNum;
        [SerializeField]
        private Text m_HuoQuText;
        [SerializeField]
        private Text m_LockHuoLiText;
        [SerializeField]
        private Text m_UnLockHuoLiText;
        [SerializeField]
        private Text m_UnLockHuoLiLeftText;
        [SerializeField]
        private Scrollbar m_Scrollbar;
        [SerializeField]
        private Image m_Handle;
        [SerializeField]
        private Text m_LockNameTxt;
        [SerializeField]
        private Text m_LockAttributeTxt;
        [SerializeField]
        private Text m_LockHuoQuText;

        [SerializeField]
        private GameObject m_LockBack;
        [SerializeField]
        private GameObject m_UnLockBack;

        [SerializeField]
        private Image m_LockKuang;
        [SerializeField]
        private Image m_UnlockKuang;

        /// <summary>
        /// A struct copy owned by this card, so changes made here do not reach the copy the caller
        /// passed in.
        /// </summary>
        public PlaneItemData m_PlaneItemData;


        /// <summary>
        /// Must be set by InitData before any other call, because image loading, the frame list and
        /// the button handlers all use it.
        /// </summary>
        private SynthesisUI m_SynthesisUI;

        /// <summary>
        /// True only when the card is locked and has enough pieces to unlock. IsUnlockBtnShow reads
        /// it.
        /// </summary>
        private bool m_IsActive;

        public void InitData(PlaneItemData data, SynthesisUI ui)
        {
            m_PlaneItemData = data;
            m_SynthesisUI = ui;
            m_IsActive = false;
            m_ChangeNum.text = data.MyNum + "/" + data.NeedNum;
            // The fill is owned over needed, capped at 1. For example, 3 of 5 gives 0.6 and 7 of 5
            // gives 1.
            float value = (float)data.MyNum / (float)data.NeedNum;
            value = value > 1 ? 1 : value;
            m_Handle.fillAmount = value;
            m_AttributeTxt.text = LanuageManager.Instance.GetLanguageDesc(114) + "+" + data.AttributeTxt;

            m_NameTxt.text = LanuageManager.Instance.GetLanguageDesc(int.Parse(data.Name));

            m_LockAttributeTxt.text = LanuageManager.Instance.GetLanguageDesc(114) + "+" + data.AttributeTxt;

            m_LockNameTxt.text = LanuageManager.Instance.GetLanguageDesc(int.Parse(data.Name));

            m_LockHuoLiText.text = LanuageManager.Instance.GetLanguageDesc(115) + data.Power.ToString();
            m_UnLockHuoLiLeftText.text= LanuageManager.Instance.GetLanguageDesc(115) + data.Power.ToString();
            // RefreshPlaneItem reads m_Handle.fillAmount, so the fill must be set before this
            // call.
            RefreshPlaneItem();
            // Quality is 1-based: quality 1 takes the first frame sprite in the list.
            m_UnlockKuang.sprite = m_SynthesisUI.m_ShipQualityList[data.Quality - 1];
        }

        /// <summary>
        /// Rewrites only the localized texts from the stored data. Counts, fill and layout stay as
        /// they are.
        /// </summary>
        public void OnRefresh()
        {
            m_AttributeTxt.text = LanuageManager.Instance.GetLanguageDesc(114) + "+" + m_PlaneItemData.AttributeTxt;

            m_NameTxt.text = LanuageManager.Instance.GetLanguageDesc(int.Parse(m_PlaneItemData.Name));

            m_LockAttributeTxt.text = LanuageManager.Instance.GetLanguageDesc(114) + "+" + m_PlaneItemData.AttributeTxt;

            m_LockNameTxt.text = LanuageManager.Instance.GetLanguageDesc(int.Parse(m_PlaneItemData.Name));

            m_LockHuoLiText.text = LanuageManager.Instance.GetLanguageDesc(115) + m_PlaneItemData.Power.ToString();
            m_UnLockHuoLiLeftText.text = LanuageManager.Instance.GetLanguageDesc(115) + m_PlaneItemData.Power.ToString();
        }

        public void RefreshPlaneItem()
        {
            // Starts from a default unlocked-looking layout with every button hidden. Each branch
            // below then turns on what its state needs.
            m_IsActive = false;
            m_Handle.gameObject.SetActive(false);
            m_UseBtn.gameObject.SetActive(false);
            m_UsingBtn.gameObject.SetActive(false);
            m_Scrollbar.gameObject.SetActive(false);
            m_UnlockBtn.gameObject.SetActive(false);
            m_HuoQuText.gameObject.SetActive(false);
            m_LockKuang.gameObject.SetActive(false);
            m_UnlockKuang.gameObject.SetActive(true);
            m_UnLockHuoLiLeftText.gameObject.SetActive(true);
            
            m_LockBack.SetActive(false);
            m_UnLockBack.SetActive(true);


            // 如果已经解锁
            if (m_PlaneItemData.IsUnlock)
            {

                // 如果当前正在佩戴上
                if (m_PlaneItemData.IsUse)
                {
                    m_Handle.gameObject.SetActive(true);
                    m_UseBtn.gameObject.SetActive(false);
                    m_UsingBtn.gameObject.SetActive(true);

                    SetImage(m_PlaneItemData.Realpicture);

                }
                else // 如果没有佩戴
                {
                    m_Handle.gameObject.SetActive(true);
                    m_UseBtn.gameObject.SetActive(true);
                    

                    SetImage(m_PlaneItemData.Realpicture);
                }

                // The progress bar and the get hint are hidden on any unlocked card.
                m_Scrollbar.gameObject.SetActive(false);
                m_HuoQuText.gameObject.SetActive(false);

            }
            else
            {
                // 当数量为0 并且需要的数量不为 0 
                if (m_PlaneItemData.MyNum == 0 && m_PlaneItemData.NeedNum != 0)
                {
                    // Locked with no pieces shows the dark image, the lock background and the lock
                    // frame. A locked card that needs 0 pieces skips this branch even when it owns
                    // none.
                    m_Handle.gameObject.SetActive(false);
                    m_UnlockBtn.gameObject.SetActive(false);
                    m_Scrollbar.gameObject.SetActive(false);

                    SetImage(m_PlaneItemData.Blackpicture);

                    m_LockBack.SetActive(true);
                    m_UnLockBack.SetActive(false);

                    m_LockKuang.gameObject.SetActive(true);
                    m_UnlockKuang.gameObject.SetActive(false);


                }
                else//有部分碎片但是没有收集完
                {
                    // Tests the fill set by InitData or RefreshNum. For example, 4 of 5 (0.8)
                    // shows progress with the get hint, while 5 of 5 reaches the unlockable case.
                    if (m_Handle.fillAmount < 1)
                    {
                        m_Handle.gameObject.SetActive(true);
                        m_UnlockBtn.gameObject.SetActive(false);
                        m_Scrollbar.gameObject.SetActive(true);
                        m_HuoQuText.gameObject.SetActive(true);

                        SetImage(m_PlaneItemData.Realpicture);


                    }
                    else // 收集完
                    {
                        m_Handle.gameObject.SetActive(true);
                        m_UnlockBtn.gameObject.SetActive(true);
                        m_Scrollbar.gameObject.SetActive(true);

                        SetImage(m_PlaneItemData.Realpicture);
                        // Marks the unlock button as offered, which IsUnlockBtnShow reports.
                        m_IsActive = true;


                    }
                }
            }
        }
        public bool IsUnlockBtnShow()
        {
            return m_IsActive;
        }
        public void SetImage(string name)
        {
            // A missing sprite keeps the current image instead of clearing it.
            Sprite img = m_SynthesisUI.LoadSprite(name);
            if (img == null)
            {
                return;
            }
            m_Image.sprite = img;
        }

        /// <summary>
        /// Setting MyNum also saves it under the ship id. The count text and fill are refreshed
        /// before the layout, because RefreshPlaneItem reads the new fill.
        /// </summary>
        public void SetMyMum(int num)
        {
            m_PlaneItemData.MyNum = num;
            RefreshNum();
            RefreshPlaneItem();
        }
        /// <summary>
        /// Adds to the stored count, so a negative num lowers it.
        /// </summary>
        public void AddMyMum(int num)
        {
            m_PlaneItemData.MyNum += num;
            RefreshNum();
            RefreshPlaneItem();
        }

        private void RefreshNum()
        {
            m_ChangeNum.text = m_PlaneItemData.MyNum + "/" + m_PlaneItemData.NeedNum;
            float value = (float)m_PlaneItemData.MyNum / (float)m_PlaneItemData.NeedNum;
            value = value > 1 ? 1 : value;
            m_Handle.fillAmount = value;
        }

        public void IsUnlock(bool isUnlock)
        {

            // Saves the flag, redraws this card, and then asks SynthesisUI to refresh its ships.
            m_PlaneItemData.IsUnlock = isUnlock;
            RefreshPlaneItem();
            m_SynthesisUI.RefreshPlane();
        }
        public void IsUse(bool isUse)
        {
            // Setting true also saves this ship's model and id as the one in use, while false
            // saves only the flag. Other cards are not changed here.
            m_PlaneItemData.IsUse = isUse;
            RefreshPlaneItem();
        }

        public void OnClickUseBtn()
        {
            IsUse(true);
            m_SynthesisUI.SetUsingPlane(m_PlaneItemData.ID);
            AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
        }

        public void OnClickUnlockBtn()
        {
            // Uses the same fill test that shows the unlock button, so nothing happens until the
            // fill reaches 1.
            if (m_Handle.fillAmount < 1)
            {
                return;
            }
            // 解锁
            IsUnlock(true);
            // 佩戴
            IsUse(true);
            // Runs before PlaneGetUI opens, because that popup reads the ship in use from the same
            // SynthesisUI.
            m_SynthesisUI.SetUsingPlane(m_PlaneItemData.ID);
            // Spends the needed pieces; leftover pieces remain, such as 7 owned and 5 needed
            // leaving 2, and the card shows the saved count.
            SetMyMum(m_PlaneItemData.MyNum - m_PlaneItemData.NeedNum);
            m_SynthesisUI.SetPlaneRedPoint();
            // Opens the reward popup with this card's SynthesisUI as userData, which PlaneGetUI
            // keeps in its OnInit.
            UIManager.Instance.OpenUIForm<PlaneGetUI>(10004, "PlaneGetUI", m_SynthesisUI);

            AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
            // Sends an unlock event that carries the ship id as a string.
            DotManager.Instance.SDKDotRecordSend(DotManager.UnlockPlanet, new object[] { "planet",m_PlaneItemData.ID.ToString()});

        }

    }
}
