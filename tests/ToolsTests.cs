/*
 * Drives the game through its tools, menus, effects and data lookups using simulated frames, taps,
 * triggers and key presses, then checks the resulting scene, saved preferences and logged
 * analytics lines. GameWorld boots or resets the save and scene, and Host advances time and input.
 * The static helpers at the end turn repeated steps and log output into values that can be
 * compared. Each test boots or resets first, so no state carries over from an earlier test. Fire,
 * Strip and Dots are the helpers the longer tests build on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ConfigModel;
using CultureUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameWorld;
using static Scene;

public class ToolsTests
{
    /// <summary>
    /// Both properties look the instance up on every read, so after a reboot or a rebuilt screen
    /// they return the current one, not a stale reference.
    /// </summary>
    static LevelModel Level { get { return SingtonTemplet<LevelModel>.Instance; } }

    static SynthesisUI Menu { get { return UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI); } }

    [Fact]
    public void LevelJumpResetsToTheTypedBigLevelAndClearDeletesTheSave()
    {
        // Starting from saved level 2, the player fires until the level model reports small level
        // index 2. GO with an empty input field keeps the battle open at id 2002, while typing 3
        // moves to the menu at LEVEL 3 and drops the MyPlanetNum_1 save.
        GameWorld.Boot(("levelId", 2));
        Fire(() => Level.CurLevelIndex == 2);
        Button go = GameWorld.Find<Button>("Canvas/GO");

        Host.Tap(go);
        Host.Frame();
        Assert.Equal(2002, Level.CurLevelId);
        Assert.NotNull(GameObject.Find("Canvas/UI_Battle"));

        GameWorld.Find<InputField>("Canvas/InputField").text = "3";
        Host.Tap(go);
        // The run lasts 1.1 s after the tap, and by then the battle screen is expected to be gone
        // and the menu panel shown.
        Host.Run(1.1f);
        Assert.Equal(3001, Level.CurLevelId);
        Assert.Null(GameObject.Find("Canvas/UI_Battle"));
        Assert.True(Menu.transform.Find("Panel").gameObject.activeSelf);
        Assert.Equal("LEVEL 3", Menu.transform.Find("LevelNum").GetComponent<Text>().text);
        Assert.False(PlayerPrefs.HasKey("MyPlanetNum_1"));

        Assert.True(PlayerPrefs.HasKey("MyMoney"));
        // Clear is checked against MyMoney, a key shown to exist just before the tap.
        Host.Tap(GameWorld.Find<Button>("Canvas/Clear"));
        Assert.False(PlayerPrefs.HasKey("MyMoney"));
    }

    [Fact]
    public void LevelTestStartsAtItsLevelAndShowFpsShowsTheFrameRate()
    {
        GameWorld.Reset();
        Scene.Load();
        // LevelTest is added while its object is inactive, so BigLevel is already 3 when Unity
        // runs Awake and OnEnable on activation. The wheel further down uses the same pattern.
        GameObject tools = Host.Placeholder("LevelTest");
        tools.SetActive(false);
        tools.AddComponent<LevelTest>().BigLevel = 3;
        tools.SetActive(true);
        Text fps = Host.Placeholder("ShowFPS").AddComponent<ShowFPS>().FPS;
        // After 3.5 s the battle is expected to show big level 3 at id 3002, and the frame-rate
        // label to read 50.00, so Host runs 50 frames per simulated second.
        Host.Run(3.5f);

        Assert.Equal("LEVEL3", GameWorld.Find<Text>("Canvas/UI_Battle/Global/LevelInfo/LevelNum").text);
        Assert.Equal(3002, Level.CurLevelId);
        Assert.Equal("50.00", fps.text);
    }

    [Fact]
    public void ScreensOpenOncePerIdAndHideShowAndClose()
    {
        GameWorld.BootToMenu();
        ADManager ads = GameWorld.Find<ADManager>("ADManager");
        // Ids 2 and 38 both open form 10005, so the second call reuses the open message box. The
        // same instance stays parented to Canvas, and its texts list both messages in order.
        ads.ShowMessageTips(2);
        MessageBoxUI box = UIManager.Instance.GetUIForm<MessageBoxUI>(10005);
        ads.ShowMessageTips(38);

        Assert.Same(box, UIManager.Instance.GetUIForm<MessageBoxUI>(10005));
        Assert.Same(GameObject.Find("Canvas").transform, box.transform.parent);
        Assert.Equal(new[] { "Loading video", "Firepower unlocks at a later level" }, box.GetComponentsInChildren<Text>().Select(t => t.text));

        UIManager.Instance.HideUIForm(10005);
        Assert.False(box.gameObject.activeSelf);
        UIManager.Instance.ShowUIForm(10005);
        Assert.True(box.gameObject.activeSelf);
        GameObject shown = box.gameObject;
        // Closing destroys the screen, which Unity carries out at the end of the frame. Only after
        // Host.Frame do both references compare equal to null through Unity's overloaded ==.
        UIManager.Instance.CloseUIForm(10005);
        Host.Frame();
        Assert.True(box == null && shown == null);
        Assert.False(UIManager.Instance.HasUIForm(10005));
        Assert.False(UIManager.Instance.HasUIForm(10003));
        // Opening it again builds a new screen.
        ads.ShowMessageTips(2);
        Assert.True(UIManager.Instance.GetUIForm<MessageBoxUI>(10005).gameObject.activeInHierarchy);
    }

    /// <summary>
    /// Amounts under 1000 are expected as whole numbers. Larger ones are expected with one decimal
    /// and a k, M, B or T suffix: for example, 1234 is 1.234 thousand, shown as 1.2k, and 5e11
    /// shows as 500.0B.
    /// </summary>
    [Theory]
    [InlineData(512f, "512")]
    [InlineData(1234f, "1.2k")]
    [InlineData(5e8f, "500.0M")]
    [InlineData(5e11f, "500.0B")]
    [InlineData(1.5e12f, "1.5T")]
    public void MenuShowsMoneyWithKMBT(float money, string shown)
    {
        GameWorld.BootToMenu(("MyMoney", money));

        Assert.Equal(shown, Menu.transform.Find("MoneyTxt").GetComponent<Text>().text);
    }

    [Fact]
    public void TimeStampsCountFromTheSavedMomentAndOnlineTimeIsSavedEveryMinute()
    {
        GameWorld.BootToMenu();
        UIManager ui = UIManager.Instance;
        // OnlineTimeStamp goes through DateTimeToStamp while the other three use
        // DateTimeToStampByS. Even so, each getter is expected to return the offset that was
        // subtracted, give or take one unit for the time the test takes.
        PlayerPrefs.SetString("OnlineTimeStamp", (ui.DateTimeToStamp(DateTime.Now) - 30).ToString());
        PlayerPrefs.SetString("ReceiveTimeStamp", (ui.DateTimeToStampByS(DateTime.Now) - 90).ToString());
        PlayerPrefs.SetString("ReceiveJiachengTimeStamp", (ui.DateTimeToStampByS(DateTime.Now) - 120).ToString());
        PlayerPrefs.SetString("DoubleTimeStamp", (ui.DateTimeToStampByS(DateTime.Now) - 150).ToString());

        Assert.InRange(ui.GetOfflineTime(), 30, 31);
        Assert.InRange(ui.GetReceiveTime(), 90, 91);
        Assert.InRange(ui.GetJiachengTime(), 120, 121);
        Assert.InRange(ui.GetDoubleTime(), 150, 151);
        // After a minute of play, the offline time is expected to fall back to 0 or 1, so the
        // online stamp has been written again.
        Host.Run(60f);
        Assert.InRange(ui.GetOfflineTime(), 0, 1);
    }

    /// <summary>
    /// Each effect is expected to put its copies first and the original triangle last. Outline8
    /// with 8 copies gives 3 × 9 = 27 vertices and CircleOutline gives 33, while ModifiedShadow
    /// alone adds none and leaves the 3 input vertices.
    /// </summary>
    [Theory]
    [InlineData(typeof(Outline8), 8)]
    [InlineData(typeof(CircleOutline), 10)]
    [InlineData(typeof(ModifiedShadow), 0)]
    public void MeshEffectAddsItsOutlineCopiesUnderTheGraphic(Type effect, int copies)
    {
        GameWorld.Reset();
        GameObject label = Host.Placeholder("Label");
        label.AddComponent<Text>();
        var shadow = (ModifiedShadow)label.AddComponent(effect);
        var glyph = new List<UIVertex> { Vertex(0, 0), Vertex(10, 0), Vertex(0, 10) };
        var mesh = new VertexHelper();
        mesh.AddUIVertexTriangleStream(glyph);

        shadow.ModifyMesh(mesh);
        var verts = new List<UIVertex>();
        mesh.GetUIVertexStream(verts);

        Assert.Equal(3 * (copies + 1), verts.Count);
        Assert.Equal(glyph, verts.Skip(3 * copies));
        var offsets = new HashSet<Vector3>();
        // Each copy is checked as the whole glyph moved by one offset, taken from the copy's first
        // vertex, and painted in effectColor. The offsets set then shows that no two copies share
        // a position.
        for (int c = 0; c < copies; c++)
        {
            Vector3 offset = verts[3 * c].position - glyph[0].position;
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(glyph[i].position + offset, verts[3 * c + i].position);
                Assert.Equal((Color32)shadow.effectColor, verts[3 * c + i].color);
            }
            offsets.Add(offset);
        }
        Assert.Equal(copies, offsets.Count);
    }

    [Fact]
    public void BigLevelResultSlidesTheLevelStripCountsUpTheGoldAndReportsTheClaim()
    {
        var counts = new List<string>();
        // Log captures output while the game runs, so the analytics lines can be checked
        // afterwards with Dots.
        string log = Log(() =>
        {
            GameWorld.Boot();
            Assert.Equal("1@0 2@140", Strip());
            BattleUI battle = GameWorld.Find<BattleUI>("Canvas/UI_Battle");
            GameObject result = battle.transform.Find("BigLevel").gameObject, battling = battle.transform.Find("Battling").gameObject;
            var hit = new HashSet<GameObject>();
            // On small level 1 only, every live diamond is triggered once against the zhuan child
            // of the first live ring. hit.Add returns false for a diamond already used, and on
            // later levels Take(0) skips the rings.
            Fire(() => result.activeSelf && !battling.activeSelf, () =>
            {
                // Diamonds of the first small level, collected as they land on a ring.
                foreach (GameObject ring in Live("CircleOnePool").Take(Level.CurLevelIndex == 1 ? 1 : 0))
                    foreach (GameObject diamond in Live("DiamondPool").Where(hit.Add))
                        Host.Trigger(diamond, ring.transform.Find("zhuan").gameObject);
            });
            // For 250 frames the gold label is sampled, and each new value is appended. The
            // resulting count-up must start at 0, have more than three steps and never decrease.
            for (int i = 0; i < 250; i++)
            {
                Host.Frame();
                if (counts.LastOrDefault() != battle.BigLevelGold.text)
                    counts.Add(battle.BigLevelGold.text);
            }
            // The badge strip is expected to have slid left by 140, bringing badge 2 to x 0 and
            // showing badge 3 at 140.
            Assert.Equal("1@-140 2@0 3@140", Strip());
            Host.Tap(battle.transform.Find("BigLevel/ThreeGet").GetComponent<Button>());
            Host.Run(1.5f);
        });
        int[] values = counts.Select(int.Parse).ToArray();
        Assert.True(values.Length > 3 && values[0] == 0, string.Join(",", counts));
        Assert.Equal(values.OrderBy(v => v), values);
        string[] dots = Dots(log);
        // The result line is matched by pattern, since the paid money depends on play. It must be
        // a positive whole number, with ship 0 and level 1.
        Assert.Matches(@"^Dot LevelSuccessResult money=[1-9]\d* ship=0 level=1$", dots[2]);
        Assert.Equal(new[] { "Dot Login", "Dot LevelThreeAd", dots[2], "Dot LevelThreeAd_Success", "Dot LevelUp level=2" }, dots);
        Assert.Equal("LEVEL 2", Menu.transform.Find("LevelNum").GetComponent<Text>().text);
    }

    [Fact]
    public void DecorationsMoveOverFrames()
    {
        GameWorld.Reset();
        // The tilt is later read as a signed angle, turning for example 355° into -5°.
        Transform icon = Host.Placeholder("WelfareBtn").transform.Find("Icon");
        icon.gameObject.AddComponent<ImageEffect>();
        Rigidbody diamond = Host.Placeholder("Diamond").AddComponent<RandomRotator>().GetComponent<Rigidbody>();
        SpaceBallInfo space = Host.Placeholder("SpaceBall").AddComponent<SpaceBallInfo>();
        GameObject wheel = Host.Placeholder("Wheel");
        wheel.SetActive(false);
        // Acceleration is set while the wheel is inactive, so it is already in place when the
        // component first runs.
        wheel.AddComponent<ExampleWheelController>().acceleration = 10f;
        wheel.SetActive(true);
        Host.Key(KeyCode.UpArrow, true);
        var tilt = new List<int>();
        for (int i = 0; i < 100; i++)
        {
            Host.Frame();
            tilt.Add((int)Math.Round(icon.eulerAngles.z > 180f ? icon.eulerAngles.z - 360f : icon.eulerAngles.z));
        }

        // Three swings of 0.1 s (right, left, right), level again, a second's rest, then again.
        Assert.Equal(new[] { -5, 5, 0, 0, -5 }, new[] { tilt[4], tilt[9], tilt[14], tilt[63], tilt[68] });
        // At 50 frames a second each 0.1 s swing lasts 5 frames, so samples 4, 9 and 14 end the
        // three swings. Frames 14 to 63 stay level for the second's rest, and frame 68 ends the
        // first swing of the next round.
        Assert.All(tilt.GetRange(14, 50), z => Assert.Equal(0, z));
        Assert.NotEqual(Vector3.zero, diamond.angularVelocity);
        Assert.Equal(25f, space.Sun.localPosition.x, 3);
        Assert.NotEqual(Vector3.zero, space.Mercury.position);
        Assert.NotEqual(Vector3.zero, space.Earth.eulerAngles);
        // With Up held for 100 frames, which is 2 s, the expected -20 equals acceleration 10 × 2
        // s, signed negative on x.
        Assert.Equal(-20f, wheel.GetComponent<Rigidbody>().angularVelocity.x, 3);
    }

    [Fact]
    public void PopAndNudgeOnTwoElementsAtOnceEachEndInPlaceWithTheirOwnCallback()
    {
        GameWorld.Reset();
        UIEffectManager effects = Host.Placeholder("uiEffectManager").AddComponent<UIEffectManager>();
        RectTransform pop = Host.Placeholder("Pop").GetComponent<RectTransform>(), nudge = Host.Placeholder("Nudge").GetComponent<RectTransform>();
        int ends = 0;

        // The nudge starts one frame after the pop, so the two effects overlap. The callbacks add
        // 1 and 10, so 11 shows each ran exactly once, and both elements end at scale one with the
        // nudge back at zero.
        effects.ScaleEffect(pop, () => ends += 1);
        Host.Frame();
        effects.LeftRightMove(nudge, () => ends += 10);
        Host.Run(1f);

        Assert.Equal(Vector3.one, pop.localScale);
        Assert.Equal(Vector3.one, nudge.localScale);
        Assert.Equal(Vector3.zero, nudge.localPosition);
        Assert.Equal(11, ends);
    }

    [Fact]
    public void GuidePointersPulseAndTheGuideTextFadesIn()
    {
        GameWorld.Boot();
        Transform guide = Host.Placeholder("Guide").transform;
        Transform tap = guide.Find("Tap/Hand"), hold = guide.Find("Hold/Hand"), click = guide.Find("LongClick/Hand");
        tap.gameObject.AddComponent<GuideEffect>();
        hold.gameObject.AddComponent<GuideLongEffect>();
        click.gameObject.AddComponent<GuideLongClickEffect>();
        Text text = guide.Find("Text").gameObject.AddComponent<GuideTextEffect>().GetComponent<Text>();
        // The text starts fully transparent, so the expected alpha of 1 after 0.5 s shows the fade
        // ran.
        text.color = new Color(1f, 1f, 1f, 0f);

        Host.Run(0.5f);
        Assert.All(new[] { tap, hold, click }, hand => Assert.Equal(new Vector3(50f, 50f, 0f), hand.localPosition));
        Assert.Equal(1f, text.color.a);
        // By 0.7 s the long-click hand has shrunk to 0.7, while hold and tap are still above 0.75.
        // By 1.3 s hold has reached 0.7 as well, and the tap hand stays between 0.75 and 0.99.
        Host.Run(0.2f);
        Assert.Equal(0.7f, click.localScale.x, 3);
        Assert.True(hold.localScale.x > 0.75f && tap.localScale.x > 0.75f);
        Host.Run(0.6f);
        Assert.Equal(0.7f, hold.localScale.x, 3);
        Assert.Equal(0.7f, click.localScale.x, 3);
        Assert.InRange(tap.localScale.x, 0.75f, 0.99f);
    }

    [Fact]
    public void ParticleHelpersMeasureColourAndScaleAnEffect()
    {
        GameWorld.Reset();
        Transform effect = Host.Placeholder("HitEffect").transform;
        ParticleSystem spark = Particles(effect, "Spark", 0.2f, 1.5f), smoke = Particles(effect, "Smoke", 0.5f, 1.5f);
        ParticleSystem.MainModule main = spark.main;
        main.duration = 1f;
        smoke.emissionRate = 0f;
        ParticleSystem.EmissionModule off = Particles(effect, "Off", 0f, 9f).emission;
        off.enabled = false;

        // The expected 2 s equals Smoke's delay plus lifetime, 0.5 + 1.5. Off, with its 9 s
        // lifetime, does not raise the length because its emission is disabled. Once Spark loops,
        // the length is expected to be -1.
        Assert.Equal(2f, ParticleManager.ParticleSystemLength(effect), 3);
        ParticleManager.ParticleSystemColor(effect, new Color(1f, 0f, 0f, 1f));
        Assert.Equal(new Color(1f, 0f, 0f, 1f), spark.GetComponent<ParticleSystemRenderer>().material.color);
        // Scaling to 2 over 0.5 s is checked both through ParticleSystemScale and on Smoke's own
        // transform.
        ParticleManager.ParticleSystemDOScale(effect, 2f, 0.5f);
        Host.Run(0.5f);
        Assert.Equal(2f, ParticleManager.ParticleSystemScale(effect));
        Assert.Equal(new Vector3(2f, 2f, 2f), smoke.transform.localScale);
        main.loop = true;
        Assert.Equal(-1f, ParticleManager.ParticleSystemLength(effect));
    }

    [Fact]
    public void MenuRewardsAndUpgradesAreReported()
    {
        // Away for long (paid as the 120-minute cap) with planets earning 10 a minute.
        GameWorld.BootToMenu(("MyMoney", 1000f), ("MyPlanetNum_1", 5), ("OnlineTimeStamp", "0"));
        string log = Log(() =>
        {
            Menu.AddOfflineMoney(3);
            Host.Run(0.5f);
            Menu.OnClickAttributeBuyBtn();
            Menu.OnClickTimeLimitedWelfareRecieveBtn();
            Host.Run(0.5f);
        });
        // The expected 3600 equals the 120-minute cap × 10 a minute × the 3 passed to
        // AddOfflineMoney. The buy button is expected to report skill 200002 reaching level 2, and
        // the welfare button the three double-reward lines.
        Assert.Equal(new[] { "Dot OfflineAd", "Dot OfflineReceive money=3600", "Dot OfflineAd_Success",
            "Dot SkillUp skillid=200002 skilllevel=2", "Dot DoubleAd", "Dot DoubleReceive", "Dot DoubleAd_Success" }, Dots(log));
    }

    [Fact]
    public void GameLoadsEveryTableAndFindsWhatItLooksUp()
    {
        GameWorld.BootToMenu(("levelId", 2), ("MyPlanetNum_2", 2));
        JsonManager json = SingtonTemplet<JsonManager>.Instance;

        // Saved level 2 maps to level info 2001 and total level info 2. The colour lookup must
        // return a non-zero id that matches its colour table entry.
        Assert.Equal(2001, Level.GetLevelInfo().Id);
        Assert.Equal(2, json.GetLevelCount(2).Count);
        Assert.Equal(2, Level.GetTotalLevelInfo().Id);
        Assert.NotEqual(0, Level.GetCurColorId());
        Assert.Equal(Level.GetCurColorId(), Level.GetLevelColor().Id);
        // A level of one ring holds its only entry without a '|'.
        Level.GetLevelInfo().ModelNum = "1006,-1";
        // The single entry "1006,-1" is expected to split at the comma into colour id 1006 and
        // cycle direction -1.
        Assert.Equal(1006, Level.GetCurColorId());
        Assert.Equal(-1, Level.GetCurCycleDir());
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, new[] { 1, 2, 3, 4, 5 }.Select(id => json.GetUnLockData(id).Id));
        Assert.Equal("Thunder", SingtonTemplet<LanuageManager>.Instance.GetLanguageDesc(int.Parse(Menu.GetSpaceShipData().Name)));
        Assert.Equal(4, Menu.GetNeedShipNum());
        Assert.Equal(2 * 3f, Menu.GetSpeedMoneyNum());
        // The inner call builds the Develop list from the table, and the outer one turns it into a
        // dictionary whose keys must include the five checked ids.
        json.DeserializeJsonToList(json.DeserializeJsonToList<DevelopModelInfo, Develop>(), out Dictionary<int, Develop> develop);
        Assert.All(new[] { 100001, 200001, 300001, 400001, 500001 }, id => Assert.True(develop.ContainsKey(id)));
    }

    // Holds fire for half a second at a time, as a player would, until done (at most a minute).
    static void Fire(Func<bool> done, Action eachRound = null)
    {
        // Each round holds for 0.5 s and releases for 0.5 s, so 60 rounds cap the wait at one
        // simulated minute. eachRound runs after every round, and the final assert fails the test
        // if done never becomes true.
        for (int i = 0; i < 60 && !done(); i++)
        {
            Host.Press();
            Host.Run(0.5f);
            Host.Release();
            Host.Run(0.5f);
            eachRound?.Invoke();
        }
        Assert.True(done());
    }

    static ParticleSystem Particles(Transform effect, string name, float delay, float lifetime)
    {
        GameObject go = effect.Find(name).gameObject;
        // The renderer is added before the system. Each system is made non-looping with the given
        // start delay and lifetime, so its length stays finite.
        go.AddComponent<ParticleSystemRenderer>();
        ParticleSystem particles = go.AddComponent<ParticleSystem>();
        ParticleSystem.MainModule main = particles.main;
        main.loop = false;
        particles.startDelay = delay;
        particles.startLifetime = lifetime;
        return particles;
    }

    // The level-number badges on show, as "number@x" from left to right.
    static string Strip()
    {
        Transform strip = GameObject.Find("Canvas/LevelEffectObj").transform;
        var shown = new List<Transform>();
        for (int i = 0; i < strip.childCount; i++)
            if (strip.GetChild(i).gameObject.activeSelf)
                shown.Add(strip.GetChild(i));
        // Badges are ordered by x and printed as their label text, an @ and x rounded to a whole
        // number, for example "1@0 2@140".
        return string.Join(" ", shown.OrderBy(t => t.localPosition.x).Select(t => t.Find("Text").GetComponent<Text>().text + "@" + Math.Round(t.localPosition.x)));
    }

    static UIVertex Vertex(float x, float y)
    {
        // Vertices are opaque white, so any colour an effect applies to its copies shows up in the
        // checks.
        return new UIVertex { position = new Vector3(x, y, 0f), color = new Color32(255, 255, 255, 255) };
    }

    static string[] Dots(string log)
    {
        // Only lines starting with "[Log] Dot " are kept. Substring(6) drops the six characters of
        // "[Log] ", leaving for example "Dot Login".
        return log.Split('\n').Where(l => l.StartsWith("[Log] Dot ")).Select(l => l.Substring(6).Trim()).ToArray();
    }
}
