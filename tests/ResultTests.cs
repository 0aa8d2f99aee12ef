using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CultureUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameWorld;
using static Scene;

public class ResultTests
{
    // Fail screen (job 6 of the notes, issue 13 item 5).

    [Fact]
    public void FailurePastHalfwayCountsDownToTheResultWhoseReturnMenuPaysTheGold()
    {
        GameWorld.Boot();
        PlayUntil(() => Progress() >= 50 && ObstacleLive());
        HitObstacle();
        Assert.True(Shown("Fail/Continue"));
        Assert.False(Shown("Fail/FailUI"));

        Host.Run(5.5f);
        Assert.True(Shown("Fail/FailUI"));
        Assert.Equal("15", Text("Fail/FailUI/GoldBG/PowerNum"));
        // The countdown's pulse ends with the countdown.
        Host.Run(1f);
        for (int i = 0; i < 50; i++, Host.Frame())
            Assert.Equal(Vector3.one, Battle("Fail/TimeBG/TimeEffect").localScale);

        Tap("Fail/FailUI/ReturnMenu");
        Assert.Equal(15f, PlayerPrefs.GetFloat("MyMoney"));
        Assert.True(MenuShown());
    }

    [Fact]
    public void ContinueWatchesAnAdAndRevivesWithTheRingsKept()
    {
        GameWorld.Boot();
        PlayUntil(() => Progress() >= 50 && ObstacleLive());
        HitObstacle();
        int pieces = RingPieces().Count;
        float progress = Progress();

        Tap("Fail/Continue");
        Host.Frame();
        Assert.True(Shown("Battling"));
        Assert.False(Shown("Fail"));
        Assert.Equal(pieces, RingPieces().Count);
        Assert.Equal(progress, Progress());
        PlayUntil(() => Progress() > progress);
        // The panel's fade, cut short by the tap, restarts no countdown to the result.
        Host.Run(6f);
        Assert.False(Shown("Fail/FailUI"));
    }

    [Fact]
    public void GiveUpReturnsToTheMenu()
    {
        GameWorld.Boot();
        PlayUntil(() => Progress() >= 50 && ObstacleLive());
        HitObstacle();

        Tap("Fail/GiveUp");
        Assert.True(MenuShown());
        Assert.Equal("LEVEL 1", Menu().transform.Find("LevelNum").GetComponent<Text>().text);
        // The camera is back at its menu place behind the ship, so the next pull-back starts there.
        Assert.Equal(SingtonTemplet<WeaponModel>.Instance.CurWeapon.transform.position.z - Camera.main.GetComponent<CameraFlow>().PlaneCameraDisZ, Camera.main.transform.position.z, 3);
        // The next start drops the planet's centre piece in again.
        StartFromMenu();
        Transform centre = Live(PoolConfig.R_LevelObjPool)[0].transform.Find("yuanxin");
        Assert.True(centre.gameObject.activeSelf && centre.localPosition.y > 0f);
        // The given-up run's gold is not carried into the new one.
        Assert.Equal("0", Text("Global/GoldInfo/Gold"));
        // The fail panel's fade, cut short by the tap, opens no result on the new run.
        Host.Run(1f);
        Assert.False(Shown("Fail/FailUI"));
    }

    [Theory]
    [InlineData(1, 15, false)]   // big level 1's first obstacle
    [InlineData(2, 50, true)]    // big level 2's second planet, before its first ring
    public void TheContinueIsOfferedFromHalfwayOnElseTheResultOpensAtOnceAndOnce(int bigLevel, int progress, bool offered)
    {
        GameWorld.BootToMenu(("levelId", bigLevel));
        StartFromMenu();
        PlayUntil(() => Progress() >= progress);
        while (!ObstacleLive())
            Host.Frame();
        string log = Log(() => { HitObstacle(); Host.Run(1f); });

        Assert.Equal(progress, Progress());

        Assert.Equal(offered, Shown("Fail/Continue"));
        Assert.Equal(!offered, Shown("Fail/FailUI"));
        Assert.Equal(offered ? 0 : 1, Regex.Matches(log, "Dot LevelFailResult").Count);
    }

    // Big-level result (job 7 of the notes, issue 13 item 6).

    [Theory]
    [InlineData("Get", 1)]
    [InlineData("ThreeGet", 3)]   // through the rewarded ad
    public void BigLevelResultPaysTheGoldAddsTheFragmentsAndStartsTheNextBigLevel(string button, int times)
    {
        // A first launch: plane 1 is given and flown, plane 2 is the one being collected.
        GameWorld.BootToMenu(("levelId", 2));
        StartFromMenu();
        PlayUntil(ResultButtonsShown);
        Assert.Equal("3/4", Text("BigLevel/FrameBG/ScrollBarBG/ChangeNum"));
        Assert.Equal("Thunder fragment", Text("BigLevel/FrameBG/Name"));
        Assert.Equal(3, PlayerPrefs.GetInt("MyShipNum_2"));
        Assert.Equal("80", Text("Global/GoldInfo/Gold"));   // 6 diamonds of 5 on the planets, 10 from the black hole
        // With plane 1's income bonus of 10 %: counted up, reported and paid alike.
        Host.Run(1f);
        Assert.Equal("88", Text("BigLevel/PowerBg/PowerNum"));
        Assert.Equal("264", Text("BigLevel/ThreeGet/ThreeGold"));

        string log = Log(() => Tap("BigLevel/" + button));
        Assert.Contains("Dot LevelSuccessResult money=" + 88 * times + " ", log);
        Assert.Equal(88f * times, PlayerPrefs.GetFloat("MyMoney"));
        Assert.Equal(3, PlayerPrefs.GetInt("levelId"));
        Host.Frame();
        Assert.True(MenuShown());
        Assert.Equal("LEVEL 3", Menu().transform.Find("LevelNum").GetComponent<Text>().text);
    }

