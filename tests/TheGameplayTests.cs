using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The level, the character, what it touches, skills, enemies, the end of a level.</summary>
public class TheGameplayTests : TheTestHost
{
    /// <summary>
    /// Counts only active objects whose name begins with the given text, so pooled copies that are
    /// switched off are not counted. "Drop" matches every name with that prefix.
    /// </summary>
    private static int CountOf(string name)
    {
        return TheEngine.SceneObjects().Count(_obj => _obj.activeInHierarchy && _obj.name.StartsWith(name));
    }

    /// <summary>
    /// Holds D through a jump until x reaches the target. The 300-frame cap ends the loop if the
    /// character is blocked. The last second lets it land before the next step.
    /// </summary>
    private static void JumpRight(TheCharacter character, float x)
    {
        TheEngine.KeyDown(KeyCode.D);
        Key(KeyCode.W);
        for (int i = 0; i < 300 && character.transform.position.x < x; i++) TheEngine.Step();
        TheEngine.KeyUp(KeyCode.D);
        Wait(1f);
    }

    [Fact]
    public void Gameplay_StartsFromReset_LoadsLevelAndExtra_ShowsInfoHudAndPlays()
    {
        ToLevelSelection();
        // These are set to non-zero first so that the reset to 0 on entering the level can be
        // seen.
        ThePlayerManager.Instance.iCURRENT_STAR = 2;
        ThePlayerManager.Instance.iCollectedCoinInLevel = 7;
        string _printed = Printed(() =>
        {
            Click("Level1");
            Wait(1.2f);
        });
        Assert.Contains("RESET FACTOR PLAYER", _printed);
        Assert.Contains("Advertisement shown: Video", _printed);
        Assert.Equal(0, ThePlayerManager.Instance.iCURRENT_STAR);
        Assert.Equal(0, ThePlayerManager.Instance.iCollectedCoinInLevel);
        Assert.Equal(2, ThePlayerManager.Instance.iTimeToRevice);
        Assert.Equal(new Vector2(68, 12), TheLevelPrefab.Instance.vSizeIfLevel);
        Assert.True(Shown("MovingPlatform"));
        Assert.True(Maincode_Gameplay.Instance._theCharacter);
        Assert.Equal("level_1_background", Maincode_Gameplay.Instance.imgBackground.sprite.name);
        Assert.True(PopupShown("InfoLevel"));
        Assert.True(TheMusicManager.Instance._audioSource.isPlaying);
        Assert.Equal("100", TextOf("CoinCount"));
        Assert.Equal("10", TextOf("GemCount"));
        Assert.Equal("5", TextOf("BulletCount"));
        Assert.Equal("1", TextOf("SkillMargetCount"));
        // Three lit hearts at the start of the level.
        Assert.Equal(3, Maincode_Gameplay.Instance.GROUP_HEART.GetComponentsWhite());
        Click("CloseInfoLevel");
        Wait(1f);
        Assert.Equal(TheGameStatusManager.GAME_STATUS.Playing, TheGameStatusManager.Instance.eGameStatus);

        Click("Pause");
        Assert.True(PopupShown("Pause"));
        // Pause stops time with timeScale 0, and Resume must bring it back to 1.
        Assert.Equal(0f, Time.timeScale);
        Click("Resume");
        Assert.False(PopupShown("Pause"));
        Assert.Equal(1f, Time.timeScale);

        // Progress is saved on leaving.
        ThePlayerManager.Instance.AddValue("current_coin", 5);
        Click("AddCoin");
        Assert.True(PopupShown("ShopCoinAndGem"));
        TheSceneManager.Instance.OpenScene(TheSceneManager.SCENE.Menu);
        Wait(2f);
        // 100 coins at the start plus the 5 added above. The value is read from PlayerPrefs after
        // the scene change.
        Assert.Equal(105, PlayerPrefs.GetInt("current_coin"));
        Assert.Empty(TheEngine.LIST_EXCEPTION);
    }

