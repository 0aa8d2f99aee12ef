/*
 * Checks the two ways the game starts: a fresh boot goes straight into the battle at LEVEL1 with
 * the menu panel hidden, while a boot to the menu shows the saved level and money and no battle
 * screen.
 */
using CultureUI;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void NewPlayerGoesStraightIntoTheFirstBattle()
    {
        GameWorld.Boot();

        Assert.Equal("LEVEL1", GameWorld.Find<UnityEngine.UI.Text>("Canvas/UI_Battle/Global/LevelInfo/LevelNum").text);
        Assert.False(UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI).transform.Find("Panel").gameObject.activeSelf);
    }

    [Fact]
    public void ReturningPlayerSeesTheMenuWithTheSavedLevelAndMoney()
    {
        // BootToMenu seeds the saved keys levelId 2 and MyMoney 120 before start, and the menu is
        // expected to read them back as "LEVEL 2" and "120".
        GameWorld.BootToMenu(("levelId", 2), ("MyMoney", 120f));

        SynthesisUI menu = UIManager.Instance.GetUIForm<SynthesisUI>((int)UIFormId.SynthesisUI);
        Assert.True(menu.transform.Find("Panel").gameObject.activeSelf);
        Assert.Equal("LEVEL 2", menu.transform.Find("LevelNum").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("120", menu.transform.Find("MoneyTxt").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Null(GameObject.Find("Canvas/UI_Battle"));
    }
}
