/*
 * Takes the game to level 1 through the shared host, then hands objects straight to
 * TheItemsManager.ProccessItems and checks hearts, coins, sounds and destroyed objects afterwards.
 * Hearts, coins and stars live on the ThePlayerManager singleton, so each assert reads a value
 * before and after a call. Other tests step frames to watch an enemy patrol, call
 * CallGiftFromBrick with hand-built gift lists, and show the level-complete popup twice to check
 * the bonus ranges and that the rating popup comes only the first time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static TheEnumDefine;

/// <summary>The rules that play rests on: touches by kind, protection, hearts, bonuses, gifts, rating.</summary>
public class TheRuleTests : TheTestHost
{
    private static GameObject Spawn(ITEMS_IN_GAME type)
    {
        // Places a copy of the pooled prefab at a fixed point and steps one frame before
        // returning, so the object has been through the engine once before ProccessItems sees it.
        GameObject _obj = Object.Instantiate(ThePoolingManager.Instance.GetObjFromPooling(type), new Vector3(5f, 40f, 0f), Quaternion.identity);
        TheEngine.Step();
        return _obj;
    }

    [Fact]
    public void ProccessItems_HeartsStopAtMax_ProtectionBlocksHurt_DeadEnemiesAndPlainObjectsAreLeftAlone()
    {
        TheCharacter _character = ToLevel(1);
        TheItemsManager _items = TheItemsManager.Instance;
        // Starting at 5 and expecting 5 after a heart pickup pins 5 as the cap these asserts rely
        // on.
        ThePlayerManager.Instance.iCURRENT_HEART = 5;
        _items.ProccessItems(Spawn(ITEMS_IN_GAME.Eatting_Heart));
        Assert.Equal(5, ThePlayerManager.Instance.iCURRENT_HEART);

        // While the character is protected, LostBlood leaves hearts at 5; back to Normal, the same
        // item costs one heart, 5 to 4, and plays HitEnemy.
        _character.eTheCharacterSpecialStatus = CHARACTER_SPECIAL_STATUS.BeProtected;
        _items.ProccessItems(Spawn(ITEMS_IN_GAME.LostBlood));
        Assert.Equal(5, ThePlayerManager.Instance.iCURRENT_HEART);
        _character.eTheCharacterSpecialStatus = CHARACTER_SPECIAL_STATUS.Normal;
        _items.ProccessItems(Spawn(ITEMS_IN_GAME.LostBlood));
        Assert.Equal(4, ThePlayerManager.Instance.iCURRENT_HEART);
        Assert.Equal("HitEnemy", LastSound());

        GameObject _enemy = Object.Instantiate(ThePoolingManager.Instance.LIST_ENEMY_MOVE_HORZONTAL_IN_GAME[0]._preGameobj);
        // An enemy already marked Dead is handed in and must not cost a heart.
        _enemy.GetComponent<TheEnemy>().eState = STATE.Dead;
        _character.eTheCharacterSpecialStatus = CHARACTER_SPECIAL_STATUS.Normal;
        _items.ProccessItems(_enemy);
        Assert.Equal(4, ThePlayerManager.Instance.iCURRENT_HEART);

        // Neither a bare GameObject with no item setup nor a Steal item changes the coin or heart
        // counts.
        int _coin = Item("current_coin");
        _items.ProccessItems(new GameObject("Plain"));
        _items.ProccessItems(Spawn(ITEMS_IN_GAME.Steal));
        Assert.Equal(_coin, Item("current_coin"));
        Assert.Equal(4, ThePlayerManager.Instance.iCURRENT_HEART);
    }

    [Fact]
    public void HeadHits_BrownBrickBreaks_BlueBrickStays_LandingResetsJumps()
    {
        TheCharacter _character = ToLevel(1);
        GameObject _blue = Spawn(ITEMS_IN_GAME.BrickBlue);
        GameObject _brown = Spawn(ITEMS_IN_GAME.BrickBrown);
        // Being off the ground while touching the wall above stands for a head hit; child 0 of
        // each brick prefab is the object handed in.
        _character.isTouchedGround = false;
        _character.isTouchedWall_Top = true;
        TheItemsManager.Instance.ProccessItems(_blue.transform.GetChild(0).gameObject);
        TheItemsManager.Instance.ProccessItems(_brown.transform.GetChild(0).gameObject);
        // The extra frame lets the brown brick's destruction take effect; Unity's bool conversion
        // then reads false for the destroyed object.
        TheEngine.Step();
        Assert.True(_blue);
        Assert.False(_brown);
        Assert.Equal("BrickBrocken", LastSound());

        // Touching the ground on the next call resets the jump counter from 2 to 0.
        _character.iJumperCounter = 2;
        _character.isTouchedGround = true;
        TheItemsManager.Instance.ProccessItems(_blue.transform.GetChild(0).gameObject);
        Assert.Equal(0, _character.iJumperCounter);
    }

    [Fact]
    public void Enemy_TurnsWhereTheGroundEndsBelowIt()
    {
        ToLevel(1);
        // Starting at x 20.5, the enemy's furthest x over 240 frames must land between 22 and
        // 22.3, where the ground below it ends; it then turns and ends left of its start.
        GameObject _enemy = Object.Instantiate(ThePoolingManager.Instance.LIST_ENEMY_MOVE_HORZONTAL_IN_GAME[0]._preGameobj, new Vector3(20.5f, 2.5f, 0f), Quaternion.identity);
        float _max = 0f;
        for (int i = 0; i < 240; i++)
        {
            TheEngine.Step();
            _max = Mathf.Max(_max, _enemy.transform.position.x);
        }
        Assert.InRange(_max, 22f, 22.3f);
        Assert.True(_enemy.transform.position.x < 20.5f);
    }

    [Fact]
    public void CallGiftFromBrick_FirstGiftThatComes_OrNull()
    {
        // Waiting lets the pooling manager set up its coin and gem prefabs before they are read.
        Wait(0.1f);
        GameObject _coin = ThePoolingManager.Instance.objEatingCoin, _gem = ThePoolingManager.Instance.objEatingGem;
        // The gem with _iXacSuat 0 is passed over and the coin with 101 is returned; with both at
        // 0, or with an empty list, the result is null.
        List<ThePoolingManager.GIFT_OBJ> LIST_GIFT = new List<ThePoolingManager.GIFT_OBJ>
        {
            new ThePoolingManager.GIFT_OBJ { _preGameObject = _gem, _iXacSuat = 0 },
            new ThePoolingManager.GIFT_OBJ { _preGameObject = _coin, _iXacSuat = 101 },
        };
        Assert.Same(_coin, TheItemsManager.Instance.CallGiftFromBrick(LIST_GIFT));
        LIST_GIFT[1] = new ThePoolingManager.GIFT_OBJ { _preGameObject = _coin, _iXacSuat = 0 };
        Assert.Null(TheItemsManager.Instance.CallGiftFromBrick(LIST_GIFT));
        Assert.Null(TheItemsManager.Instance.CallGiftFromBrick(new List<ThePoolingManager.GIFT_OBJ>()));
    }

    [Fact]
    public void Complete_ThreeStarsTakeTheThreeStarBonus_RatingOnceOnItsLevels()
    {
        ToLevel(1);
        // With level index 3, the stars are stored in LIST_STAR[3] and the title reads LEVEL 4.
        ThePlayerManager.Instance.iCURRENT_STAR = 3;
        ThePlayerManager.Instance.iCURRENT_LEVEL = 3;
        int _coin = Item("current_coin"), _gem = Item("current_gem");
        ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.LevelComplete);
        // Completing with 3 stars adds a coin bonus between 40 and 79 and a gem bonus between 2
        // and 4.
        Assert.InRange(Item("current_coin") - _coin, 40, 79);
        Assert.InRange(Item("current_gem") - _gem, 2, 4);
        Assert.Equal(3, ThePlayerManager.Instance.LIST_WORLD[0].LIST_STAR[3]);
        Assert.Equal("GREEN FOREST - LEVEL 4", TextOf("CompleteTitle"));
        // The 15 second wait covers the star animation; the rating popup follows it.
        Wait(15f);
        Assert.True(Shown("CompleteStar3"));
        Assert.Equal("Star3", TheSoundManager.Instance.LIST_SOUND_CONFIG[(int)TheSoundManager.SOUND_TYLE.Star3].eAudioClip.name);
        Assert.True(PopupShown("Rating"));
        Click("CloseRating");

        // Showing the same completion again must not bring the rating popup back.
        ThePopupManager.Instance.TurnOffPopup(ThePopupManager.POPUP.LevelComplete);
        ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.LevelComplete);
        Wait(15f);
        Assert.False(PopupShown("Rating"));
    }
}