    [Fact]
    public void ACompletePlaneOffersTheHangar()
    {
        GameWorld.BootToMenu(("levelId", 2), ("MyShipNum_2", 1));
        StartFromMenu();
        PlayUntil(ResultButtonsShown);
        Assert.Equal("4/4", Text("BigLevel/FrameBG/ScrollBarBG/ChangeNum"));
        Assert.False(Shown("BigLevel/Get"));

        Tap("BigLevel/GOPlane");
        Assert.True(Menu().transform.Find("Panel/ChangePanel").gameObject.activeSelf);
        Assert.Equal(4, PlayerPrefs.GetInt("MyShipNum_2"));
    }

    [Fact]
    public void ABigLevelWithoutABlackHoleGrantsNoFragments()
    {
        GameWorld.BootToMenu(("levelId", 2), ("IsUnlock_1", 1));
        StartFromMenu();
        PlayUntil(ResultButtonsShown);
        Tap("BigLevel/Get");
        StartFromMenu();
        PlayUntil(ResultButtonsShown);

        Assert.Equal("3/4", Text("BigLevel/FrameBG/ScrollBarBG/ChangeNum"));
        Assert.Equal(3, PlayerPrefs.GetInt("MyShipNum_2"));
    }

    // Pause (job 9 of the notes, issue 13 item 8).

    [Fact]
    public void PauseStopsTheBattleSavesTheTogglesAndReturnsToTheGameOrToTheMenuWithoutTheGold()
    {
        GameWorld.BootToMenu(("levelId", 2));
        StartFromMenu();
        PlayUntil(() => Text("Global/GoldInfo/Gold") == "15");
        Host.Run(1f);
        float progress = Progress();

        Tap("Battling/Pause");
        Tap("PauseUI/PausePanel/MusicBtn");
        Tap("PauseUI/PausePanel/VibrateCloseBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("IsMusic"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsVibrate"));
        Host.Hold(0.5f);
        Assert.Empty(Live("BulletPool"));
        Assert.Equal(progress, Progress());

        Tap("PauseUI/PausePanel/ReturnGame");
        Assert.False(Shown("PauseUI"));
        Host.Hold(0.5f);
        Assert.True(Progress() > progress);

        Tap("Battling/Pause");
        Assert.True(Shown("PauseUI"));
        Tap("PauseUI/PausePanel/ReturnMenu");
        Assert.True(MenuShown());
        Assert.Equal(0f, PlayerPrefs.GetFloat("MyMoney"));
        Assert.Equal("0", Text("Global/GoldInfo/Gold"));
    }

    [Fact]
    public void ReturningToTheMenuAsThePlanetEndsLeavesTheNextRunPlayable()
    {
        GameWorld.BootToMenu(("levelId", 2));
        LevelModel level = SingtonTemplet<LevelModel>.Instance;
        void ReturnToMenu()
        {
            Tap("Battling/Pause");
            Tap("PauseUI/PausePanel/ReturnMenu");
            Host.Run(1f);
            StartFromMenu();
        }
        // During the glide to the next planet.
        StartFromMenu();
        PlayUntil(() => level.CurLevelIndex == 2);
        ReturnToMenu();
        PlayUntil(() => level.CurCycle == 1);
        // As the planet turns into its ball: its result stays off the next run.
        PlayUntil(() => Live("BallPool").Count > 0);
        ReturnToMenu();
        Host.Run(1f);
        Assert.True(Shown("Battling"));
        // As a bullet meets an obstacle: its failure stays off the next run.
        PlayUntil(() => ObstacleLive() && Live("BulletPool").Count > 0);
        Host.Trigger(Live("BulletPool")[0], Obstacles()[0].transform.Find("zhuan").gameObject);
        ReturnToMenu();
        PlayUntil(() => level.CurCycle == 1);
    }

    // Helpers: the battle screen, the player's hands, and what the physics engine would report.

    static void Tap(string path) => Host.Tap(Battle(path).GetComponent<Button>());
    static bool MenuShown() => Menu().transform.Find("Panel").gameObject.activeSelf && GameObject.Find("Canvas/UI_Battle") == null;
    static float Progress() => SingtonTemplet<LevelModel>.Instance.GetUpdateProgress();
    static List<GameObject> RingPieces() => Live("CircleOnePool", "CircleTwoPool", "CircleThreePool", "CircleFourPool");
    static List<GameObject> Obstacles() => Live("ObstacleOnePool", "ObstacleTwoPool", "ObstacleThreePool", "ObstacleFourPool");
    static bool ObstacleLive() => Obstacles().Count > 0;
    static bool ResultButtonsShown() => !Shown("Battling") && (Shown("BigLevel/Get") || Shown("BigLevel/GOPlane"));

    /// <summary>
    /// Fires and lets the first live bullet meet an obstacle, then runs until the battle view gives
    /// way to the fail screen.
    /// </summary>
    static void HitObstacle()
    {
        PlayUntil(() => Live("BulletPool").Count > 0);
        Host.Trigger(Live("BulletPool")[0], Obstacles()[0].transform.Find("zhuan").gameObject);
        PlayUntil(() => !Shown("Battling"));
    }

}
