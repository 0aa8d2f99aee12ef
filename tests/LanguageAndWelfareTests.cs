using System;
using System.Collections.Generic;
using System.Reflection;
using CultureUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameWorld;

public class LanguageAndWelfareTests
{
    [Fact]
    public void WelfareGetPaysHalfAnHourOfIncomeAndAFragmentThroughTheRewardedAd()
    {
        // The welfare button comes with its unlock level, 3.
        GameWorld.BootToMenu(("levelId", 2));
        Assert.False(Child(Menu(), "WelfareBtn").activeSelf);
        // Five of planet 1 (weight 2) earn 10 a minute.
        GameWorld.BootToMenu(("levelId", 3), ("MyPlanetNum_1", 5));
        SynthesisUI menu = Menu();
        Assert.True(Child(menu, "WelfareBtn").activeSelf);

        menu.OnClickWelfareBtn();
        WelfareUI welfare = UIManager.Instance.GetUIForm<WelfareUI>((int)UIFormId.WelfareUI);
        Assert.Equal("300", Text(welfare, "SpMoney"));
        Assert.Equal("Thunder fragment", Text(welfare, "SpName"));

        float money = PlayerPrefs.GetFloat("MyMoney");
        welfare.OnClickGetBtn();

        Assert.Equal(money + 300, PlayerPrefs.GetFloat("MyMoney"));
        Assert.Equal(1, PlayerPrefs.GetInt("MyShipNum_2"));
        Assert.Equal(0, PlayerPrefs.GetInt("CanShip"));
        Assert.Equal(10, PlayerPrefs.GetInt("JiaCheng"));
        Assert.False(welfare.gameObject.activeSelf);
    }

    [Theory]
    // ship on its 15-minute cooldown, bonus 20 % granted a minute ago: coins with the bonus, bonus +10
    [InlineData(3, 130, 60, 360, 0, 30)]
    // the bonus was granted ten minutes ago: it has lapsed, coins without it, bonus starts again at 10
    [InlineData(3, 130, 600, 300, 0, 10)]
    // the ship cooldown is over: a fragment again, with the running bonus
    [InlineData(3, 900, 60, 360, 1, 30)]
    // a fragment while the bonus has lapsed: the bonus starts again at 10 with its timer
    [InlineData(3, 900, 700, 300, 1, 10)]
    // below the unlock level no fragment is given, however long ago the last one
    [InlineData(2, 900, 60, 360, 0, 30)]
    public void WelfarePayoutFollowsTheShipCooldownAndTheBonus(int level, int shipAge, int bonusAge, float pay, int fragments, int bonus)
    {
        GameWorld.BootToMenu(("levelId", level), ("MyPlanetNum_1", 5), ("CanShip", 0), ("JiaCheng", 20));
        PlayerPrefs.SetString("ReceiveTimeStamp", SecondsAgo(shipAge));
        PlayerPrefs.SetString("ReceiveJiachengTimeStamp", SecondsAgo(bonusAge));
        Menu().OnClickWelfareBtn();
        WelfareUI welfare = UIManager.Instance.GetUIForm<WelfareUI>((int)UIFormId.WelfareUI);
        float money = PlayerPrefs.GetFloat("MyMoney");

        welfare.OnClickGetBtn();

        Assert.Equal(money + pay, PlayerPrefs.GetFloat("MyMoney"));
        Assert.Equal(fragments, PlayerPrefs.GetInt("MyShipNum_2"));
        Assert.Equal(bonus, PlayerPrefs.GetInt("JiaCheng"));
    }

