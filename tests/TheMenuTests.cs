/*
 * Covers boot through the splash scene, saved game data, the menu, story, credits, scene changes,
 * popups and audio. Each test advances the engine with Wait or Step, acts through Click, and reads
 * results with Shown, PopupShown, TextOf, LastSound and Printed. Saved data is checked by saving,
 * calling Restart and reading the values back. The wait lengths encode the startup schedule:
 * loading is gone by 0.5 seconds, a sound plays by 1.3, the Slash scene is reached by 4.1 and the
 * Menu by 5.6.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The splash, game data, menu, story, credits, scene changes, popups, sound.</summary>
public class TheMenuTests : TheTestHost
{
    [Fact]
    public void Boot_MakesEachManagerOnce_ClosesLoading_PlaysSoundThenOpensMenu()
    {
        TheEngine.Step();
        string[] LIST_NAME = { "PopupCanvas", "SoundManager", "MusicManager", "SceneManager", "PlayerManager", "GameInfomation", "ShopManager", "PoolingManager", "ItemsManager", "GameStatusManager", "ButtonManager", "AdsManager", "Analytics", "PlayerSkill", "MapManager" };
        // Assert.Single fails both when a manager is missing and when it is duplicated.
        foreach (string _name in LIST_NAME) Assert.Single(TheEngine.SceneObjects(), _obj => _obj.name == _name);
        Assert.True(PopupShown("Loading"));
        Wait(0.5f);
        Assert.False(PopupShown("Loading"));
        Wait(0.8f);
        Assert.Equal("TouchEatting_Gem", LastSound());
        Wait(2.8f);
        Assert.Equal("Slash", TheEngine.strSceneName);
        Wait(1.5f);
        Assert.Equal("Menu", TheEngine.strSceneName);

        // A manager found by name is not made again when the splash runs a second time.
        TheEngine.LoadScene("Slash");
        TheEngine.Step();
        foreach (string _name in LIST_NAME) Assert.Single(TheEngine.SceneObjects(), _obj => _obj.name == _name);

        // A second copy of each manager, as a scene that holds one loads it, destroys its whole
        // object and leaves the first one as Instance.
        object[] LIST_INSTANCE = { ThePopupManager.Instance, TheSoundManager.Instance, TheMusicManager.Instance, TheSceneManager.Instance, TheShopManager.Instance, ThePoolingManager.Instance };
        // Instantiates every prefab in MainCode_Slash's LIST_INIT_MANAGER, so a second copy of
        // each manager exists.
        foreach (GameObject _prefab in TheEngine.SceneObjects().First(_obj => _obj.GetComponent<MainCode_Slash>()).GetComponent<MainCode_Slash>().LIST_INIT_MANAGER) Object.Instantiate(_prefab);
        TheEngine.Step();
        // Array equality is checked element by element, so each Instance must still be the very
        // object captured before.
        Assert.Equal(LIST_INSTANCE, new object[] { ThePopupManager.Instance, TheSoundManager.Instance, TheMusicManager.Instance, TheSceneManager.Instance, TheShopManager.Instance, ThePoolingManager.Instance });
        foreach (string _name in LIST_NAME) Assert.DoesNotContain(TheEngine.SceneObjects(), _obj => _obj.name == _name + "(Clone)");
        // Six seconds lets the reloaded splash reach the Menu again, and no exception may be
        // recorded on the way.
        Wait(6f);
        Assert.Equal("Menu", TheEngine.strSceneName);
        Assert.Empty(TheEngine.LIST_EXCEPTION);
    }

    [Fact]
    public void GameData_FilledFromConfig_HeartsAfterHalfSecond_SavesOutlastARestart()
    {
        TheEngine.Step();
        // Hearts are 0 right after the first step and become 3 by 0.6 seconds.
        Assert.Equal(0, ThePlayerManager.Instance.iCURRENT_HEART);
        Wait(0.6f);
        Assert.Equal(3, ThePlayerManager.Instance.iCURRENT_HEART);
        Assert.Equal(5, ThePlayerManager.Instance.iMaxHeart);
        // Item counts come from config in list order, beginning with 100 coins and 10 gems.
        Assert.Equal(new[] { 100, 10, 5, 1, 1, 1, 0 }, ThePlayerManager.Instance.LIST_PLAYER_ITEM.Select(_item => _item.iNumber));
        Assert.Equal(new[] { "Green Forest", "Snow Mountain", "Lava Cave" }, ThePlayerManager.Instance.LIST_WORLD.Select(_world => _world.strNameOfWorld));
        Assert.All(ThePlayerManager.Instance.LIST_WORLD, _world => Assert.Equal(10, _world.LIST_STAR.Count));
        Assert.Equal(40, ThePlayerManager.Instance.GetBonusMinValue("bonus_coin_3star"));
        Assert.Equal(80, ThePlayerManager.Instance.GetBonusMaxValue("bonus_coin_3star"));
        Assert.Equal(10, TheShopManager.Instance.LIST_ITEM_CONFIG.Count);
        Assert.Equal(0.99f, TheShopManager.Instance.LIST_ITEM_CONFIG[2].intPriceDollar);
        Assert.False(TheGameInfomation.Instance.THIS_VERSION_FOR_TEST);

        // 100 coins plus 23 gives 123 after Restart; only the star saved at index 4 comes back,
        // and its neighbour stays 0.
        ThePlayerManager.Instance.AddValue("current_coin", 23);
        ThePlayerManager.Instance.LIST_WORLD[1].LIST_STAR[4] = 2;
        TheGameInfomation.Instance.SavePlayerData();
        TheGameInfomation.Instance.SaveStar();
        Restart();
        Wait(0.6f);
        Assert.Equal(123, Item("current_coin"));
        Assert.Equal(2, ThePlayerManager.Instance.LIST_WORLD[1].LIST_STAR[4]);
        Assert.Equal(0, ThePlayerManager.Instance.LIST_WORLD[1].LIST_STAR[3]);
    }

    [Fact]
    public void Menu_ButtonsAppearOneByOne_AndEachDoesItsJob()
    {
        // The Menu is up by 5.1 seconds; 0.2 seconds later the title shows but Shop does not, and
        // after two more seconds all eight buttons show.
        Wait(5.1f);
        Assert.Equal("Menu", TheEngine.strSceneName);
        Wait(0.2f);
        Assert.True(Shown("NameGame"));
        Assert.False(Shown("Shop"));
        Wait(2f);
        foreach (string _name in new[] { "Quit", "Like", "Home", "Setting", "Shop", "Play", "Credit", "Story" }) Assert.True(Shown(_name));

        Assert.Contains("OpenURL: https://www.dinostudio.example/dino-adventure", Printed(() => Click("Like")));
        Assert.Contains("OpenURL: https://www.dinostudio.example\n", Printed(() => Click("Home")).Replace("\r", ""));
        Click("Setting");
        Assert.True(PopupShown("Setting"));
        Click("CloseSetting");
        Click("Shop");
        Assert.True(PopupShown("ShopItem"));
        Click("CloseShopItem");
        Click("Quit");
        Assert.True(PopupShown("Quit"));
        // Confirming in the quit popup sets TheEngine.bQuit.
        Click("YesQuit");
        Assert.True(TheEngine.bQuit);
    }

    [Fact]
    public void Menu_TitleIsSizedToTheScreenWidth()
    {
        ToMenu();
        // Font size is screen width divided by 30 in integer math, so 1920 gives 64.
        Assert.Equal(1920 / 30, GameObject.Find("NameGame").GetComponent<Text>().fontSize);
    }

    [Fact]
    public void Menu_PlayOpensStoryUntilTheFirstLevelHasAStar()
    {
        // Play leads to the Story while the first level has no star; after giving it one and
        // returning to the Menu, Play goes straight to level selection.
        ToMenu();
        Click("Play");
        Wait(2f);
        Assert.Equal("Story", TheEngine.strSceneName);
        ThePlayerManager.Instance.LIST_WORLD[0].LIST_STAR[0] = 1;
        Click("Skip");
        Wait(2f);
        Click("Back");
        Wait(2f);
        Wait(2f);
        Click("Play");
        Wait(2f);
        Assert.Equal("LevelSelection", TheEngine.strSceneName);
    }

    [Fact]
    public void Story_ShowsAnImageMoreEachDelay_StepsWithArrows_SkipOpensLevelSelection()
    {
        ToMenu();
        Wait(2f);
        Click("Story");
        Wait(2f);
        MainCode_Story _story = GameObject.Find("Story").GetComponent<MainCode_Story>();
        // Counts how many story images are active.
        int Count() => _story.LIST_STORY_IMAGE.Count(_image => _image.gameObject.activeSelf);
        Assert.Equal(0, Count());
        // One image shows after 2.5 seconds and two after 3.1 more; Left removes one and stops at
        // zero, four Rights show all four, a fifth wraps to none, and 20 seconds of waiting brings
        // all four back.
        Wait(2.5f);
        Assert.Equal(1, Count());
        Wait(3.1f);
        Assert.Equal(2, Count());
        Click("Left");
        Assert.Equal(1, Count());
        Click("Left");
        Click("Left");
        Assert.Equal(0, Count());
        for (int i = 0; i < 4; i++) Click("Right");
        Assert.Equal(4, Count());
        Click("Right");
        Assert.Equal(0, Count());
        Wait(20f);
        Assert.Equal(4, Count());
        Click("Skip");
        Wait(2f);
        Assert.Equal("LevelSelection", TheEngine.strSceneName);
    }

    [Fact]
    public void Credits_ShowConfigInUpperCase_LinksMail_AndResetClearsStars()
    {
        ToMenu();
        Wait(2f);
        Click("Credit");
        Wait(2f);
        Assert.Equal("DINO STUDIO", TextOf("Studio"));
        // Credits show config text in upper case, and the contact line puts a newline before the
        // address.
        Assert.Equal("CONTACT US \nSUPPORT@DINOSTUDIO.EXAMPLE", TextOf("Email"));
        Assert.Contains("OpenURL: https://www.dinostudio.example/dino-adventure", Printed(() => Click("LikeUs")));
        Assert.Contains("OpenURL: mailto:support@dinostudio.example", Printed(() => Click("BugReport")));

        ThePlayerManager.Instance.LIST_WORLD[0].LIST_STAR[0] = 3;
        TheGameInfomation.Instance.SaveStar();
        // Reset asks through the note popup; confirming clears stars in memory and in the saved
        // star_world_1 string.
        Click("ResetGame");
        Assert.Equal("ALL YOUR STARS WILL BE CLEARED!", TextOf("NoteContent"));
        Click("NoteOK");
        Assert.False(PopupShown("Note"));
        Assert.Equal(0, ThePlayerManager.Instance.LIST_WORLD[0].LIST_STAR[0]);
        Assert.StartsWith("0,0,0", PlayerPrefs.GetString("star_world_1"));

        Click("Back");
        Wait(2f);
        Assert.Equal("Menu", TheEngine.strSceneName);
    }

    [Fact]
    public void SceneChange_ClicksClosesPopupsShowsLoadingBarThenLoads()
    {
        ToMenu();
        Wait(2f);
        Click("Setting");
        // Clicking Credit while Setting is open plays ClickButton and shows loading at once;
        // Setting is closed by 0.55 seconds, the bar is full by 0.85, Credit is loaded by 1.35 and
        // loading is gone by 1.85.
        Click("Credit");
        Assert.Equal("ClickButton", LastSound());
        Assert.True(PopupShown("Loading"));
        Wait(0.55f);
        Assert.False(PopupShown("Setting"));
        Assert.True(PopupShown("Loading"));
        Wait(0.3f);
        Assert.Equal(1f, ThePopupManager.Instance.imaLoadingBar.fillAmount);
        Wait(0.5f);
        Assert.Equal("Credit", TheEngine.strSceneName);
        Wait(0.5f);
        Assert.False(PopupShown("Loading"));
    }

    [Fact]
    public void Popups_ShowOnTopWithSound_TurnOff_AllButLoading_CanvasOnSceneCamera()
    {
        ToMenu();
        ThePopupManager _popups = ThePopupManager.Instance;
        // The popup canvas renders in ScreenSpaceCamera mode through the scene's Main Camera.
        Assert.Equal(GameObject.Find("Main Camera").GetComponent<Camera>(), _popups.GetComponent<Canvas>().worldCamera);
        Assert.Equal(RenderMode.ScreenSpaceCamera, _popups.GetComponent<Canvas>().renderMode);
        _popups.ShowPopup(ThePopupManager.POPUP.Rating);
        Assert.Equal("ShowPopup", LastSound());
        _popups.ShowPopup(ThePopupManager.POPUP.Setting);
        Transform _canvas = _popups.transform;
        // The most recently shown popup is the last child, so it draws on top.
        Assert.Equal("Setting", _canvas.GetChild(_canvas.childCount - 1).name);
        _popups.TurnOffPopup(ThePopupManager.POPUP.Setting);
        Assert.Equal("ClickBack", LastSound());
        Assert.False(PopupShown("Setting"));
        _popups.ShowLoading();
        // TurnOffAllPopup leaves Loading open; ShowOffLoading plays LoadingOut and hides it within
        // 0.5 seconds.
        _popups.TurnOffAllPopup();
        Wait(0.6f);
        Assert.False(PopupShown("Rating"));
        Assert.True(PopupShown("Loading"));
        _popups.ShowOffLoading();
        Wait(0.1f);
        Assert.Equal("LoadingOut", GameObject.Find("Loading").GetComponent<Animator>().strCurrentState);
        Wait(0.4f);
        Assert.False(PopupShown("Loading"));
    }

    [Fact]
    public void SoundAndMusic_ByKind_RandomTrackUnlessPlaying_MutedBySavedSetting()
    {
        ToMenu();
        TheSoundManager.Instance.PlaySoundCharacter(TheSoundManager.SOUND_CHARACTER.Shot);
        Assert.Equal("Shot", LastSound());
        TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.Flag);
        Assert.Equal("Flag", LastSound());
        AudioSource _music = TheMusicManager.Instance._audioSource;
        Assert.True(_music.isPlaying);
        AudioClip _track = _music.clip;
        // PlaySoundTrack keeps the current clip while music is already playing.
        TheMusicManager.Instance.PlaySoundTrack();
        Assert.Same(_track, _music.clip);
        TheMusicManager.Instance.Stop();
        Assert.False(_music.isPlaying);

        Wait(2f);
        Click("Setting");
        Click("SoundOnOff");
        Click("MusicOnOff");
        Assert.True(TheSoundManager.Instance._audioSource.mute);
        Assert.True(_music.mute);
        // Mute comes back after Restart because both settings are saved.
        Restart();
        TheEngine.Step();
        Assert.True(TheSoundManager.Instance._audioSource.mute);
        Assert.True(TheMusicManager.Instance._audioSource.mute);
        ToMenu();
        Wait(2f);
        Click("Setting");
        Click("SoundOnOff");
        Assert.False(TheSoundManager.Instance._audioSource.mute);
        Assert.False(TheGameInfomation.Instance.GetSoundStatus());
    }
}
