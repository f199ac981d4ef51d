/*
 * Turns each contact between the character and a scene object into game effects, chosen by the
 * object's item type. ProccessItems sends solids to TouchSolid. Collectibles are removed and added
 * to ThePlayerManager's counters, each with a sound and a HUD event. Hazards and enemies go
 * through HurtCharacter, and the flag finishes the level through TheGameStatusManager. The
 * _theCharacter field has to be assigned before any contact is processed, because most branches
 * read or move it.
 */
using System.Collections.Generic;
using UnityEngine;
using static TheEnumDefine;

/// <summary>
/// Applies what the character touches: what it lands on, what it hits from below and what its
/// triggers meet. The object's TheItemProperties decides; an object without one is left alone.
/// </summary>
public class TheItemsManager : MonoBehaviour
{
    public static TheItemsManager Instance;

    /// <summary>
    /// Not looked up here. If it is unassigned, the solid, checkpoint, jumper, hurt and enemy
    /// branches throw on their first use of it.
    /// </summary>
    public TheCharacter _theCharacter;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A later copy removes its own object, so Instance and the kept-across-loads object
            // stay the first one.
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void ProccessItems(GameObject _obj)
    {
        TheItemProperties _item = _obj.GetComponent<TheItemProperties>();
        if (!_item)
        {
            return;
        }

        // A type with no case below falls through the switch and has no effect.
        switch (_item.eItemTyle)
        {
            // Six solid types share one handler; bricks and the gift box behave differently only
            // when hit from below.
            case ITEMS_IN_GAME.Ground:
            case ITEMS_IN_GAME.Steal:
            case ITEMS_IN_GAME.BrickBrown:
            case ITEMS_IN_GAME.BrickBlue:
            case ITEMS_IN_GAME.BrickGift:
            case ITEMS_IN_GAME.Ladder:
                TouchSolid(_item);
                break;

            // The coin is counted twice on purpose of the two counters: once through AddValue
            // under "current_coin", once in iCollectedCoinInLevel for this level; the gem branch
            // does the same.
            case ITEMS_IN_GAME.Eatting_Coin:
                EatItem(_obj, "current_coin", TheSoundManager.SOUND_IN_GAME.TouchCoin, EFFECT_TYLE.TouchCoin);
                ThePlayerManager.Instance.iCollectedCoinInLevel++;
                TheEventManager.EventCallUpdateCoinText();
                break;

            case ITEMS_IN_GAME.EattingGem:
                EatItem(_obj, "current_gem", TheSoundManager.SOUND_IN_GAME.TouchEatting_Gem, EFFECT_TYLE.TouchGem);
                ThePlayerManager.Instance.iCollectedGemInLevel++;
                TheEventManager.EventCallUpdateGemText();
                break;

            // A star skips EatItem, so no pooled effect appears. TouchFlag needs iCURRENT_STAR
            // above 0 before the level can end.
            case ITEMS_IN_GAME.Eatting_Star:
                TakeAway(_obj);
                ThePlayerManager.Instance.iCURRENT_STAR++;
                TheEventManager.EventHitStar();
                TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchStar);
                break;

            case ITEMS_IN_GAME.Eatting_Heart:
                // The heart is used up and the UI event fires even when the count is full. For
                // example, with iMaxHeart 3 and 3 hearts, the count stays at 3 and the pickup is
                // gone.
                TakeAway(_obj);
                if (ThePlayerManager.Instance.iCURRENT_HEART < ThePlayerManager.Instance.iMaxHeart)
                {
                    ThePlayerManager.Instance.iCURRENT_HEART++;
                }
                TheEventManager.EventCallUpdateHeartUi();
                TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchEatting_Heart);
                break;

