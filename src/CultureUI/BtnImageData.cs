/*
 * Holds four GameObject references for a button's normal, pressed, lock and lock-background
 * images, and switches their active state in pairs. Because GameObject is a reference type, every
 * copy of this struct toggles the same scene objects.
 */
using UnityEngine;

namespace CultureUI
{
	public struct BtnImageData {

        private GameObject m_UpImage;
        private GameObject m_PressImage;
        private GameObject m_LockImage;
        private GameObject m_LockBgImage;



        public BtnImageData(GameObject up, GameObject press,GameObject _lock,GameObject _lockBg)
        {
            
            m_UpImage  = up;
            m_PressImage       = press;
            m_LockImage       = _lock;
            m_LockBgImage     =_lockBg;
        }

        public GameObject UpImage
        {
            get { return m_UpImage; }
            set { m_UpImage = value; }
        }

        public GameObject PressImage
        {
            get { return m_PressImage; }
            set { m_PressImage = value; }
        }

        public GameObject LockImage
        {
            get { return m_LockImage; }
            set { m_LockImage = value; }
        }

        public GameObject LockBgImage
        {
            get { return m_LockBgImage; }
            set { m_LockBgImage = value; }
        }

        /// <summary>
        /// Swaps the up and pressed images so that only one of the two is active. Passing false
        /// shows the up image again.
        /// </summary>
        public void ShowPressImage(bool isShow)
        {
            m_UpImage.SetActive(!isShow);
            m_PressImage.SetActive(isShow);
        }

        /// <summary>
        /// The lock icon and its background always share one active state.
        /// </summary>
        public void ShowLockImage(bool isShow)
        {
            m_LockImage.SetActive(isShow);
            m_LockBgImage.SetActive(isShow);
        }

        /// <summary>
        /// Unlike ShowPressImage, this sets the up and pressed images to the same state, so it
        /// hides or shows the pair together.
        /// </summary>
        public void ShowBtnImage(bool isShow)
        {
            m_UpImage.SetActive(isShow);
            m_PressImage.SetActive(isShow);
        }

    }
}
