/*
 * Drives the level selection screen through clicks and waits, checking the world name, counters,
 * level button sprites, locks and where each button leads. Some tests set stars in
 * ThePlayerManager before entering to produce a given unlock state. Scene changes are read from
 * TheEngine.strSceneName after two-second waits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level selection over the worlds, and the level buttons.</summary>
public class TheLevelSelectionTests : TheTestHost
{
    private static string SpriteOf(int iLevel)
    {
        // Throws if the named button or its sprite is missing, so a missing button fails the test.
        return GameObject.Find("Level" + iLevel).GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void LevelSelection_ShowsWorldStarsButtonsCounters_AndItsButtonsWork()
    {
        ToMenu();
        Wait(2f);
        Click("Play");
        Wait(2f);
        Click("Skip");
        Wait(2f);
        // The first entry reached from the story shows the new-world popup, and a second entry in
        // the same run does not.
        Assert.True(PopupShown("NewWorld"));
        Click("CloseNewWorld");
        Assert.Equal("GREEN FOREST", TextOf("NameMap"));
        // Counters start from config values: 0 of 30 stars, 100 coins and 10 gems.
        Assert.Equal("0/30", TextOf("StarCounter"));
        Assert.Equal("100", TextOf("CoinCounter"));
        Assert.Equal("10", TextOf("GemCounter"));
        Assert.False(Shown("Locked"));
        Assert.Equal("level_current", SpriteOf(1));
        Assert.Equal("level_locked", SpriteOf(2));
        // Locked level buttons are dimmed to half of white.
        Assert.Equal(Color.white * 0.5f, GameObject.Find("Level2").GetComponent<Image>().color);

        // The rewarded video adds 50 coins and 5 gems, and the new coin total is written to
        // PlayerPrefs at once.
        Assert.Contains("Advertisement shown: RewardedVideo", Printed(() => Click("FreeGemAndCoin")));
        Assert.Equal("150", TextOf("CoinCounter"));
        Assert.Equal("15", TextOf("GemCounter"));
        Assert.Equal(150, PlayerPrefs.GetInt("current_coin"));
        Assert.Contains("mailto:support@dinostudio.example", Printed(() => Click("BugReport")));
        Click("Shop");
        Assert.True(PopupShown("ShopItem"));
        Click("CloseShopItem");
        Click("AddGem");
        Assert.True(PopupShown("ShopCoinAndGem"));
        Click("CloseShopCoinAndGem");
        Click("Setting");
        Assert.True(PopupShown("Setting"));
        Click("CloseSetting");

        // The new-world popup shows once a run.
        Click("Back");
        Wait(2f);
        Assert.Equal("Menu", TheEngine.strSceneName);
        Wait(2f);
        Click("Play");
        Wait(2f);
        Click("Skip");
        Wait(2f);
        Assert.False(PopupShown("NewWorld"));
    }

    [Fact]
    public void Maps_WrapBothWays_LockedWorldShowsLock_ComingSoonShowsNone()
    {
        ToLevelSelection();
        // Worlds run Green Forest, Snow Mountain, Lava Cave: going back from the first wraps to
        // the third, which shows no lock while its levels stay locked, and two steps forward from
        // the second wrap back to index 0.
        Click("PreMap");
        Assert.Equal("LAVA CAVE", TextOf("NameMap"));
        Assert.False(Shown("Locked"));
        Assert.Equal("level_locked", SpriteOf(1));
        Click("PreMap");
        Assert.Equal("SNOW MOUNTAIN", TextOf("NameMap"));
        Assert.True(Shown("Locked"));
        Click("NextMap");
        Click("NextMap");
        Assert.Equal("GREEN FOREST", TextOf("NameMap"));
        Assert.Equal(0, ThePlayerManager.Instance.iCURRENT_MAP);
    }

    [Fact]
    public void Unlocking_SpritesByStars_NextPlayableIsCurrent_FirstIncompleteWorldOpens()
    {
        TheEngine.Step();
        Wait(1f);
        // Three stars on all ten first-world levels plus 1 and 2 stars on the second world's first
        // two levels open the screen on Snow Mountain with 1 + 2 = 3 of 30 stars.
        for (int i = 0; i < 10; i++) ThePlayerManager.Instance.LIST_WORLD[0].LIST_STAR[i] = 3;
        ThePlayerManager.Instance.LIST_WORLD[1].LIST_STAR[0] = 1;
        ThePlayerManager.Instance.LIST_WORLD[1].LIST_STAR[1] = 2;
        ToMenu();
        Wait(2f);
        Click("Play");
        Wait(2f);
        Assert.Equal("SNOW MOUNTAIN", TextOf("NameMap"));
        Assert.False(Shown("Locked"));
        Assert.Equal("3/30", TextOf("StarCounter"));
        Assert.Equal("level_1star", SpriteOf(1));
        Assert.Equal("level_2star", SpriteOf(2));
        // Level 3, the first without stars, is the playable one: current sprite, unlocked and
        // animated, while level 4 stays locked.
        Assert.Equal("level_current", SpriteOf(3));
        Assert.False(GameObject.Find("Level3").GetComponent<TheLevel>().bLockedLevel);
        Assert.True(GameObject.Find("Level3").GetComponent<Animator>());
        Assert.Equal("level_locked", SpriteOf(4));
        Assert.True(GameObject.Find("Level4").GetComponent<TheLevel>().bLockedLevel);
        Click("PreMap");
        Assert.Equal("level_3star", SpriteOf(10));
    }

    [Fact]
    public void LevelButton_OpenPlays_LockedOnlyClicks_NotMadeShowsNote()
    {
        ToLevelSelection();
        // A locked level only plays the back sound and the scene stays put.
        Click("Level2");
        Assert.Equal("ClickBack", LastSound());
        Wait(2f);
        Assert.Equal("LevelSelection", TheEngine.strSceneName);

        string _printed = Printed(() => Click("Level1"));
        // The analytics line counts world and level from 1, while iCURRENT_LEVEL keeps the
        // zero-based index.
        Assert.Contains("Analytics: start_level world=1, level=1", _printed);
        Assert.Equal(0, ThePlayerManager.Instance.iCURRENT_LEVEL);
        Wait(2f);
        Assert.Equal("Gameplay", TheEngine.strSceneName);
    }

    [Fact]
    public void TestVersion_SkipsTheLock_AndALevelNotMadeShowsTheNote()
    {
        ToLevelSelection();
        // With the test-version flag the lock is skipped: level 3 has no built level and shows the
        // note, while level 2 loads a level 30 units wide.
        TheGameInfomation.Instance.THIS_VERSION_FOR_TEST = true;
        Click("Level3");
        Assert.True(PopupShown("Note"));
        Assert.Equal("THIS LEVEL IS COMING SOON!", TextOf("NoteContent"));
        Click("NoteOK");
        Click("Level2");
        Wait(2f);
        Assert.Equal("Gameplay", TheEngine.strSceneName);
        Assert.Equal(30, TheLevelPrefab.Instance.vSizeIfLevel.x);
    }
}