    [Fact]
    public void Camera_FollowsTheCharacterWithinTheLevelsEdges()
    {
        TheCharacter _character = ToLevel(1);
        Transform _camera = Maincode_Gameplay.Instance.GetTransformOfMainCamera();
        Wait(2f);
        // At the start the camera sits at its left limit of 11. 57 is 68 − 11, its right limit in
        // a level 68 wide, reached at x 66.
        Assert.Equal(11f, _camera.position.x, 2);
        Assert.Equal(6f, _camera.position.y, 2);
        _character.transform.position = new Vector3(30f, 9f, 0f);
        // Kinematic keeps the moved character from falling, so the camera has a fixed target.
        _character.GetRigi().isKinematic = true;
        Wait(2f);
        Assert.Equal(32f, _camera.position.x, 2);
        Assert.Equal(10f, _camera.position.y, 2);
        _character.transform.position = new Vector3(66f, 2.8f, 0f);
        Wait(2f);
        Assert.Equal(57f, _camera.position.x, 2);
    }

    [Fact]
    public void Character_KeysAndButtonsMove_TwoJumps_ShotsWhileBulletsLast_WallsStop()
    {
        TheCharacter _character = ToLevel(1);
        Hold("Right", true);
        Wait(0.5f);
        Hold("Right", false);
        float _x = _character.transform.position.x;
        // Half a second held on the button walks it to about x 3.6–4.2. Three seconds left then
        // end at the wall near x 0.5.
        Assert.InRange(_x, 3.6f, 4.2f);
        TheEngine.KeyDown(KeyCode.A);
        Wait(3f);
        TheEngine.KeyUp(KeyCode.A);
        Wait(0.1f);
        Assert.InRange(_character.transform.position.x, 0.4f, 0.6f);

        Click("Jump");
        Wait(0.1f);
        Key(KeyCode.W);
        Assert.Equal(2, _character.iJumperCounter);
        Wait(0.1f);
        // The counter is at 2, so a third W must not push upward. The vertical speed can only keep
        // falling under gravity.
        float _y = _character.GetRigi().velocity.y;
        Key(KeyCode.W);
        Assert.True(_character.GetRigi().velocity.y < _y);
        Wait(2f);
        // Landing resets the jump counter, and y 2.8 is the ground height used throughout these
        // tests.
        Assert.Equal(0, _character.iJumperCounter);
        Assert.Equal(2.8f, _character.transform.position.y, 2);

        // The level starts with 5 bullets. Each Space spends one, and with 0 left a shot spends
        // nothing, spawns no "Shot" and the character stays in "Dino_Idie".
        for (int i = 5; i > 0; i--)
        {
            Key(KeyCode.Space);
            Assert.Equal(i - 1, Item("current_bullet"));
        }
        Assert.Equal("0", TextOf("BulletCount"));
        Assert.False(Shown("Shot"));
        Key(KeyCode.Space);
        Assert.Equal(0, Item("current_bullet"));
        Assert.Equal("Dino_Idie", _character.GetComponentInChildren<Animator>().strCurrentState);
    }

