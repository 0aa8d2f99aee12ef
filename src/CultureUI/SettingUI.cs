/*
 * Keeps the music and vibration switches and the language choice in static fields shared by every
 * instance, so other code can read IsMusic and IsVibrate without holding the form. OnInit and
 * OnRefresh reload both switches from PlayerPrefs and show or hide the "off" overlay buttons to
 * match. Each click handler flips one switch, writes 0 or 1 back under the same key and toggles
 * its overlay. For music it also tells LevelModel to start or stop background audio. SetLanguage
 * should run before the language clicks, since it fills the flag they branch on.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace CultureUI
{
    public class SettingUI : UIForm
    {
        #region 变量定义 //========================
        private static bool m_IsVibrate = true;
        private static bool m_IsMusic = true;
        /// <summary>
        /// Fallback vibrate value used when no "IsVibrate" key has been saved; any value above zero
        /// means on.
        /// </summary>
        public static int m_IntVibrate = 0;
        public static bool m_InitIsVibrate = false;

        /// <summary>
        /// Set only by SetLanguage; the language click handlers read it to pick the opposite
        /// language or the same one.
        /// </summary>
        private static bool isChinese = false;
        #endregion //======================== 变量定义

        #region 引用 //========================
        [SerializeField]
        private Button m_VibrateBtn;
        [SerializeField]
        private Button m_VibrateCloseBtn;
        [SerializeField]
        private Button m_MusicBtn;
        [SerializeField]
        private Button m_MusicCloseBtn;
        public Button m_LanguageBtn;
        public Button m_LanguageCloseBtn;
        #endregion //======================== 引用

        #region 事件 //========================
        public override void OnInit(int serialId, int depthInUI, object userData)
        {
            base.OnInit(serialId, depthInUI, userData);
            InitData();
        }

        public override void OnOpen(object userData)
        {
            base.OnOpen(userData);
        }

        public override void OnRefresh(object userData)
        {
            base.OnRefresh(userData);
            InitData();
        }
        #endregion //======================== 事件

        #region 方法 //========================
        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            m_IsMusic = true;
            m_IsVibrate = m_InitIsVibrate;
            // Music defaults to on: with no saved key, music stays 1 and IsMusic becomes true,
            // while a saved 0 gives false.
            int music = 1;
            string musicKey = "IsMusic";
            if (PlayerPrefs.HasKey(musicKey))
            {
                music = PlayerPrefs.GetInt(musicKey, music);
            }
            IsMusic = music > 0 ? true : false;
            // Without a saved key, vibration follows m_IntVibrate, so with its default of 0
            // vibration starts off.
            int vibrate = m_IntVibrate;
            string vibrateKey = "IsVibrate";
            if (PlayerPrefs.HasKey(vibrateKey))
            {
                vibrate = PlayerPrefs.GetInt(vibrateKey, vibrate);
            }
            IsVibrate = vibrate > 0 ? true : false;

            // The close buttons act as "off" overlays: each is visible exactly when its setting is
            // false.
            m_VibrateCloseBtn.gameObject.SetActive(!m_IsVibrate);
            m_MusicCloseBtn.gameObject.SetActive(!m_IsMusic);
        }
        /// <summary>
        /// Picks Chinese when LanuageManager reports a Chinese language and English otherwise, and
        /// caches that result in isChinese.
        /// </summary>
        public static void SetLanguage()
        {
            isChinese = SingtonTemplet<LanuageManager>.Instance.IsChineseLanguage();
            if (isChinese)
            {
                SingtonTemplet<LanuageManager>.Instance.SetLanguageType(LanguageType.Chinese);
            }
            else
            {
                SingtonTemplet<LanuageManager>.Instance.SetLanguageType(LanguageType.English);
            }
        }

        public static bool IsMusic
        {
            get { return m_IsMusic; }
            set { m_IsMusic = value; }
        }
        public static bool IsVibrate
        {
            get { return m_IsVibrate; }
            set { m_IsVibrate = value; }
        }


        public override void OnClose()
        {
            base.OnClose();
        }

        public void OnHide()
        {
            gameObject.SetActive(false);
        }
        #endregion //======================== 方法 

        #region 点击事件 //========================
        /// <summary>
        /// Pressing the music button turns music off: the flag and the saved key go to 0, the
        /// overlay appears and LevelModel receives false.
        /// </summary>
        public void OnClickMusic()
        {
            m_IsMusic = false;
            PlayerPrefs.SetInt("IsMusic",0);
            m_MusicCloseBtn.gameObject.SetActive(true);
            SingtonTemplet<LevelModel>.Instance.PlayBGAudio(m_IsMusic);
        }
        /// <summary>
        /// Reverse of OnClickMusic: stores 1, hides the overlay and passes true to PlayBGAudio.
        /// </summary>
        public void OnClickMusicClose()
        {
            m_IsMusic = true;
            PlayerPrefs.SetInt("IsMusic", 1);
            m_MusicCloseBtn.gameObject.SetActive(false);
            SingtonTemplet<LevelModel>.Instance.PlayBGAudio(m_IsMusic);
            AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
        }

        /// <summary>
        /// The vibration toggles only store the flag and the key; nothing here triggers a
        /// vibration.
        /// </summary>
        public void OnClickVibrate()
        {
            m_IsVibrate = false;
            PlayerPrefs.SetInt("IsVibrate", 0);
            m_VibrateCloseBtn.gameObject.SetActive(true);
            AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
        }
        public void OnClickVibrateClose()
        {
            m_IsVibrate = true;
            PlayerPrefs.SetInt("IsVibrate", 1);
            m_VibrateCloseBtn.gameObject.SetActive(false);
            AudioManager.PlayAudioEffectA(AudioConfig.UIClick);
        }

        /// <summary>
        /// Switches to the language opposite the one chosen by SetLanguage and shows the overlay;
        /// OnClickLanguageClose hides it and restores that language. Neither click changes
        /// isChinese itself.
        /// </summary>
        public void OnClickLanguage()
        {
            m_LanguageCloseBtn.gameObject.SetActive(true);
            if (isChinese)
            {
                SingtonTemplet<LanuageManager>.Instance.SetLanguageType(LanguageType.English);
            }
            else
            {
                SingtonTemplet<LanuageManager>.Instance.SetLanguageType(LanguageType.Chinese);
            }
        }
        public void OnClickLanguageClose()
        {
            m_LanguageCloseBtn.gameObject.SetActive(false);
            if (isChinese)
            {
                SingtonTemplet<LanuageManager>.Instance.SetLanguageType(LanguageType.Chinese);
            }
            else
            {
                SingtonTemplet<LanuageManager>.Instance.SetLanguageType(LanguageType.English);
            }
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
    }
}
