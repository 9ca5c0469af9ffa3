/*
 * Tests of the title scene. Each test opens it with Open, presses buttons by name with Play, and
 * checks the shown objects, PlayerPrefs, the Engine.Said log and the scene reached. T reads
 * Scenes.title on each use, so it follows the latest Open.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
    static TitleMgr T => Scenes.title;

    [Fact]
    public void FirstStartAsksForABannerCopiesTheIconOnceAndFadesIn()
    {
        string icon = Path.Combine(Application.persistentDataPath, "icon.png");
        Open("TitleScene");
        Assert.Equal(1, Said("banner"));
        Assert.True(File.Exists(icon));
        Assert.False(T.fadeImg.gameObject.activeSelf);
        // The second Open does not copy the icon again, so the file stays gone.
        File.Delete(icon);
        Open("TitleScene");
        Assert.False(File.Exists(icon));
    }

    [Fact]
    public void NewGameOnAFirstStartPlaysTheOpeningThenResetsTheSaveButSoundAndShowsTheRule()
    {
        PlayerPrefs.SetInt("ITEM_BIN", 1);
        Open("TitleScene");
        Play("HAJIME");
        Assert.Equal(1, Said("♪ INIT_CLOCK"));
        // Once the opening starts, the hour hand sits at -150 degrees.
        Assert.Equal(-150, T.hariHObj.transform.localRotation.eulerAngles.z);
        Assert.Equal(T.messStrs[0], T.messText.text);
        // SOUND is set during the opening. After the reset it is still 1 while ITEM_BIN is gone,
        // so the reset spares it.
        PlayerPrefs.SetInt("SOUND", 1);
        // Three more taps step the message from index 0 to 3, and the rule button shows only after
        // a fourth.
        Play("MESS", "MESS", "MESS");
        Assert.Equal(T.messStrs[3], T.messText.text);
        Assert.False(Scenes.Shown(T.ruleBtn.gameObject));
        Play("MESS");
        Assert.True(Scenes.Shown(T.ruleBtn.gameObject));
        Assert.Equal(-1, PlayerPrefs.GetInt("ITEM_BIN", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("SOUND", 0));
        Play("RULE");
        Assert.Equal("GameScene", Scenes.scene);
    }

    [Fact]
    public void NewGameOverASaveAsksFirstAndSkipResetsTheSave()
    {
        // Setting INIT marks an existing save, so HAJIME asks for confirmation first.
        PlayerPrefs.SetInt("INIT", 1);
        PlayerPrefs.SetInt("ITEM_BIN", 1);
        Open("TitleScene");
        Play("HAJIME");
        Assert.True(Scenes.Shown(T.btnsConf));
        Play("NO");
        Assert.True(Scenes.Shown(T.btnsInit));
        Assert.False(T.layerConfirm.activeSelf);
        Play("HAJIME", "YES");
        Assert.True(Scenes.Shown(T.messBtn.gameObject));
        Play("SKIP");
        Assert.True(Scenes.Shown(T.ruleBtn.gameObject));
        Assert.Equal(-1, PlayerPrefs.GetInt("ITEM_BIN", -1));
    }

    [Fact]
    public void ContinueOpensTheGameSavedBeforeARestartOrTheEndingOrWithNoSaveTheOpening()
    {
        PlayerPrefs.SetInt("INIT", 1);
        Open("TitleScene");
        // These presses leave ITEM_BIN held and DATA_BIN_L set, and continuing after reopening
        // must restore both.
        Play("TUDUKI", "RIGHT", "BIN", "LEFT", "ITEM_BIN", "BOOK", "GOJI");
        Open("TitleScene");
        Play("TUDUKI");
        Assert.Equal(1, Scenes.game.itemDic["ITEM_BIN"]);
        Assert.Equal(1, Scenes.game.flgDic["DATA_BIN_L"]);
        // With CLEAR set, continuing leads to the ending instead.
        PlayerPrefs.SetInt("CLEAR", 1);
        Open("TitleScene");
        Play("TUDUKI");
        Assert.Equal("EndingScene", Scenes.scene);
        // Once every pref is deleted, continuing falls back to the opening messages.
        PlayerPrefs.DeleteAll();
        Open("TitleScene");
        Play("TUDUKI");
        Assert.True(Scenes.Shown(T.messBtn.gameObject));
    }

    [Fact]
    public void OtherOpensTheUrl()
    {
        Open("TitleScene");
        Play("OTHER");
        Assert.Equal(1, Said("open https://games.example/escape01"));
    }

    [Fact]
    public void ThePendulumSoundsTwiceASwingOnceTheOpeningSetsItGoing()
    {
        Open("TitleScene");
        // No pendulum sound plays before the opening. After HAJIME it sounds twice in three units
        // of time.
        Engine.Advance(6);
        Assert.Equal(0, Said("INIT_HURIKO"));
        Play("HAJIME");
        Engine.Said.Clear();
        Engine.Advance(3);
        Assert.Equal(2, Said("INIT_HURIKO"));
    }
}