    [Fact]
    public void Touches_CollectItems_BreakBrick_OpenGift_Checkpoint_Jumper_Thorns()
    {
        TheCharacter _character = ToLevel(1);
        WalkTo(_character, 11.5f);
        // Walking to 11.5 picks up 2 coins (100→102), 1 gem (10→11), a heart, 5 bullets (5→10) and
        // one of each skill item (1→2).
        Assert.Equal(102, Item("current_coin"));
        Assert.Equal(2, ThePlayerManager.Instance.iCollectedCoinInLevel);
        Assert.Equal(11, Item("current_gem"));
        Assert.Equal(1, ThePlayerManager.Instance.iCollectedGemInLevel);
        Assert.Equal(4, ThePlayerManager.Instance.iCURRENT_HEART);
        Assert.Equal(10, Item("current_bullet"));
        Assert.Equal(new[] { 2, 2, 2 }, new[] { Item("current_marget"), Item("current_shoes"), Item("current_shield") });
        Assert.Equal("102", TextOf("CoinCount"));
        Assert.Equal("2", TextOf("SkillShieldCount"));
        Assert.Equal(0, CountOf("Eatting_Coin"));

        WalkTo(_character, 13f);
        // Passing x 13 stores the checkpoint at (13, 3). The game-over test relies on this.
        Assert.Equal(new Vector2(13f, 3f), _character.vCheckPoint);
        WalkTo(_character, 16f);
        Key(KeyCode.W);
        Wait(1f);
        Assert.Equal(0, CountOf("BrickBrown(Clone)"));
        WalkTo(_character, 18f);
        Key(KeyCode.W);
        Wait(1.5f);
        Assert.Equal(1, CountOf("UsedBox"));
        Assert.True(CountOf("Drop") > 0);

        WalkTo(_character, 21.8f);
        // Two jumps onto the jumper. The waits give the bounce time to lift the character above y
        // 6.
        JumpRight(_character, 26f);
        JumpRight(_character, 27f);
        Wait(0.6f);
        Wait(0.3f);
        Assert.True(_character.transform.position.y > 6f);
        Wait(2f);

        _character.transform.position = new Vector3(39f, 2.8f, 0f);
        // Half a second lets the teleported character settle on the ground before it walks into
        // the thorns.
        Wait(0.5f);
        int _hearts = ThePlayerManager.Instance.iCURRENT_HEART;
        WalkTo(_character, 40.5f);
        Assert.Equal(_hearts - 1, ThePlayerManager.Instance.iCURRENT_HEART);
        Assert.Equal(TheEnumDefine.CHARACTER_SPECIAL_STATUS.BeProtected, _character.eTheCharacterSpecialStatus);
        // A hit takes one heart, gives a protected spell and tints the sprite red.
        Assert.Equal(Color.red, _character.LIST_CHARACTOR_SPRITE[0].color);
        Assert.Empty(TheEngine.LIST_EXCEPTION);
    }

    [Fact]
    public void Ladder_CarriesTheCharacterAcrossTheHole_FlagNeedsAStar_ThenCompletes()
    {
        TheCharacter _character = ToLevel(1);
        _character.transform.position = new Vector3(43f, 2.8f, 0f);
        GameObject _step = GameObject.Find("LadderStep");
        float _last = _step.transform.position.x;
        // Waits until the step is left of 45.3 and moving left, so it is coming back to its end at
        // 45 when the character steps on. The 600-frame caps keep these loops finite.
        for (int i = 0; i < 600 && !(_step.transform.position.x < 45.3f && _step.transform.position.x < _last); i++)
        {
            _last = _step.transform.position.x;
            TheEngine.Step();
        }
        WalkTo(_character, 45f);
        // Standing on the step makes it the character's parent, and jumping off clears the parent.
        Assert.Same(_step.transform, _character.transform.parent);
        for (int i = 0; i < 600 && _step.transform.position.x < 52.9f; i++) TheEngine.Step();
        Assert.True(_character.transform.position.x > 52f);
        JumpRight(_character, 56f);
        Assert.Null(_character.transform.parent);

        WalkTo(_character, 62f);
        // The flag at 62 with no star shows the note and does not complete the level.
        Assert.True(PopupShown("Note"));
        Assert.Equal("COLLECT AT LEAST ONE STAR TO FINISH THE LEVEL!", TextOf("NoteContent"));
        Click("NoteOK");
        WalkTo(_character, 59f);
        Key(KeyCode.W);
        Wait(1.5f);
        Assert.Equal(1, ThePlayerManager.Instance.iCURRENT_STAR);
        Assert.Equal(Color.white, GameObject.Find("Star1").GetComponent<Image>().color);
        WalkTo(_character, 62f);
        Assert.Equal(TheGameStatusManager.GAME_STATUS.Complete, TheGameStatusManager.Instance.eGameStatus);
        Assert.True(Shown("FlagCloth"));
        Wait(1.1f);
        Assert.True(PopupShown("LevelComplete"));
        // Completing the level stores its star count in LIST_STAR for the first level.
        Assert.Equal(1, ThePlayerManager.Instance.LIST_WORLD[0].LIST_STAR[0]);
    }