    [Fact]
    public void DoubleRewardRunsFiveMinutesThenWaitsTenAndTheLockedButtonShowsATip()
    {
        GameWorld.BootToMenu(("levelId", 4));
        SynthesisUI menu = Menu();
        GameObject doubleBtn = Child(menu, "DoubleBtn");
        GameObject lockBtn = Child(menu, "LockDoubleBtn");
        GameObject panel = Child(menu, "Panel/TimeLimitedWelfarePanelBg");
        Assert.True(doubleBtn.activeSelf);

        menu.OnClickTimeLimitedWelfarePanelCloseBtn();
        Assert.False(panel.activeSelf);
        menu.OnClickDoubleBtn();
        Assert.True(panel.activeSelf);
        menu.OnClickTimeLimitedWelfareRecieveBtn();

        Assert.Equal(1, PlayerPrefs.GetInt("CanDouble"));
        Assert.False(panel.activeSelf);
        Assert.False(doubleBtn.activeSelf);
        Assert.True(lockBtn.activeSelf);
        Assert.Equal("05:00", Text(menu, "DoubleLeftTimeText"));

        menu.OnClickLockDouble();
        MessageBoxUI box = UIManager.Instance.GetUIForm<MessageBoxUI>(10005);
        Assert.True(box.transform.Find("MessageText(Clone)").gameObject.activeSelf);

        // Five minutes pass: on the device clock (the stamp) and in game time (the label's countdown).
        PlayerPrefs.SetString("DoubleTimeStamp", (long.Parse(PlayerPrefs.GetString("DoubleTimeStamp")) - 300).ToString());
        Host.Run(302f);
        Assert.Equal(2, PlayerPrefs.GetInt("CanDouble"));
        Assert.False(lockBtn.activeSelf);
        Assert.False(doubleBtn.activeSelf);

        Host.Run(590f);
        Assert.False(doubleBtn.activeSelf);
        Host.Run(10f);
        Assert.Equal(0, PlayerPrefs.GetInt("CanDouble"));
        Assert.True(doubleBtn.activeSelf);
    }

    [Theory]
    [InlineData(false, 118)]   // 108 with plane 1's income bonus of 10 %
    [InlineData(true, 237)]
    public void BigLevelGoldIsDoubledWhileTheDoubleRewardRuns(bool boost, float paid)
    {
        GameWorld.BootToMenu(("levelId", 4), ("IsUnlock_1", 1));
        if (boost)
            Menu().OnClickTimeLimitedWelfareRecieveBtn();
        Menu().OnClickStartBtn();
        Host.Run(1.5f);
        PlayUntil(ResultShown);
        float money = PlayerPrefs.GetFloat("MyMoney");

        Host.Tap(GameObject.Find("Canvas/UI_Battle/BigLevel/Get").GetComponent<Button>());

        Assert.Equal(money + paid, PlayerPrefs.GetFloat("MyMoney"));
    }

    [Fact]
    public void SettingsToggleMusicAndVibrationAndSwitchTheLanguage()
    {
        GameWorld.BootToMenu(("levelId", 2), ("MyMoney", 100000f));
        SynthesisUI menu = Menu();
        AudioSource music = GameObject.Find("AudioManager").GetComponentsInChildren<AudioSource>()[0];
        Assert.True(music.isPlaying);
        menu.OnClickSettingBtn();
        SettingUI settings = UIManager.Instance.GetUIForm<SettingUI>(10001);

        settings.OnClickMusic();
        Assert.Equal(0, PlayerPrefs.GetInt("IsMusic"));
        Assert.False(music.isPlaying);
        settings.OnClickMusicClose();
        Host.Run(1.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("IsMusic"));
        Assert.True(music.isPlaying);
        Assert.Equal(1f, music.volume);

        // Vibration starts off; an upgrade bought shakes the device only once it is on.
        int shakes = Handheld.vibrateCount;
        menu.OnClickAttributeBuyBtn();
        Assert.Equal(shakes, Handheld.vibrateCount);
        settings.OnClickVibrateClose();
        menu.OnClickAttributeBuyBtn();
        Assert.Equal(1, PlayerPrefs.GetInt("IsVibrate"));
        Assert.Equal(shakes + 1, Handheld.vibrateCount);

        Assert.Equal("Firepower bonus", Text(menu, "AttributeTxt"));
        settings.OnClickLanguage();
        Assert.Equal("火力提升", Text(menu, "AttributeTxt"));
        settings.OnClickLanguageClose();
        Assert.Equal("Firepower bonus", Text(menu, "AttributeTxt"));
    }

