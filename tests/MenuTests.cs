using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CultureUI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameWorld;

public class MenuTests
{
    [Fact]
    public void UpgradeBoughtInTheMenuPowersTheNextBattle()
    {
        GameWorld.BootToMenu(("levelId", 4), ("MyMoney", 500f));
        SynthesisUI menu = Menu();

        // Slot 2 at level 4 starts at Lv1, value 10%, cost 30.
        menu.OnClickAttributeBtn(2);
        Assert.Equal("EX charge", TextOf(menu, "AttributeName"));
        Assert.Equal(new[] { "Lv1", "10%", "30" }, UpgradeTexts(menu));

        menu.OnClickAttributeBuyBtn();
        // 470 is the starting 500 less the Lv1 cost of 30. The saved id then moves to 300002, the
        // row showing Lv2, 20% and 150.
        Assert.Equal(470f, PlayerPrefs.GetFloat("MyMoney"));
        Assert.Equal(300002, PlayerPrefs.GetInt("AttributeId_2"));
        Assert.Equal(new[] { "Lv2", "20%", "150" }, UpgradeTexts(menu));

        menu.OnClickStartBtn();
        // The expected 1.2 matches 1 plus the bought Lv2 value of 20%. The fourth argument
        // compares to 4 decimal places.
        Assert.Equal(1.2f, SingtonTemplet<LevelModel>.Instance.EXSingle, 4);
    }

    [Fact]
    public void UpgradeWithTooLittleMoneyBuysNothing()
    {
        // 29 is one below the Lv1 cost of 30. The buy must therefore leave the money, the saved id
        // and the shown level untouched.
        GameWorld.BootToMenu(("levelId", 4), ("MyMoney", 29f));
        SynthesisUI menu = Menu();

        menu.OnClickAttributeBtn(2);
        menu.OnClickAttributeBuyBtn();

        Assert.Equal(29f, PlayerPrefs.GetFloat("MyMoney"));
        Assert.False(PlayerPrefs.HasKey("AttributeId_2"));
        Assert.Equal("Lv1", UpgradeTexts(menu)[0]);
    }

    [Theory]
    [InlineData(300002, "Lv2", "150", true)]
    [InlineData(300003, "Lv3", "150", false)] // past the last Develop row: maxed, shows the last row, no buy button
    public void SavedUpgradeLevelIsLookedUpInDevelop(int savedId, string level, string cost, bool canBuy)
    {
        // The saved AttributeId_2 value alone chooses which upgrade row is shown. 1000 money is
        // enough for any buy, so the button state depends only on whether the slot is maxed.
        GameWorld.BootToMenu(("levelId", 4), ("AttributeId_2", savedId), ("MyMoney", 1000f));
        SynthesisUI menu = Menu();

        menu.OnClickAttributeBtn(2);

        Assert.Equal(new[] { level, "20%", cost }, UpgradeTexts(menu));
        // The buy button's own active flag is read, so a hidden parent cannot make it look hidden.
        Assert.Equal(canBuy, menu.transform.Find("LevelUpBtn").gameObject.activeSelf);
    }

    [Fact]
    public void LockedEXTimeSlotShowsItsMessageAndStaysUnselected()
    {
        GameWorld.BootToMenu(("levelId", 3));
        SynthesisUI menu = Menu();
        // The texts are captured before the click, so the test can prove that the locked slot
        // never replaced the selection.
        string[] before = UpgradeTexts(menu);

        menu.OnClickAttributeBtn(3);

        Assert.Equal(new[] { "EX unlocks at a later level" }, ShownMessages());
        Assert.Equal(before, UpgradeTexts(menu));
    }

    [Fact]
    public void MessageBoxShowsTheTextAndHidesItself()
    {
        // With no prefs, slot 0 is still locked for a new player, so its click only floats a
        // message.
        GameWorld.BootToMenu();

        Menu().OnClickAttributeBtn(0);
        Host.Run(0.5f);
        Assert.Equal(new[] { "Firepower unlocks at a later level" }, ShownMessages());

        // After 1.2 s in all, the box must show nothing. Either a missing form or an empty one
        // satisfies this.
        Host.Run(0.7f);
        Assert.Empty(ShownMessages());
    }