    [Fact]
    public void Skills_EachSpendsOneItemForATime_NothingWithoutItems()
    {
        TheCharacter _character = ToLevel(1);
        Click("SkillMarget");
        Click("SkillShoes");
        Click("SkillShield");
        // The level starts with one of each skill item, and each click spends it.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { Item("current_marget"), Item("current_shoes"), Item("current_shield") });
        Assert.Equal("0", TextOf("SkillShoesCount"));
        // The shoes raise the speed from 5 to 7.5. A second click with no item left changes
        // nothing, and after 5 seconds all three skills have ended.
        Assert.Equal(7.5f, _character.fSpeedMove);
        Assert.Equal(TheEnumDefine.CHARACTER_SPECIAL_STATUS.BeProtected, _character.eTheCharacterSpecialStatus);
        Assert.True(_character.GetComponentInChildren<TheComponentMarget>());

        // The marget's ring makes coins fly to the player.
        Wait(0.5f);
        Assert.Equal(102, Item("current_coin"));

        Click("SkillShoes");
        Assert.Equal(7.5f, _character.fSpeedMove);
        Wait(5f);
        Assert.Equal(5f, _character.fSpeedMove);
        Assert.Equal(TheEnumDefine.CHARACTER_SPECIAL_STATUS.Normal, _character.eTheCharacterSpecialStatus);
        Assert.False(_character.GetComponentInChildren<TheComponentMarget>());
    }

    [Fact]
    public void Enemies_MoveOnlyWhenSeen_TurnAtWalls_HurtOrDieFromAbove_BulletsKillAndDrop()
    {
        TheCharacter _character = ToLevel(1);
        TheEnemy[] LIST_ENEMY = TheEngine.SceneObjects().Select(_obj => _obj.GetComponent<TheEnemy>()).Where(_enemy => _enemy).ToArray();
        Assert.Equal(2, LIST_ENEMY.Length);
        Vector3 _start = LIST_ENEMY[0].transform.position;
        Wait(2f);
        // While the character is far off, the enemy does not move.
        Assert.Equal(_start, LIST_ENEMY[0].transform.position);
        Assert.False(LIST_ENEMY[0].tranRender.GetChild(0).gameObject.activeSelf);

        _character.transform.position = new Vector3(28f, 2.8f, 0f);
        _character.GetRigi().isKinematic = true;
        Wait(1.5f);
        Assert.True(LIST_ENEMY[0].bOcclusionCulling);
        Assert.NotEqual(_start, LIST_ENEMY[0].transform.position);
        for (int i = 0; i < 900; i++)
        {
            TheEngine.Step();
            // For 900 frames both enemies stay between 30.2 and 36.8, turning at the walls on
            // either side.
            Assert.All(LIST_ENEMY, _enemy => Assert.InRange(_enemy.transform.position.x, 30.2f, 36.8f));
        }

        // From above while falling: the enemy dies and the character bounces.
        _character.GetRigi().isKinematic = false;
        TheEnemy _first = LIST_ENEMY[0];
        int _hearts = ThePlayerManager.Instance.iCURRENT_HEART;
        // 1.3 above the enemy and falling at 3 per second, one frame is enough to land on it.
        _character.transform.position = _first.transform.position + new Vector3(0f, 1.3f, 0f);
        _character.GetRigi().velocity = new Vector2(0f, -3f);
        TheEngine.Step();
        Assert.Equal(STATE.Dead, _first.eState);
        Assert.True(_character.GetRigi().velocity.y > 0f);
        Assert.Equal(_hearts, ThePlayerManager.Instance.iCURRENT_HEART);
        Wait(1.5f);
        // Unity's null check on a destroyed object: the dead enemy is removed within 1.5 seconds.
        Assert.False(_first);

        // Touched from the side: a heart less.
        TheEnemy _second = LIST_ENEMY[1];
        _character.transform.position = _second.transform.position + new Vector3(-0.6f, 0.3f, 0f);
        TheEngine.Step();
        Assert.Equal(_hearts - 1, ThePlayerManager.Instance.iCURRENT_HEART);
        Wait(3.5f);

        // A bullet flashes it, kills it and it drops coins or gems.
        _second.fSpeedMove = 0f;
        bool _fromRight = _second.transform.position.x < 33.5f;
        _character.transform.position = _second.transform.position + new Vector3(_fromRight ? 2f : -2f, 0.3f, 0f);
        TheEngine.KeyDown(_fromRight ? KeyCode.A : KeyCode.D);
        Wait(0.05f);
        TheEngine.KeyUp(_fromRight ? KeyCode.A : KeyCode.D);
        int _drops = CountOf("Drop");
        Key(KeyCode.Space);
        for (int i = 0; i < 30 && _second.eState == STATE.Alive; i++) TheEngine.Step();
        Assert.Equal(STATE.Dead, _second.eState);
        Assert.Equal(Color.red, _second.LIST_SPRITE[0].color);
        // A bullet kill drops 3 coins or gems and flashes the sprite red for under half a second.
        Assert.Equal(_drops + 3, CountOf("Drop"));
        Wait(0.5f);
        Assert.Equal(Color.white, _second.LIST_SPRITE[0].color);
        Assert.Empty(TheEngine.LIST_EXCEPTION);
    }