    [Fact]
    public void SwitchingTheLanguageSwitchesTheScreensLabelsAndTheirFonts()
    {
        GameWorld.BootToMenu();
        // Labels of the menu and the settings screen as the editor set them up: their language row and their two fonts.
        Menu().OnClickSettingBtn();
        SettingUI settings = UIManager.Instance.GetUIForm<SettingUI>(10001);
        Host.Frame();
        Text start = Menu().transform.Find("StartBtn/Text").GetComponent<Text>();
        Text title = settings.transform.Find("Title").GetComponent<Text>();
        Assert.Equal(new[] { "Tap to start", "EnglishFont", "Settings", "EnglishFont" }, new[] { start.text, start.font.name, title.text, title.font.name });

        settings.OnClickLanguage();
        Assert.Equal(new[] { "点击开始", "ChineseFont", "设置", "ChineseFont" }, new[] { start.text, start.font.name, title.text, title.font.name });

        settings.OnClickLanguageClose();
        Assert.Equal(new[] { "Tap to start", "EnglishFont", "Settings", "EnglishFont" }, new[] { start.text, start.font.name, title.text, title.font.name });
    }

    [Theory]
    [InlineData(1)]
    [InlineData(0)]
    public void AHitSoundsAndFiringVibratesOnlyWithTheirSettingOn(int on)
    {
        GameWorld.BootToMenu(("levelId", 1), ("IsMusic", on), ("IsVibrate", on), ("LongPress", 1), ("AvoidBlack", 1));
        AudioSource effects = GameObject.Find("AudioManager").GetComponentsInChildren<AudioSource>()[1];
        Menu().OnClickStartBtn();
        Host.Run(1.5f);
        int shakes = Handheld.vibrateCount;
        // The second ring brings obstacles; a press fires at them.
        PlayUntil(() => SingtonTemplet<GameObjectPoolManager>.Instance.GetAllActiveGameObject(PoolConfig.R_ObstacleTwoPool).Count > 0);
        Host.Press();
        Host.Run(0.2f);
        Assert.Equal(on == 1, Handheld.vibrateCount > shakes);

        GameObject bullet = Active(PoolConfig.R_BullePool);
        GameObject obstacle = Active(PoolConfig.R_ObstacleTwoPool);
        Host.Trigger(bullet, obstacle.transform.Find("zhuan").gameObject);

        Assert.Equal(on == 1, effects.isPlaying && effects.clip.name == AudioConfig.Hit);
    }

    [Fact]
    public void FirstBattleHintsShowOnceAndAreRecordedWhenThePlayerPresses()
    {
        GameWorld.Boot();
        Host.Run(1.5f);
        Assert.True(BattleGuide("LongPressGuide").activeSelf);

        Host.Hold(0.5f);
        Assert.False(BattleGuide("LongPressGuide").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("LongPress"));
        // The first ring built brings the black-hole hint, which the next press dismisses.
        PlayUntil(() => SingtonTemplet<LevelModel>.Instance.CurCycle == 1);
        Assert.True(BattleGuide("AvoidBlackGuide").activeSelf);
        Host.Hold(0.2f);
        Assert.False(BattleGuide("AvoidBlackGuide").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("AvoidBlack"));

        // The second small level's first ring brings no hint back.
        PlayUntil(() => SingtonTemplet<LevelModel>.Instance.CurLevelIndex == 2 && SingtonTemplet<LevelModel>.Instance.CurCycle == 1);
        Assert.False(BattleGuide("AvoidBlackGuide").activeSelf);
        Assert.False(BattleGuide("LongPressGuide").activeSelf);
    }

