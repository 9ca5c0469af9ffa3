/*
 * Plays the game scene through Scenes.Tap and checks the room shown, the item values saved in
 * PlayerPrefs, the sounds recorded in Engine.Said, and which objects are active or shown. Each
 * test starts from an empty save folder set by the GameTest constructor, and any saved items are
 * set with PlayerPrefs.SetInt before GameScene is opened, so GameMgr.Start reads them. Play
 * settles the engine after every tap, so coroutines and tweens have finished before each
 * assertion.
 */
using UnityEngine;
using Xunit;

public class RoomTests : GameTest
{
    static GameMgr G => Scenes.game;

    [Fact]
    public void LeftRightAndBackMoveBetweenTheViews()
    {
        Open("GameScene");
        Assert.Equal("L3", Scenes.Room().roomStr);
        // Around the ring L3 to L4 to L5 to L3, then back left to L5; BACK leaves the view at L5.
        foreach ((string tap, string room) in new[] { ("RIGHT", "L4"), ("RIGHT", "L5"), ("RIGHT", "L3"), ("LEFT", "L5"), ("BACK", "L5") })
        {
            Play(tap);
            Assert.Equal(room, Scenes.Room().roomStr);
        }
        Assert.Single(G.rooms, r => r.gameObject.activeSelf);
        // Only the four real moves play GAME_CHANGE; the BACK tap plays nothing.
        Assert.Equal(4, Said("GAME_CHANGE"));
    }

    [Fact]
    public void L4TheBinIsTakenOnce()
    {
        Open("GameScene");
        Play("RIGHT", "BIN");
        RoomMgrL4 l4 = (RoomMgrL4)Scenes.Room();
        Assert.Equal(1, PlayerPrefs.GetInt("ITEM_BIN", 0));
        Assert.True(Scenes.Shown(G.itemImgs[0].gameObject));
        // The second BIN tap and the return to L4 play no second GAME_FIND.
        Play("BIN", "LEFT", "RIGHT");
        Assert.False(l4.binImg.gameObject.activeSelf);
        Assert.Equal(1, Said("GAME_FIND"));
    }

    [Fact]
    public void L3TheBinOnTheBookRevealsThePaperWhichIsTakenOnce()
    {
        Open("GameScene");
        RoomMgrL3 l3 = (RoomMgrL3)Scenes.Room();
        Play("BOOK");
        Assert.True(Scenes.Shown(l3.gojiBtn.gameObject));
        Assert.False(l3.gojiImg.gameObject.activeSelf);
        Play("GOJI");
        Assert.False(l3.bookObj.activeSelf);
        Play("RIGHT", "BIN", "LEFT", "ITEM_BIN", "BOOK");
        // Tapped without settling, so the animation can be caught midway.
        Scenes.Tap("GOJI");
        Scenes.Tap("CLOSE");
        // At 0.9 seconds the book is still open and the message not yet shown; Settle then lets it
        // finish.
        Engine.Advance(0.9f);
        Assert.True(l3.bookObj.activeSelf);
        Assert.False(G.messObj.activeSelf);
        Engine.Settle();
        Assert.Equal("薄い紙が浮かび上がった", G.messText.text);
        Assert.Equal("goji0", l3.gojiImg.sprite.name);
        Play("MESS", "GOJI");
        Assert.Equal(1, PlayerPrefs.GetInt("ITEM_GOJI_SITA", 0));
        Assert.Equal("goji1", l3.gojiImg.sprite.name);
        Assert.False(l3.gojiBtn.gameObject.activeSelf);
        Play("CLOSE");
        Assert.False(l3.bookObj.activeSelf);
        Assert.Equal(new[] { 1, 1 }, new[] { Said("GAME_COM_EKITAI"), Said("GAME_COM_MEKURU") });
    }

    [Fact]
    public void L5TheDoorIsLockedUntilTheKeyIsUsedAndThenEndsTheGame()
    {
        // Set before Open so that GameMgr.Start loads the key into itemDic.
        PlayerPrefs.SetInt("ITEM_KEY_LAST", 1);
        Open("GameScene");
        Play("LEFT", "DOOR");
        Assert.Equal("鍵がかかっている", G.messText.text);
        Play("ITEM_KEY_LAST", "DOOR");
        Assert.Equal(1, Said("GAME_COM_KEY"));
        Assert.True(((RoomMgrL5)Scenes.Room()).doorImg.gameObject.activeSelf);
        // Using the key moves its value off 1, so updateItemBar hides slot 2 and drops the
        // selection.
        Assert.False(G.itemImgs[2].gameObject.activeSelf);
        Assert.False(G.isSelected("ITEM_KEY_LAST"));
        Play("DOOR");
        // DOOR starts endAnimation, whose two-second fade loads EndingScene in its OnComplete,
        // which Settle reaches.
        Assert.Equal("EndingScene", Scenes.scene);
        Assert.Equal(1, PlayerPrefs.GetInt("CLEAR", 0));
    }

    [Fact]
    public void HintShowsAndHidesEachRoomsHintButtonsAndL3sHintsOpenTheBox()
    {
        Open("GameScene");
        RoomMgrL3 l3 = (RoomMgrL3)Scenes.Room();
        Play("HINT");
        Assert.True(l3.hintBtn4.activeSelf);
        // HINT0 maps to the room's hintBtn1 and HINT3 to hintBtn4.
        Play("HINT0");
        Assert.Equal("手がかりはこれまでの道のりにあるようです", G.hintText.text);
        Assert.False(G.hintImg.gameObject.activeSelf);
        Play("HINTCLOSE", "HINT3");
        Assert.True(Scenes.Shown(G.hintImg.gameObject));
        Assert.Equal("HINT_L3_1", G.hintImg.sprite.name);
        Play("HINTCLOSE", "RIGHT");
        RoomMgrL4 l4 = (RoomMgrL4)Scenes.Room();
        // hintMode is still 1 after the move, so L4's first hint button is active; the next HINT
        // toggles hintMode back to 0 and hides it.
        Assert.True(l4.hintBtn1.gameObject.activeSelf);
        Play("HINT");
        Assert.False(l4.hintBtn1.gameObject.activeSelf);
    }

    [Fact]
    public void OneItemAtATimeIsSelectedAndLockedInputIsIgnored()
    {
        PlayerPrefs.SetInt("ITEM_BIN", 1);
        PlayerPrefs.SetInt("ITEM_KEY_LAST", 1);
        Open("GameScene");
        // The second item tap replaces the first selection.
        Play("ITEM_BIN", "ITEM_KEY_LAST");
        Assert.False(G.isSelected("ITEM_BIN"));
        Assert.True(G.isSelected("ITEM_KEY_LAST"));
        Play("ITEM_KEY_LAST");
        Assert.False(G.isSelected("ITEM_KEY_LAST"));
        // With sousaFlg false, PushBtn and pushItem return at once, so the room, hintMode and
        // selection stay as they were.
        G.setSousaFlg(false);
        Play("RIGHT", "HINT", "ITEM_BIN");
        Assert.Equal("L3", Scenes.Room().roomStr);
        Assert.Equal(0, G.hintMode);
        Assert.False(G.isSelected("ITEM_BIN"));
    }
}