    [Fact]
    public void Bullets_BreakBricksAndOpenGiftBoxes()
    {
        TheCharacter _character = ToLevel(1);
        // 5 added to the starting 5 leaves enough for the three shots below.
        ThePlayerManager.Instance.AddValue("current_bullet", 5);
        _character.GetRigi().isKinematic = true;
        _character.transform.position = new Vector3(13f, 5.4f, 0f);
        Key(KeyCode.Space);
        Wait(0.5f);
        Assert.Equal(0, CountOf("BrickBrown(Clone)"));
        Key(KeyCode.Space);
        Wait(0.5f);
        Key(KeyCode.Space);
        Wait(0.5f);
        Assert.Equal(1, CountOf("UsedBox"));
    }

    [Fact]
    public void GameOver_InTheHole_ReviveReturnsAboveCheckpoint_WhileRevivesLast_PauseAndResume()
    {
        TheCharacter _character = ToLevel(1);
        // Passing 13 first sets the checkpoint the revive returns to.
        WalkTo(_character, 13f);
        WalkTo(_character, 21.5f);
        TheEngine.KeyDown(KeyCode.D);
        Wait(3f);
        TheEngine.KeyUp(KeyCode.D);
        Assert.Equal(TheGameStatusManager.GAME_STATUS.GameOver, TheGameStatusManager.Instance.eGameStatus);
        Assert.Equal("GameOver", TheSoundManager.Instance.LIST_SOUND_CONFIG[(int)TheSoundManager.SOUND_TYLE.GameOver].eAudioClip.name);
        Assert.True(PopupShown("GameOver"));
        Assert.False(TheMusicManager.Instance._audioSource.isPlaying);
        Assert.False(_character.transform.GetChild(0).gameObject.activeSelf);

        Click("Revive");
        Assert.False(PopupShown("GameOver"));
        // The revive puts the character at the checkpoint's x 13, with y 5 being 2 above its y 3.
        // It comes back with one heart, protected, and with one revive fewer (2→1).
        Assert.Equal(13f, _character.transform.position.x, 2);
        Assert.Equal(5f, _character.transform.position.y, 1);
        Assert.Equal(1, ThePlayerManager.Instance.iCURRENT_HEART);
        Assert.Equal(1, Maincode_Gameplay.Instance.GROUP_HEART.GetComponentsWhite());
        Assert.Equal(TheEnumDefine.CHARACTER_SPECIAL_STATUS.BeProtected, _character.eTheCharacterSpecialStatus);
        Assert.True(TheMusicManager.Instance._audioSource.isPlaying);
        Assert.Equal(TheGameStatusManager.GAME_STATUS.Playing, TheGameStatusManager.Instance.eGameStatus);
        Assert.Equal(1, ThePlayerManager.Instance.iTimeToRevice);

        // Hurt with one heart left: death at 0, and the last revive is used up.
        Wait(4f);
        _character.transform.position = new Vector3(40.5f, 2.8f, 0f);
        Wait(0.2f);
        Wait(1.2f);
        Assert.True(PopupShown("GameOver"));
        Click("Revive");
        // The second revive spends the last one. After that Revive leaves the game over in place
        // and the character stays in the hole.
        Assert.Equal(0, ThePlayerManager.Instance.iTimeToRevice);
        _character.transform.position = new Vector3(21f, -3f, 0f);
        Wait(1.2f);
        Click("Revive");
        Assert.Equal(TheGameStatusManager.GAME_STATUS.GameOver, TheGameStatusManager.Instance.eGameStatus);
        Assert.True(_character.transform.position.y < -2f);
    }

