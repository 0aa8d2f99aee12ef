/*
 * Runs the pause panel. Music and vibration each have an on and an off button, and only the one
 * matching the current CultureUI.SettingUI flag is visible. Clicking the visible button swaps the
 * pair, stores the new value in PlayerPrefs as 1 or 0 and updates the flag, and a music change
 * also switches background audio. Return Game hides the panel and clears GameIsPause, while Return
 * Menu hands over to BattleUI's give-up flow. SetInfo must run before any click, since it
 * registers the listeners and supplies BattleUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseUI : MonoBehaviour
{
    GameObject PausePanel;
    Button VibrateBtn;
    Button VibrateCloseBtn;
    Button MusicBtn;
    Button MusicCloseBtn;
    Button ReturnMenu;
    Button ReturnGame;
    private BattleUI battleUI;
    private bool IsInit = false;
    /// <summary>
    /// The IsInit guard lets SetInfo run on every showing without adding the listeners twice.
    /// </summary>
    void Init()
    {
        if (!IsInit)
        {
            PausePanel = transform.Find("PausePanel").gameObject;
            VibrateBtn = PausePanel.transform.Find("VibrateBtn").GetComponent<Button>();
            VibrateCloseBtn = PausePanel.transform.Find("VibrateCloseBtn").GetComponent<Button>();
            MusicBtn = PausePanel.transform.Find("MusicBtn").GetComponent<Button>();
            MusicCloseBtn = PausePanel.transform.Find("MusicCloseBtn").GetComponent<Button>();
            ReturnMenu = PausePanel.transform.Find("ReturnMenu").GetComponent<Button>();
            ReturnGame = PausePanel.transform.Find("ReturnGame").GetComponent<Button>();

            VibrateBtn.onClick.AddListener(OnClickVibrateBtn);
            VibrateCloseBtn.onClick.AddListener(OnClickVibrateCloseBtn);
            MusicBtn.onClick.AddListener(OnClickMusicBtn);
            MusicCloseBtn.onClick.AddListener(OnClickMusicCloseBtn);
            ReturnMenu.onClick.AddListener(OnClickReturnMenu);
            ReturnGame.onClick.AddListener(OnClickReturnGame);
            IsInit = true;
        }
    }
    public void SetInfo(BattleUI battle)
    {
        Init();
        battleUI = battle;
        // A visible on button means the setting is on, and clicking it turns the setting off.
        if (CultureUI.SettingUI.IsMusic)
        {
            MusicBtn.gameObject.SetActive(true);
            MusicCloseBtn.gameObject.SetActive(false);
        }
        else
        {
            MusicBtn.gameObject.SetActive(false);
            MusicCloseBtn.gameObject.SetActive(true);
        }

        if (CultureUI.SettingUI.IsVibrate)
        {
            VibrateBtn.gameObject.SetActive(true);
            VibrateCloseBtn.gameObject.SetActive(false);
        }
        else
        {
            VibrateBtn.gameObject.SetActive(false);
            VibrateCloseBtn.gameObject.SetActive(true);
        }
    }
    void OnClickVibrateBtn()
    {
        VibrateBtn.gameObject.SetActive(false);
        VibrateCloseBtn.gameObject.SetActive(true);
        // Vibration is saved as 0 for off and 1 for on under the key IsVibrate; IsMusic follows
        // the same rule.
        PlayerPrefs.SetInt("IsVibrate",0);
        CultureUI.SettingUI.IsVibrate = false;
    }
    void OnClickVibrateCloseBtn()
    {
        VibrateBtn.gameObject.SetActive(true);
        VibrateCloseBtn.gameObject.SetActive(false);
        PlayerPrefs.SetInt("IsVibrate", 1);
        CultureUI.SettingUI.IsVibrate = true;
    }
    void OnClickMusicBtn()
    {
        MusicBtn.gameObject.SetActive(false);
        MusicCloseBtn.gameObject.SetActive(true);
        PlayerPrefs.SetInt("IsMusic", 0);
        CultureUI.SettingUI.IsMusic = false;
        // The new flag goes straight to PlayBGAudio so audio follows the button at once.
        SingtonTemplet<LevelModel>.Instance.PlayBGAudio(CultureUI.SettingUI.IsMusic);
    }
    void OnClickMusicCloseBtn()
    {
        MusicBtn.gameObject.SetActive(true);
        MusicCloseBtn.gameObject.SetActive(false);
        PlayerPrefs.SetInt("IsMusic", 1);
        CultureUI.SettingUI.IsMusic = true;
        SingtonTemplet<LevelModel>.Instance.PlayBGAudio(CultureUI.SettingUI.IsMusic);
    }
    void OnClickReturnMenu()
    {
        // Switches the level type back to Normal, hides the menu and unpauses before handing
        // over to the give-up flow.
        battleUI.IsGiveUpEnterfail = false;
        SingtonTemplet<LevelTypeManager>.Instance.CurLevelType = LevelType.Normal;
        this.gameObject.SetActive(false);
        SingtonTemplet<LevelModel>.Instance.GameIsPause = false;
        battleUI.OnClickGiveUp();
        battleUI.ResetGold();
    }
    /// <summary>
    /// Only hides the panel and clears the pause flag; the level and gold are left as they are.
    /// </summary>
    void OnClickReturnGame()
    {
        gameObject.SetActive(false);
        SingtonTemplet<LevelModel>.Instance.GameIsPause = false;
    }
}