    [Fact]
    public void IdleIncomeAccruesAndOfflineEarningsArePaidOnce()
    {
        // 5 of planet 1 (weight 2) earn 10 a minute; 200 minutes away are capped at 120.
        GameWorld.BootToMenu(("MyPlanetNum_1", 5), ("OnlineTimeStamp", (NowMinutes() - 200).ToString()));
        SynthesisUI menu = Menu();
        GameObject panel = menu.transform.Find("Panel/OfflinePanelBg").gameObject;
        Assert.True(panel.activeSelf);
        // Worked numbers: 5 × weight 2 gives 10 a minute. The 200 minutes are capped at 120,
        // giving 1200, shown as "1.2k". Tripled, that is 3600, or "3.6k".
        Assert.Equal("1.2k", TextOf(menu, "OfflineMoneyTxt"));
        Assert.Equal("3.6k", TextOf(menu, "ThreeMoney"));
        Assert.Equal("10 / min", TextOf(menu, "SpeedTxt"));

        float money = PlayerPrefs.GetFloat("MyMoney");
        // A multiplier of 1 pays the plain 1200 once and closes the panel.
        menu.AddOfflineMoney(1);
        Assert.Equal(money + 1200f, PlayerPrefs.GetFloat("MyMoney"));
        Assert.False(panel.activeSelf);

        Host.Run(60f);
        // One minute of play adds one minute's income of 10. The precision of 1 decimal place
        // absorbs float drift.
        Assert.Equal(money + 1210f, PlayerPrefs.GetFloat("MyMoney"), 1);
        // The stamp is refreshed to the current minute. One minute of slack covers a minute
        // boundary passing during the test.
        Assert.InRange(long.Parse(PlayerPrefs.GetString("OnlineTimeStamp")), NowMinutes() - 1, NowMinutes());
    }

    [Fact]
    public void OfflineEarningsAreTripledThroughTheRewardedAd()
    {
        GameWorld.BootToMenu(("MyPlanetNum_1", 5), ("OnlineTimeStamp", (NowMinutes() - 200).ToString()));
        SynthesisUI menu = Menu();
        float money = PlayerPrefs.GetFloat("MyMoney");

        // A multiplier of 3 is the rewarded-ad path and pays the 3600 shown as "3.6k".
        menu.AddOfflineMoney(3);

        Assert.Equal(money + 3600f, PlayerPrefs.GetFloat("MyMoney"));
        Assert.False(menu.transform.Find("Panel/OfflinePanelBg").gameObject.activeSelf);
    }

    [Theory]
    [InlineData(null, false, "")] // first run: the stamp is set to now, nothing is owed
    [InlineData(4, false, "")]    // under six minutes
    [InlineData(30, true, "300")] // minutes × 10 a minute
    public void OfflineEarningsFollowTheSavedMinuteStamp(int? minutesAway, bool offered, string amount)
    {
        if (DateTime.Now.Second >= 58)
            Thread.Sleep(2500); // keep the boot inside one minute
        var prefs = new List<(string, object)> { ("MyPlanetNum_1", 5) };
        // With no saved stamp, the boot must create one itself, which is the first-run row.
        if (minutesAway.HasValue)
            prefs.Add(("OnlineTimeStamp", (NowMinutes() - minutesAway.Value).ToString()));
        GameWorld.BootToMenu(prefs.ToArray());
        SynthesisUI menu = Menu();

        Assert.Equal(offered, menu.transform.Find("Panel/OfflinePanelBg").gameObject.activeSelf);
        if (offered)
            Assert.Equal(amount, TextOf(menu, "OfflineMoneyTxt"));
        // The saved stamp must stay where it was: nothing has been paid in these cases. A missing
        // stamp is expected to be set to now. The range allows one minute below the expected value
        // in case a minute boundary passes.
        Assert.InRange(long.Parse(PlayerPrefs.GetString("OnlineTimeStamp")), NowMinutes() - (minutesAway ?? 0) - 1, NowMinutes() - (minutesAway ?? 0));
    }