            case ITEMS_IN_GAME.Eatting_Bullet:
                TakeAway(_obj);
                // The amount is the config value "bullet_of_item" read with int.Parse. A value
                // that isn't an integer throws here, after TakeAway has already removed the item.
                ThePlayerManager.Instance.AddValue("current_bullet", int.Parse(TheGameInfomation.Instance.GetValueGameConfig("bullet_of_item")));
                TheEventManager.EventCallUpdateBulletText();
                TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.TouchEatting_Bullet);
                break;

            // Magnet, shoes and shield pickups each add one to a stored count that ThePlayerSkill
            // spends one at a time. The skill-number event refreshes the buttons.
            case ITEMS_IN_GAME.Eatting_Marget:
                EatItem(_obj, "current_marget", TheSoundManager.SOUND_IN_GAME.TouchEatting_Marget, EFFECT_TYLE.TouchMagnet);
                TheEventManager.EventCallUpdateSkillNumber();
                break;

            case ITEMS_IN_GAME.Eatting_Shoes:
                EatItem(_obj, "current_shoes", TheSoundManager.SOUND_IN_GAME.TouchEatting_Shoes, EFFECT_TYLE.TouchShoes);
                TheEventManager.EventCallUpdateSkillNumber();
                break;

            case ITEMS_IN_GAME.Eatting_Shield:
                EatItem(_obj, "current_shield", TheSoundManager.SOUND_IN_GAME.TouchEatting_Shield, EFFECT_TYLE.TouchShield);
                TheEventManager.EventCallUpdateSkillNumber();
                break;

            case ITEMS_IN_GAME.CheckPoint:
                // The checkpoint stays in the scene. Touching it again rewrites the same position
                // and replays the sound.
                _theCharacter.vCheckPoint = _obj.transform.position;
                TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.CheckPoint);
                break;

            case ITEMS_IN_GAME.Jumper:
                // The jump coroutine runs on this manager, not on the jumper, so it is tied to
                // this object's life. The object needs a TheJumper component or this line throws.
                StartCoroutine(_obj.GetComponent<TheJumper>().IeJump(_theCharacter));
                break;

            case ITEMS_IN_GAME.LostBlood:
                HurtCharacter();
                break;

            case ITEMS_IN_GAME.Enemy_Move_Horizontal:
            case ITEMS_IN_GAME.Enemy_Move_Vertical:
            case ITEMS_IN_GAME.Enemy_Fly_Horizontal:
                // All three enemy types need a TheEnemyClass on the touched object.
                TouchEnemy(_obj.GetComponent<TheEnemyClass>());
                break;

            case ITEMS_IN_GAME.Flag:
                TouchFlag(_obj.GetComponent<TheFlag>());
                break;
        }
    }

    /// <summary>
    /// Landing on something solid gives both jumps back; a ladder or platform landed on carries
    /// the character. A brick or gift box right above the head (CheckWallTop) is hit from below.
    /// </summary>
    private void TouchSolid(TheItemProperties _item)
    {
        // The ground test comes first. When the character is both grounded and touching a wall
        // above, the head-hit branch is skipped.
        if (_theCharacter.isTouchedGround)
        {
            _theCharacter.iJumperCounter = 0;
            // A ladder carries the character only when the ladder's position is below the
            // character's. With the ladder at y 2 and the character at y 2.5 it becomes the
            // parent; at y 1.5 nothing changes.
            if (_item.eItemTyle == ITEMS_IN_GAME.Ladder && _item.transform.position.y < _theCharacter.transform.position.y)
            {
                _theCharacter.transform.parent = _item.transform;
            }
        }
        else if (_theCharacter.isTouchedWall_Top)
        {
            if (_item.eItemTyle == ITEMS_IN_GAME.BrickGift)
            {
                _item.GetComponent<TheBoxGift>().HitMe();
            }
            else if (_item.GetComponent<TheBrick>() && _item.GetComponent<TheBrick>().CanBeDestroyByHead())
            {
                TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.BrickBrocken);
                _item.GetComponent<TheBrick>().DestroyThis();
            }
        }
    }

    private void EatItem(GameObject _obj, string _id, TheSoundManager.SOUND_IN_GAME _sound, EFFECT_TYLE _effect)
    {
        TakeAway(_obj);
        ThePlayerManager.Instance.AddValue(_id, 1);
        TheSoundManager.Instance.PlaySoundInGame(_sound);
        // _obj.transform can still be read after TakeAway, because Destroy takes effect only at
        // the end of the frame.
        ThePoolingManager.Instance.GetEffect(_effect, _obj.transform.position);
    }

    /// <summary>
    /// Turned off at once, so a second touch in the same frame finds nothing to count.
    /// </summary>
    private void TakeAway(GameObject _obj)
    {
        _obj.SetActive(false);
        Destroy(_obj);
    }

    private void HurtCharacter()
    {
        // BeProtected is the status ThePlayerSkill's shield sets. While the shield lasts, hazards
        // and enemy touches cost no heart.
        if (_theCharacter.eTheCharacterSpecialStatus == CHARACTER_SPECIAL_STATUS.BeProtected)
        {
            return;
        }
        ThePlayerManager.Instance.iCURRENT_HEART--;
        TheEventManager.EventHitEnemy();
        TheSoundManager.Instance.PlaySoundCharacter(TheSoundManager.SOUND_CHARACTER.HitEnemy);
        // With one heart left the count drops to 0 and Dead runs. With two it drops to 1 and
        // ProtectingTime runs instead. The <= test also catches a count that was already 0 or
        // below.
        if (ThePlayerManager.Instance.iCURRENT_HEART <= 0)
        {
            _theCharacter.Dead();
        }
        else
        {
            _theCharacter.ProtectingTime();
        }
    }

    /// <summary>
    /// Falling onto a living enemy hits it and bounces; any other touch hurts.
    /// </summary>
    private void TouchEnemy(TheEnemyClass _enemy)
    {
        // An enemy in any state other than Alive neither hurts nor can be stomped.
        if (_enemy.eState != STATE.Alive)
        {
            return;
        }
        // Both tests must pass. Falling at y 3 onto an enemy at y 2 is a stomp; falling beside it
        // at y 1.5 counts as a hurt.
        if (_theCharacter.isJumpingDown() && _theCharacter.transform.position.y > _enemy.transform.position.y)
        {
            _enemy.HitBullet();
            // The bounce uses the character's normal jump speed.
            _theCharacter.Jump(_theCharacter.fSpeedJump);
        }
        else
        {
            HurtCharacter();
        }
    }

    private void TouchFlag(TheFlag _flag)
    {
        if (ThePlayerManager.Instance.iCURRENT_STAR > 0)
        {
            // bTouched makes the flag finish the level only once, even if it is touched on later
            // frames.
            if (!_flag.bTouched)
            {
                _flag.bTouched = true;
                _flag.FlagUp();
                TheSoundManager.Instance.PlaySoundInGame(TheSoundManager.SOUND_IN_GAME.Flag);
                TheGameStatusManager.Instance.SetGameComplete();
            }
        }
        else if (!_flag.bShowNoteNotStar)
        {
            _flag.bShowNoteNotStar = true;
            Note.SetContentForNote(Note.CONTENT.NeedOneStar);
            ThePopupManager.Instance.ShowPopup(ThePopupManager.POPUP.Note);
            StartCoroutine(_flag.IeDelayNotShow());
        }
    }

    /// <summary>
    /// Each entry rolls its own chance in turn; the first gift that comes, or null.
    /// </summary>
    public GameObject CallGiftFromBrick(List<ThePoolingManager.GIFT_OBJ> _listGift)
    {
        // Entries are tried in list order, so an earlier entry takes precedence over later ones.
        // An empty list returns null.
        foreach (ThePoolingManager.GIFT_OBJ _gift in _listGift)
        {
            GameObject _obj = _gift.GetGift();
            if (_obj != null)
            {
                return _obj;
            }
        }
        return null;
    }
}
