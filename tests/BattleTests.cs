using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CultureUI;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameWorld;
using static Scene;

public class BattleTests
{
    [Fact]
    public void PressingStartOverTheMenuStartsTheBattleAndPressesOverOtherUiFireNothing()
    {
        GameWorld.BootToMenu(("levelId", 3), ("OrangeDiamond", 1));
        // Read before the start so the camera's move of 3 units forward in z can be checked to
        // three decimal places.
        float cameraZ = Camera.main.transform.localPosition.z;

        StartFromMenu();
        Host.Run(1.5f);

        Assert.False(UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI).transform.Find("Panel").gameObject.activeSelf);
        Assert.Equal("LEVEL3", Text("Global/LevelInfo/LevelNum"));
        Assert.Equal(cameraZ + 3f, Camera.main.transform.localPosition.z, 3);
        Host.Press("LevelPro");
        Host.Run(0.3f);
        Assert.Empty(Live(PoolConfig.R_BullePool));
        // The Release turns into an up only on the following frame, and the Frame lets it clear
        // before the next press.
        Host.Release();
        Host.Frame();
        // A press over nothing leaves pointer-over false; 0.1 s runs 5 frames, as Run takes
        // ceil(0.1 / 0.02 - 1e-4), so float error cannot round it up to 6.
        Host.Press();
        Host.Run(0.1f);
        Assert.NotEmpty(Live(PoolConfig.R_BullePool));
    }

    [Fact]
    public void HoldingFireLaysTheRingsPieceByPieceAndRaisesTheBigLevelProgress()
    {
        GameWorld.Boot();

        Host.Press();
        Host.Run(0.1f);
        Assert.NotEmpty(Live(PoolConfig.R_BullePool));
        // After 5 frames of fire the first ring has begun but is not yet its full 36 pieces.
        Assert.InRange(Live(PoolConfig.R_CircleOnePool).Count, 1, 35);
        FireUntil(() => Model.CurCycle == 1);
        Assert.Equal(36, Live(PoolConfig.R_CircleOnePool).Count);
        // Big level 1 has 36+48+60 pieces in small level 1 and 36+48 in small level 2.
        Assert.Equal("15%", Text("Global/LevelInfo/LevelPro"));
        // A crit burst of 9 on the second ring stops at its last slot.
        FireUntil(() => Model.CurCycle == 2);
        Assert.Equal(48, Live(PoolConfig.R_CircleTwoPool).Count);
        // The shown percentages are rounded down: 36/228 = 15.8% shows 15%, (36+48)/228 = 36.8%
        // shows 36%, and (36+48+60)/228 = 63.2% shows 63%.
        Assert.Equal("36%", Text("Global/LevelInfo/LevelPro"));
        FireUntil(() => Model.CurCycle == 3);
        Assert.Equal("63%", Text("Global/LevelInfo/LevelPro"));
    }

    [Fact]
    public void RingsTakeTheirColourAndDirectionFromTheLevelTable()
    {
        GameWorld.Boot();

        // More than two pieces, so the second piece that AssertRing reads exists.
        FireUntil(() => Live(PoolConfig.R_CircleOnePool).Count > 2);
        // Colours are given as 0..255 channel values divided by 255; the first ring runs in
        // direction +1 and the second in -1.
        AssertRing(PoolConfig.R_CircleOnePool, new Color(86 / 255f, 204 / 255f, 242 / 255f), 1);
        FireUntil(() => Live(PoolConfig.R_CircleTwoPool).Count > 2);
        AssertRing(PoolConfig.R_CircleTwoPool, new Color(235 / 255f, 87 / 255f, 87 / 255f), -1);
    }

    [Theory]
    [InlineData(3, 2, 1)] // "1,30,30,(9-10)$(18)": one range, one gold slot
    [InlineData(6, 4, 0)] // "1,20,40,(10-11)&1,40,40,(28-29)": two groups
    [InlineData(8, 4, 0)] // "1,30,50,(4-5,22-23)": two ranges
    public void ObstaclesAreBuiltFromTheLevelTable(int bigLevel, int plain, int gold)
    {
        GameWorld.BootToMenu(("levelId", bigLevel));

        List<GameObject> obstacles = Live(PoolConfig.R_ObstacleOnePool);
        // Plain obstacles keep their zhuan child active and gold ones have it inactive; in the
        // first case range 9-10 gives two plain and slot 18 one gold.
        Assert.Equal(plain, obstacles.Count(o => o.transform.Find("zhuan").gameObject.activeSelf));
        Assert.Equal(gold, obstacles.Count(o => !o.transform.Find("zhuan").gameObject.activeSelf));
    }

    [Fact]
    public void EachHitOnAPowerOrbTakesWeaponPowerOffItsNumberUntilItBreaks()
    {
        GameWorld.BootToMenu(("levelId", 2), ("BlackChangeSpeed", 1));
        StartFromMenu();
        Host.Run(1.5f);
        GameObject orb = Live(PoolConfig.R_PowerPool).Single();
        Text number = GameObject.Find("Canvas/UI_Battle/PowerPool").GetComponentsInChildren<Text>().Single(t => t.name == "PromptDesc");
        Assert.Equal("60", number.text);

        // The ring reaches the orb at its slot (18), the pieces from there on leave the ring and the
        // progress, then each bullet takes the equipped plane 1's power 10 x 1.1 (plane 2 is being collected).
        Host.Press();
        // Wait until the ring has passed slot 18, so index 18 exists to meet the orb.
        Assert.True(RunUntil(() => Live(PoolConfig.R_CircleOnePool).Count > 19, 1f));
        Host.Trigger(Live(PoolConfig.R_CircleOnePool)[18].transform.Find("zhuan").gameObject, orb);
        Host.Frame();
        // Only slots 0 to 17 remain on the ring.
        Assert.Equal(18, Live(PoolConfig.R_CircleOnePool).Count);
        string progress = Text("Global/LevelInfo/LevelPro");
        Assert.True(RunUntil(() => number.text != "60", 1f));
        // One bullet takes 10 x 1.1 = 11, so 60 becomes 49.
        Assert.Equal("49", number.text);
        Assert.True(RunUntil(() => number.text == "0", 1f));
        // The progress text stays put while the orb is being broken and moves again once its
        // number reaches 0.
        Assert.Equal(progress, Text("Global/LevelInfo/LevelPro"));
        Assert.True(RunUntil(() => Text("Global/LevelInfo/LevelPro") != progress, 1f));
        Host.Release();
        // After the release the broken orb leaves the power pool within 3 s.
        Assert.True(RunUntil(() => Live(PoolConfig.R_PowerPool).Count == 0, 3f));
        // Each slot is laid and counted once: 36 of big level 2's 168 pieces.
        FireUntil(() => Model.CurCycle == 1);
        Assert.Equal(36, Live(PoolConfig.R_CircleOnePool).Count);
        // 36 of 168 is 21.4%, shown as 21%.
        Assert.Equal("21%", Text("Global/LevelInfo/LevelPro"));
    }

    [Fact]
    public void EachDiamondThatReachesTheLastRingPaysTheLevelsGoldPerCube()
    {
        GameWorld.Boot();
        FireUntil(() => Model.CurCycle == 2);
        // Ring two is done and the third has begun, so its first piece stands in for the ring the
        // diamonds reach.
        FireUntil(() => Live(PoolConfig.R_CircleThreePool).Count > 0);
        Assert.Equal("0", Text("Global/GoldInfo/Gold"));

        GameObject piece = Live(PoolConfig.R_CircleThreePool)[0].transform.Find("zhuan").gameObject;
        foreach (GameObject diamond in Live(PoolConfig.R_DiamondPool))
        {
            Host.Trigger(diamond, piece);
            // The ring's push carries the diamond off, as the physics engine would move it.
            diamond.transform.position += diamond.GetComponent<Rigidbody>().velocity.normalized * 3f;
        }

        // Every diamond must be gone within 5 s (250 frames) before the gold total is read.
        Assert.True(RunUntil(() => Live(PoolConfig.R_DiamondPool).Count == 0, 5f));
        Assert.Equal("15", Text("Global/GoldInfo/Gold"));
    }

    [Fact]
    public void HoldingWhileAGuideIsUpFiresNothingUntilAPressClosesIt()
    {
        GameWorld.BootToMenu(("levelId", 2));
        // Holding over the start button starts the battle and keeps the pointer down for 1.9 s (95
        // frames) while the guide is up; no bullet may appear.
        Host.Press("StartBtn");
        Host.Run(1.9f);
        Assert.Empty(Live(PoolConfig.R_BullePool));
        Assert.True(GameObject.Find("GlobalGuide/BlackChangeSpeedPanel").activeSelf);
        Host.Release();
        Host.Run(0.2f);

        // A fresh press over nothing closes the guide and fires within the same 0.1 s.
        Host.Press();
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("GlobalGuide/BlackChangeSpeedPanel"));
        Assert.NotEmpty(Live(PoolConfig.R_BullePool));
    }

    [Fact]
    public void ClearingASmallLevelFormsTheBallShowsThePanelAndGlidesToTheNextPlanet()
    {
        GameWorld.Boot();
        FireUntil(() => Model.CurCycle == 3);

        // Within 2 s of the third ring the ball forms; the LittleLevel panel then replaces
        // Battling, and Battling returns within 1.5 s.
        Assert.True(RunUntil(() => Live(PoolConfig.R_BallPool).Count == 1, 2f));
        Transform ball = Live(PoolConfig.R_BallPool)[0].transform;
        Assert.True(RunUntil(() => Shown("LittleLevel") && !Shown("Battling"), 1f));
        Assert.True(ball.localScale.x >= 1f); // grown in from nothing
        Assert.True(RunUntil(() => Shown("Battling"), 1.5f));
        Assert.False(Shown("LittleLevel"));
        Assert.True(RunUntil(() => Live(PoolConfig.R_ObstacleOnePool).Count > 0, 2f));
        Assert.Equal(15f, Weapon.position.z, 3); // the next planet sits at z 30
        Assert.Equal(4, Live(PoolConfig.R_ObstacleOnePool).Count); // "1,0,0,(8-9,26-27)"
    }

    [Fact]
    public void AnInterstitialAfterThreeMinutesAdvancesOnCloseAndWithNoAdLoadedAtOnce()
    {
        GameWorld.Boot();
        // Three minutes of play, 9000 frames, with no input.
        Host.Run(180f);
        AdStandIn.FailNextLoad = true; // the ad that replaces the one shown fails to load

        string log = ClearFirstSmallLevel();
        Assert.Contains("HandleAdClosed", log);

        // Back to big level 1 with the level jump; after the 600 s cooldown no ad is loaded.
        GameWorld.Find<InputField>("Canvas/InputField").text = "1";
        // Typing 1 into the level field and tapping GO jumps back to big level 1.
        Host.Tap(GameWorld.Find<Button>("Canvas/GO"));
        Host.Run(600f);
        StartFromMenu();
        Host.Run(1.5f);
        log = ClearFirstSmallLevel();
        // The load failure set earlier leaves no ad to open on this clear.
        Assert.DoesNotContain("HandleAdOpened", log);
    }

    [Fact]
    public void TheBlackHoleShrinksUnderFireGrowsBackAndWhenItBreaksPaysGoldAndAFragment()
    {
        // A player who owns plane 1, so the fragments go to plane 2 (4 needed).
        GameWorld.BootToMenu(("levelId", 2), ("BlackChangeSpeed", 1), ("IsUnlock_1", 1), ("IsUse_1", 1), ("UseName", "Weapon1"), ("UseID", 1));
        StartFromMenu();
        Host.Run(1.5f);
        // Small level 2, ring 2 of big level 2; the hole then has up to 5 s to appear and 1 s to
        // settle.
        FireUntil(() => Model.CurLevelIndex == 2 && Model.CurCycle == 2);
        Assert.True(RunUntil(() => Live(PoolConfig.R_BlackHolePool).Count == 1, 5f));
        Host.Run(1f);
        GameObject hole = Live(PoolConfig.R_BlackHolePool)[0];
        Transform black = hole.transform.Find("heidong_gai/Black");

        // A short burst shrinks the inner Black part below full scale; half a second without fire
        // brings it back to 1, with no gold paid.
        FireAtHole(hole, 0.2f);
        Assert.InRange(black.localScale.x, 0.5f, 0.99f);
        Host.Run(0.5f);
        Assert.Equal(1f, black.localScale.x, 3);
        Assert.Equal("0", Text("Global/GoldInfo/Gold"));

        // A one-second burst breaks it: Black is hidden, and the plane frame grows to scale 3 and
        // shows 3.
        FireAtHole(hole, 1f);
        Assert.False(black.gameObject.activeSelf);
        Assert.True(RunUntil(() => Battle("Battling/PlaneFrame").localScale.x == 3f, 2f));
        Assert.Equal("3", Text("Battling/PlaneFrame/Text"));
        Assert.True(RunUntil(() => Text("Global/GoldInfo/Gold") == "50", 3f)); // 10 little diamonds x 5
    }

    [Fact]
    public void TappingTheExGaugeBeforeItsUnlockLevelShowsTheLockPrompt()
    {
        GameWorld.BootToMenu(("levelId", 2), ("BlackChangeSpeed", 1));
        StartFromMenu();
        Host.Run(1.5f);

        // The tap on the EX gauge at big level 2 shows only the lock prompt, which is gone again
        // after 1.1 s, and no prop starts.
        Host.Tap(Battle("Battling/EX/EXSlider").GetComponent<Button>());
        Assert.True(Shown("Guide/EXSockPrompt"));
        Host.Run(1.1f);
        Assert.False(Shown("Guide/EXSockPrompt"));
        Assert.Equal(PropType.None, PropManager.Instance.CurPropType);
    }

    [Fact]
    public void AFullExGaugeTappedShakesTheCameraThenTheShipFiresThroughObstaclesUntilItDrains()
    {
        GameWorld.BootToMenu(("levelId", 3), ("OrangeDiamond", 1));
        Image gauge = Battle("Battling/EX/EXSlider/top").GetComponent<Image>();
        Assert.Equal(0f, gauge.fillAmount);
        StartFromMenu();
        Host.Run(1.5f);
        FireUntil(() => Model.CurCycle == 2);
        Assert.InRange(gauge.fillAmount, 0.1f, 0.5f); // EX opens at level 2 (UnLock 3, less one)
        // Small level 1 again, with the level jump, until the gauge is full as it ends.
        for (int run = 0; run < 5 && gauge.fillAmount < 1f; run++)
        {
            // Each pass waits for small level 2 with the plane ready, then replays big level 3
            // from the menu, for at most five passes.
            Assert.True(RunUntil(() => Model.CurLevelIndex == 2 && Model.PlaneIsReady, 6f));
            GameWorld.Find<InputField>("Canvas/InputField").text = "3";
            Host.Tap(GameWorld.Find<Button>("Canvas/GO"));
            StartFromMenu();
            Host.Run(1.5f);
            FireUntil(() => Model.CurCycle == 2);
        }

        // Tapping the full gauge starts EX; after 0.2 s the camera is off its rest rotation while
        // it shakes.
        Host.Tap(Battle("Battling/EX/EXSlider").GetComponent<Button>());
        Host.Run(0.2f);
        Assert.Equal(PropType.EX, SingtonTemplet<PropManager>.Instance.CurPropType);
        Assert.NotEqual(Quaternion.identity, Camera.main.transform.localRotation);
        // On the next planet the ship fires by itself, and a bullet meeting an obstacle goes on.
        Assert.True(RunUntil(() => Live(PoolConfig.R_BullePool).Count > 0, 6f));
        Assert.Equal(Quaternion.identity, Camera.main.transform.localRotation);
        GameObject obstacle = Live(PoolConfig.R_ObstacleOnePool)[0];
        // During EX a bullet meeting an obstacle destroys it instead of failing the level.
        Host.Trigger(Live(PoolConfig.R_BullePool)[0], obstacle.transform.Find("zhuan").gameObject);
        Assert.True(RunUntil(() => !obstacle.activeSelf, 1f)); // blown up by the EX
        Assert.False(Model.IsFail);
        // The ring reaches the power orb at its slot (30) and waits there until bullets break the orb.
        Assert.True(RunUntil(() => Live(PoolConfig.R_CircleTwoPool).Count > 30, 3f));
        Host.Trigger(Live(PoolConfig.R_CircleTwoPool)[30].transform.Find("zhuan").gameObject, Live(PoolConfig.R_PowerPool)[0]);

        // EX ends within 8 s: the gauge is empty, the level index is still 2, and half a second
        // later no bullet is left.
        Assert.True(RunUntil(() => SingtonTemplet<PropManager>.Instance.CurPropType == PropType.None, 8f));
        Assert.Equal(0f, gauge.fillAmount);
        Assert.Equal(2, Model.CurLevelIndex);
        Host.Run(0.5f);
        Assert.Empty(Live(PoolConfig.R_BullePool));
    }

    [Fact]
    public void ExStillRunningWhenABigLevelEndsEndsThereAndGivesTheInputBack()
    {
        GameWorld.BootToMenu(("levelId", 5), ("BlackChange", 1), ("EXFirstAchieve", 1));
        StartFromMenu();
        Host.Run(1.5f);
        FireUntil(() => Model.CurLevelIndex == 2 && Model.CurCycle == 2 && Model.PlaneIsReady);
        // The gauge was filled on earlier levels; EX lasts longer than the last ring.
        Battle("Battling/EX/EXSlider/top").GetComponent<Image>().fillAmount = 1f;
        // After the tap the EventSystem object is no longer found, so taps reach no UI until the
        // big level ends.
        Host.Tap(Battle("Battling/EX/EXSlider").GetComponent<Button>());
        Assert.Null(GameObject.Find("EventSystem"));

        // EX outlasts the last ring: within 20 s the big-level reward shows, EX is off and the
        // EventSystem is back.
        Assert.True(RunUntil(() => Shown("BigLevel/Get"), 20f));
        Assert.Equal(PropType.None, SingtonTemplet<PropManager>.Instance.CurPropType);
        Assert.NotNull(GameObject.Find("EventSystem"));
        // Collecting the reward and starting again opens big level 6.
        Host.Tap(Battle("BigLevel/Get").GetComponent<Button>());
        Host.Run(1f);
        Assert.Empty(Live(PoolConfig.R_BullePool));
        StartFromMenu();
        Host.Run(1.5f);
        Assert.Equal("LEVEL6", Text("Global/LevelInfo/LevelNum"));
    }

    static LevelModel Model
    {
        get { return SingtonTemplet<LevelModel>.Instance; }
    }

    static Transform Weapon
    {
        get { return SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform; }
    }

    /// <summary>
    /// Short holds of fire, as a player taps, until done.
    /// </summary>
    static void FireUntil(Func<bool> done, float seconds = 60f)
    {
        // Each pass counts as 0.5 s: 12 frames held (0.24 s), one frame for the release, and 12
        // more frames unless done came during the hold. Since done is checked before each pass, a
        // condition already true fires nothing.
        for (float t = 0f; t < seconds && !done(); t += 0.5f)
        {
            Host.Press();
            bool over = RunUntil(done, 0.24f);
            Host.Release();
            Host.Frame();
            if (!over)
                RunUntil(done, 0.24f);
        }
    }

    /// <summary>
    /// Holds fire for a while; each bullet that reaches the hole meets it, as the physics engine would tell them.
    /// </summary>
    static void FireAtHole(GameObject hole, float seconds)
    {
        Host.Press();
        // One frame per step, so 0.2 s is about ten frames; a bullet within 4 units short of the
        // hole's z or beyond it is reported on every frame it stays there.
        for (float t = 0f; t < seconds; t += 0.02f)
        {
            Host.Frame();
            foreach (GameObject bullet in Live(PoolConfig.R_BullePool))
                if (bullet.transform.position.z >= hole.transform.position.z - 4f)
                    Host.Trigger(bullet, hole);
        }
        // The Frame lets the release register before the caller goes on.
        Host.Release();
        Host.Frame();
    }

    static void AssertRing(string pool, Color colour, int direction)
    {
        List<GameObject> pieces = Live(pool);
        Assert.Equal(colour, pieces[1].transform.Find("zhuan").GetComponent<MeshRenderer>().material.color);
        Assert.Equal(direction, Math.Sign(pieces[1].transform.position.x - Model.Center.x));
    }

    /// <summary>
    /// Clears small level 1 of the big level, then waits for the next planet; returns what the game logged meanwhile.
    /// </summary>
    static string ClearFirstSmallLevel()
    {
        // Console output is captured and restored in finally, so a failed assertion still gives
        // the console back to later tests.
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            FireUntil(() => Model.CurCycle == Model.GetCycleNum());
            // Small level 2 has begun once the weapon has glided to z 15, within 6 s.
            Assert.True(RunUntil(() => Model.CurLevelIndex == 2 && Weapon.position.z == 15f, 6f));
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