    [Fact]
    public void ContinuousFireAndExHintsAdvanceOnTheirActionsAndAreRecorded()
    {
        GameWorld.Boot(("levelId", 2), ("UserIsInit", 1), ("IsUnlock_1", 1), ("LongPress", 1), ("BlackChangeSpeed", 1), ("OrangeDiamond", 1));
        Menu().OnClickStartBtn();
        Host.Run(1.5f);

        // The black-hole stage after big level 2 shows the continuous-fire hint; holding dismisses it.
        PlayUntil(() => SingtonTemplet<LevelTypeManager>.Instance.CurLevelType == LevelType.Special);
        // It comes once the camera has moved to the hole, without a press.
        for (int i = 0; i < 50 && !BattleGuide("ContinueLongPressGuide").activeSelf; i++)
            Host.Run(0.1f);
        Assert.True(BattleGuide("ContinueLongPressGuide").activeSelf);
        Host.Hold(0.2f);
        Assert.False(BattleGuide("ContinueLongPressGuide").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ContinueLongPress"));

        // From big level 3 on the EX gauge fills and shows the EX hint; using EX dismisses it and counts it.
        while (!BattleGuide("EXGuide").activeSelf)
        {
            PlayUntil(() => ResultShown() || BattleGuide("EXGuide").activeSelf);
            if (ResultShown())
            {
                Host.Tap(GameObject.Find("Canvas/UI_Battle/BigLevel/Get").GetComponent<Button>());
                Host.Frame();
                Menu().OnClickStartBtn();
            }
        }
        Host.Tap(GameObject.Find("Canvas/UI_Battle/Battling/EX/EXSlider").GetComponent<Button>());
        Assert.False(BattleGuide("EXGuide").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("EXIndex"));
    }

    [Fact]
    public void Level7UpgradeGuideHighlightsEachTargetAndAdvancesOnItsButtons()
    {
        GameWorld.Boot(("levelId", 7), ("UserIsInit", 1), ("MyMoney", 100000f));
        SynthesisUI menu = Menu();
        GameObject panel = GuideObject("CultivateClickPanel");
        // Where the layout puts the upgrade button and the second slot.
        Child(menu, "LevelUpImg").transform.position = new Vector3(120f, -400f, 0f);
        Child(menu, "UpImg").transform.position = new Vector3(-200f, -300f, 0f);
        Host.Run(0.1f);
        Assert.True(GuideObject("CultivateClick1").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("CultivateClick1"));
        Assert.Equal(new Vector2(120f, -400f), Hole(panel));

        Host.Tap(GuideButton("CultivateClickPanelBtn1"));
        Assert.Equal(100002, PlayerPrefs.GetInt("AttributeId_0"));
        Assert.False(GuideObject("CultivateClick1").activeSelf);
        Assert.True(GuideObject("CultivateClick2").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("CultivateClick2"));
        Host.Run(1f);
        Assert.Equal(new Vector2(-200f, -300f), Hole(panel));

        // Step 3 stays up, with its highlight, until its own button is tapped.
        Host.Tap(GuideButton("CultivateClickPanelBtn2"));
        Assert.Equal(1, PlayerPrefs.GetInt("CultivateClick3"));
        Host.Run(1f);
        Assert.True(GuideObject("CultivateClick3").activeSelf && panel.activeSelf && GuideObject("CultivateClickPanelHand3").activeSelf);
        Assert.Equal(180f, panel.GetComponent<RectGuidanceController>()._targetOffsetX);
        Host.Tap(GuideButton("CultivateClickPanelBtn3"));
        Assert.Equal(200002, PlayerPrefs.GetInt("AttributeId_1"));
        Assert.False(GuideObject("CultivateClick3").activeSelf || panel.activeSelf);

        // In battle the full-screen ring-layer guide closes its hole to the radius; a press closes it.
        GameObject circle = GuideObject("BlackMoreLayerPanel");
        circle.GetComponent<RectTransform>().sizeDelta = new Vector2(1080f, 1920f);
        menu.OnClickStartBtn();
        Host.Run(1.5f);
        Assert.True(circle.activeSelf);
        Assert.Equal(100f, Mask(circle, "_Slider"));
        Assert.Equal(1, PlayerPrefs.GetInt("BlackMoreLayer"));
        Host.Run(1f);
        Host.Hold(0.1f);
        Assert.False(circle.activeSelf);
    }

    [Fact]
    public void Level8WelfareGuideLeadsToTheWelfareScreenAndPaysOnItsSecondStep()
    {
        GameWorld.Boot(("levelId", 8), ("UserIsInit", 1), ("MyPlanetNum_1", 5));
        SynthesisUI menu = Menu();
        GameObject panel = GuideObject("WelfareClickPanel");
        Child(menu, "WelfareBtn").transform.position = new Vector3(300f, -600f, 0f);
        Host.Run(0.1f);
        Assert.True(GuideObject("WelfareClick").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("WelfareClick"));
        Assert.Equal(new Vector2(300f, -600f), Hole(panel));

        Host.Tap(GuideButton("WelfareBtn1"));
        WelfareUI welfare = UIManager.Instance.GetUIForm<WelfareUI>((int)UIFormId.WelfareUI);
        Assert.True(welfare.gameObject.activeSelf);
        Assert.False(GuideObject("WelfareClick").activeSelf);
        Assert.True(GuideObject("WelfareClick1").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("WelfareClick1"));
        Child(welfare, "GetImg").transform.position = new Vector3(0f, -250f, 0f);
        Host.Run(1f);
        Assert.Equal(new Vector2(0f, -250f), Hole(panel));

        float money = PlayerPrefs.GetFloat("MyMoney");
        Host.Tap(GuideButton("WelfareBtn2"));
        Assert.Equal(money + 300, PlayerPrefs.GetFloat("MyMoney"));
        Assert.Equal(1, PlayerPrefs.GetInt("MyShipNum_2"));
        Assert.False(panel.activeSelf);
    }

    static bool ResultShown() => GameObject.Find("Canvas/UI_Battle/Battling") == null && GameObject.Find("Canvas/UI_Battle/BigLevel/Get") != null;
    /// <summary>
    /// Boots as GameWorld.Boot does, with the guides' panels, hands and hints hidden as their
    /// prefabs keep them until a guide shows them (placeholder children start active).
    /// </summary>
    static GameObject BattleGuide(string name) => GameObject.Find("Canvas").transform.Find("UI_Battle/Guide/" + name).gameObject;
    static GameObject GuideObject(string name) => GameObject.Find("GlobalGuide").transform.Find(name).gameObject;
    static Button GuideButton(string name) => GuideObject(name).GetComponent<Button>();

    /// <summary>
    /// A float the guide's highlight sets on its panel's material (the stand-in keeps them unread).
    /// </summary>
    static float Mask(GameObject panel, string property)
    {
        FieldInfo floats = typeof(Material).GetField("m_Floats", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((Dictionary<int, float>)floats.GetValue(panel.GetComponent<Image>().material))[Shader.PropertyToID(property)];
    }

    static Vector2 Hole(GameObject panel) => new Vector2(Mask(panel, "_CenterX"), Mask(panel, "_CenterY"));
    static GameObject Child(Component form, string path) => form.transform.Find(path).gameObject;
    static string Text(Component form, string path) => form.transform.Find(path).GetComponent<Text>().text;
    static GameObject Active(string pool) => SingtonTemplet<GameObjectPoolManager>.Instance.GetAllActiveGameObject(pool)[0];
    static string SecondsAgo(int seconds) => UIManager.Instance.DateTimeToStampByS(DateTime.Now.AddSeconds(-seconds)).ToString();
}