    [Fact]
    public void ClearingABigLevelCreditsItsPlanetsShownInStarStatistics()
    {
        // Plain Boot leaves the game on the battle screen, and ClearFirstBigLevel plays through it
        // before the menu is used.
        GameWorld.Boot();
        ClearFirstBigLevel();
        Assert.Equal(1, PlayerPrefs.GetInt("MyPlanetNum_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("MyPlanetNum_2"));

        Menu().OnClickPlanetBtn();

        StarStatisticsUI stats = UIManager.Instance.GetUIForm<StarStatisticsUI>(10003);
        // The rows are sorted by planet ID so the expected arrays do not depend on child order.
        PlanetItem[] rows = stats.GetComponentsInChildren<PlanetItem>().OrderBy(r => r.m_PlanetItemData.ID).ToArray();
        Assert.Equal(4, rows.Length);
        Assert.Equal(new[] { "Owned 1", "Owned 1", "Owned 0", "Owned 0" }, rows.Select(r => TextOf(r, "NumText")));
        // Each owned planet shows its own income of 2 or 3. The totals below are 1 + 1 = 2 planets
        // and 2 + 3 = 5 money.
        Assert.Equal(new[] { "2", "3", "0", "0" }, rows.Select(r => TextOf(r, "TotalMoney")));
        Assert.Equal(new[] { false, false, true, true }, rows.Select(r => r.transform.Find("LockBack").gameObject.activeSelf));
        Assert.Equal("Lv3 unlocks", TextOf(rows[2], "LockText"));
        Assert.Equal("2", TextOf(stats, "TotalNumText"));
        Assert.Equal("5", TextOf(stats, "TotalMoneyText"));
    }

    [Fact]
    public void ReturningToTheMenuWithoutAClearCreditsNoPlanets()
    {
        GameWorld.BootToMenu(("levelId", 2));
        Menu().OnClickStartBtn();
        // The pause and return taps below go through Host.Tap on real Button components rather
        // than calling handlers directly.
        Host.Run(1.5f);
        BattleUI battle = GameWorld.Find<BattleUI>("Canvas/UI_Battle");

        Host.Tap(battle.transform.Find("Battling/Pause").GetComponent<Button>());
        Host.Tap(battle.PauseUI.transform.Find("PausePanel/ReturnMenu").GetComponent<Button>());
        Host.Run(0.5f);

        Assert.True(Menu().transform.Find("Panel").gameObject.activeSelf);
        // Leaving mid-battle must not write any planet count, not even zero.
        Assert.False(PlayerPrefs.HasKey("MyPlanetNum_1"));
        Assert.False(PlayerPrefs.HasKey("MyPlanetNum_2"));
    }

    [Fact]
    public void HangarUnlocksAndEquipsPlanes()
    {
        GameWorld.BootToMenu(("MyShipNum_2", 5));
        SynthesisUI menu = Menu();

        menu.OnClickChangeBtn();
        Assert.True(menu.transform.Find("Panel/ChangePanel").gameObject.activeSelf);
        PlaneItem first = Card(menu, 1), second = Card(menu, 2);
        Assert.Equal("Falcon", TextOf(first, "NameTxt"));
        Assert.Equal("Thunder", TextOf(second, "NameTxt"));
        // "5/4" reads as fragments owned over fragments needed.
        Assert.Equal("5/4", TextOf(second, "ChangeNum"));

        second.OnClickUnlockBtn();
        Assert.Equal(1, PlayerPrefs.GetInt("IsUnlock_2"));
        // Unlocking spends the 4 needed fragments, so 5 becomes 1 and the card shows "1/4".
        Assert.Equal(1, PlayerPrefs.GetInt("MyShipNum_2"));
        Assert.Equal("1/4", TextOf(second, "ChangeNum"));
        // Unlocking also equips the new plane and opens the plane-get screen, form 10004.
        AssertEquipped(2, "Weapon2");
        Assert.True(UIManager.Instance.GetUIForm<PlaneGetUI>(10004).gameObject.activeSelf);

        first.OnClickUseBtn();
        AssertEquipped(1, "Weapon1");
        // Equipping plane 1 must clear plane 2's IsUse flag, so that only one plane is marked in
        // use.
        Assert.Equal(0, PlayerPrefs.GetInt("IsUse_2"));
    }

    [Fact]
    public void UnlockWithoutEnoughFragmentsDoesNothing()
    {
        // 3 is one short of the 4 needed. The unlock must then write nothing, keep plane 1
        // equipped, and never create form 10004.
        GameWorld.BootToMenu(("MyShipNum_2", 3));
        SynthesisUI menu = Menu();
        menu.OnClickChangeBtn();

        Card(menu, 2).OnClickUnlockBtn();

        Assert.False(PlayerPrefs.HasKey("IsUnlock_2"));
        Assert.Equal(3, PlayerPrefs.GetInt("MyShipNum_2"));
        AssertEquipped(1, "Weapon1");
        Assert.False(UIManager.Instance.HasUIForm(10004));
    }

    [Fact]
    public void PlaneGetScreenShowsTheNewPlaneAndGetClosesIt()
    {
        // Exactly 4 fragments is enough, so this is the smallest stock that unlocks.
        GameWorld.BootToMenu(("MyShipNum_2", 4));
        SynthesisUI menu = Menu();
        menu.OnClickChangeBtn();
        Card(menu, 2).OnClickUnlockBtn();
        // Half a second of play runs before the screen's texts and the Back scale are checked.
        Host.Run(0.5f);

        PlaneGetUI screen = UIManager.Instance.GetUIForm<PlaneGetUI>(10004);
        Assert.Equal("Thunder", TextOf(screen, "NameText"));
        Assert.Equal("Firepower: 20", TextOf(screen, "HuoLiText"));
        Assert.Equal("Income bonus+20%", TextOf(screen, "AttributeTxt"));
        Assert.Equal(Vector3.one, screen.transform.Find("Back").localScale);

        screen.OnClickGetBtn();
        Assert.False(screen.gameObject.activeSelf);
    }

    static string TextOf(Component root, string path)
    {
        // A missing path makes Find return null, so the test fails with a null reference rather
        // than an assertion message.
        return root.transform.Find(path).GetComponent<Text>().text;
    }

    // Level, value and cost of the selected upgrade slot.
    static string[] UpgradeTexts(SynthesisUI menu)
    {
        return new[] { TextOf(menu, "AttributeNameLevel"), TextOf(menu, "AttributeTxtLevel"), TextOf(menu, "NeedMoneyTxt") };
    }

    // Texts the message box is floating right now.
    static string[] ShownMessages()
    {
        // A form that has never been created counts as no messages shown. Otherwise every Text
        // under the box is read.
        MessageBoxUI box = UIManager.Instance.GetUIForm<MessageBoxUI>(10005);
        return box == null ? new string[0] : box.GetComponentsInChildren<Text>().Select(t => t.text).ToArray();
    }

    static PlaneItem Card(SynthesisUI menu, int shipId)
    {
        // Single throws when no card, or more than one card, carries that ship id.
        return menu.GetComponentsInChildren<PlaneItem>().Single(c => c.m_PlaneItemData.ID == shipId);
    }

    static void AssertEquipped(int shipId, string model)
    {
        // Equipping is checked in the saved prefs and also on the live weapon object that
        // WeaponModel reports as current.
        Assert.Equal(shipId, PlayerPrefs.GetInt("UseID"));
        Assert.Equal(model, PlayerPrefs.GetString("UseName"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsUse_" + shipId));
        WeaponManger weapon = SingtonTemplet<WeaponModel>.Instance.CurWeapon;
        Assert.Equal(model, weapon.name);
        Assert.True(weapon.gameObject.activeSelf);
    }

    // Minutes since the local-time epoch, the unit of "OnlineTimeStamp".
    static long NowMinutes()
    {
        // The epoch is converted to local time, so the difference counts local minutes. The cast
        // truncates, so 200.9 minutes reads as 200.
        return (long)(DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime()).TotalMinutes;
    }

    // A new player holds fire through big level 1 and takes the result's plain reward.
    static void ClearFirstBigLevel()
    {
        Transform battle = GameObject.Find("Canvas/UI_Battle").transform;
        GameObject get = battle.Find("BigLevel/Get").gameObject, battling = battle.Find("Battling").gameObject;
        // Each round holds fire for 0.5 s and releases for 0.5 s. The loop stops when the Get
        // button is active and Battling is hidden, or after 60 rounds, which is about 60 s of
        // play.
        for (int i = 0; i < 60 && !(get.activeInHierarchy && !battling.activeSelf); i++)
        {
            Host.Press();
            Host.Run(0.5f);
            Host.Release();
            Host.Run(0.5f);
        }
        // Tapping Get takes the plain reward, and the following second lets the return to the menu
        // run.
        Host.Tap(get.GetComponent<Button>());
        Host.Run(1f);
    }
}