    [Fact]
    public void LevelComplete_BonusByStars_SavesStars_CountsUp_ShowsStarsOneByOne_ItsButtonsWork()
    {
        Wait(1f);
        // The star for level 1 is set first, so the saved "1,1,0" covers level 1 and level 2.
        ThePlayerManager.Instance.LIST_WORLD[0].LIST_STAR[0] = 1;
        TheCharacter _character = ToLevel(2);
        string _printed = Printed(() =>
        {
            WalkTo(_character, 25f);
            Wait(1.1f);
        });
        Assert.True(PopupShown("LevelComplete"));
        Assert.Contains("Analytics: victory world=1, level=2", _printed);
        Assert.Equal("GREEN FOREST - LEVEL 2", TextOf("CompleteTitle"));
        Assert.Equal(1, ThePlayerManager.Instance.LIST_WORLD[0].LIST_STAR[1]);
        Assert.StartsWith("1,1,0", PlayerPrefs.GetString("star_world_1"));
        int _coin = Item("current_coin");
        // 101 is the 100 at the start plus the one coin collected. The bonus for one star falls
        // between 10 and 19.
        Assert.InRange(_coin, 101 + 10, 101 + 19);
        Assert.Equal(_coin, PlayerPrefs.GetInt("current_coin"));
        Assert.False(Shown("CompleteStar1"));
        // The count-up and the stars shown one by one need these 10 seconds. Only one star is
        // earned, so the second stays hidden.
        Wait(10f);
        Assert.Equal("COLLECTED: 1", TextOf("CollectedCoin"));
        Assert.Equal("BONUS: " + (_coin - 101), TextOf("BonusCoin"));
        Assert.True(Shown("CompleteStar1"));
        Assert.False(Shown("CompleteStar2"));
        Assert.Equal("Win", LastSound());
        Assert.False(PopupShown("Rating"));

        Click("CompleteShop");
        Assert.True(PopupShown("ShopItem"));
        Click("CloseShopItem");
        Click("Replay");
        Wait(2f);
        Assert.Equal("Gameplay", TheEngine.strSceneName);
        // Replay reloads level 2, whose size is 30 × 10.
        Assert.Equal(new Vector2(30, 10), TheLevelPrefab.Instance.vSizeIfLevel);
        Assert.False(PopupShown("LevelComplete"));
    }
}

internal static class TheHudExtensions
{
    /// <summary>How many of a group's images are lit (white).</summary>
    public static int GetComponentsWhite(this Transform group)
    {
        int _lit = 0;
        for (int i = 0; i < group.childCount; i++)
        {
            // Only an exact white counts as lit. Every child of the group must have an Image.
            if (group.GetChild(i).GetComponent<Image>().color == Color.white) _lit++;
        }
        return _lit;
    }
}
