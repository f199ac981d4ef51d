/*
 * Loads the imported level prefab to check how its layers were set up, then checks moving scenery,
 * the pooling manager and the Tiled2Unity helpers by stepping the engine. The tests sample
 * positions frame by frame through TheEngine.Step and the TheTestHost helpers (ToLevel, Wait,
 * Printed) instead of reading internal fields. RangeOfX and Mover are shared helpers. Mover builds
 * its own three-point path so TheObjMovement is exercised apart from any level. The Cast extension
 * at the end lets the marker layer's children be searched with LINQ.
 */
using System.Linq;
using Tiled2Unity;
using UnityEngine;
using Xunit;

/// <summary>Level making, moving scenery, pooling and the Tiled2Unity helpers.</summary>
public class TheLevelMakingTests : TheTestHost
{
    [Fact]
    public void ConfigLevel_TagsTheImport_MergesGround_TypesMarkersByName_MakesThornsHurt()
    {
        // The prefab asset is read directly without being instantiated, so the assertions see the
        // import configuration rather than anything gameplay scripts do at runtime.
        GameObject _level = (GameObject)Resources.Load("World/World_1/level_1");
        Assert.Equal("isLevelPrefab", _level.tag);
        // Child order matters: index 0 is the ground layer, 1 the markers and 2 the thorns, so
        // reordering layers in the map breaks these lookups.
        Transform _ground = _level.transform.GetChild(0);
        Assert.Equal(11, _ground.gameObject.layer);
        // Ground tiles are merged: the layer holds a CompositeCollider2D on a kinematic body, and
        // each tile collider feeds the composite instead of colliding alone, with the ObjectLayer
        // and RectangleObject import components gone.
        Assert.True(_ground.GetComponent<CompositeCollider2D>());
        Assert.True(_ground.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(_ground.GetComponent<ObjectLayer>());
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.Ground, _ground.GetComponent<TheItemProperties>().eItemTyle);
        Assert.True(_ground.GetChild(0).GetComponent<BoxCollider2D>().usedByComposite);
        Assert.False(_ground.GetChild(0).GetComponent<RectangleObject>());

        Transform _markers = _level.transform.GetChild(1);
        // Maps a marker's object name to the item type on its TheLevelComponent; First throws when
        // no child has that name, so a missing marker fails with an exception rather than an
        // assertion.
        TheEnumDefine.ITEMS_IN_GAME Type(string name) => _markers.Cast().First(_t => _t.name == name).GetComponent<TheLevelComponent>().eItemTyle;
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.CharacterPlayer, Type("Character"));
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.Eatting_Coin, Type("Coin"));
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.CheckPoint, Type("CheckPoint"));
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.Eatting_Star, Type("Star"));
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.BrickBrown, Type("BrickBrown"));
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.Enemy_Move_Horizontal, Type("EnemyHorizontal"));
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.BackgroundObj, Type("Background"));
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.Flag, Type("Flag"));
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.EattingGem, Type("Gem"));
        Assert.False(_markers.GetChild(0).GetChild(0).GetComponent<BoxCollider2D>());

        Transform _thorn = _level.transform.GetChild(2).GetChild(0);
        // Thorns sit on layer 10 as triggers typed LostBlood with bPlayerCanGoCross set, so
        // touching one hurts without blocking movement.
        Assert.Equal(10, _thorn.gameObject.layer);
        Assert.True(_thorn.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(TheEnumDefine.ITEMS_IN_GAME.LostBlood, _thorn.GetComponent<TheItemProperties>().eItemTyle);
        Assert.True(_thorn.GetComponent<TheItemProperties>().bPlayerCanGoCross);
    }

    /// <summary>The least and greatest x the object reaches over that many frames.</summary>
    private static (float, float) RangeOfX(Transform moving, int frames)
    {
        // Starting from the float extremes lets the first sample replace both bounds; with frames
        // of 0 the pair comes back as (MaxValue, MinValue).
        float _min = float.MaxValue, _max = float.MinValue;
        for (int i = 0; i < frames; i++)
        {
            // The engine steps before each sample, so the position at call time is never counted.
            TheEngine.Step();
            _min = Mathf.Min(_min, moving.position.x);
            _max = Mathf.Max(_max, moving.position.x);
        }
        return (_min, _max);
    }

    [Fact]
    public void MovingScenery_LoopsTurnsAndRuns()
    {
        ToLevel(1);
        Transform _platform = GameObject.Find("MovingPlatform").transform;
        Transform _blade = GameObject.Find("Blade").transform;
        float _angle = _blade.eulerAngles.z;
        Wait(0.5f);
        // Precision 0 compares whole degrees: the blade turns 45 degrees in half a second.
        Assert.Equal(_angle + 45f, _blade.eulerAngles.z, 0);
        (float _left, float _right) = RangeOfX(_platform, 900);
        Assert.Equal(5f, _left, 1);
        Assert.Equal(10f, _right, 1);
        LineRenderer _line = GameObject.Find("Rope").GetComponent<LineRenderer>();
        // The rope's first point follows the platform and its second stays at the anchor (7.5, 11,
        // 0), whose x is the midpoint of the 5 to 10 range.
        Assert.Equal(_platform.position, _line.positions[0]);
        Assert.Equal(new Vector3(7.5f, 11f, 0f), _line.positions[1]);

        (float _min, float _max) = RangeOfX(GameObject.Find("LadderStep").transform, 600);
        Assert.Equal(45f, _min, 1);
        Assert.Equal(53f, _max, 1);

        MeshRenderer _water = GameObject.Find("WaterTile").GetComponent<MeshRenderer>();
        // Water starts at alpha 0.8 from its property block; over 60 frames its renderer must be
        // seen both on and off at least once, so it blinks.
        Assert.Equal(0.8f, _water.propertyBlock.GetColor("_Color").a);
        bool _shown = false, _hidden = false;
        for (int i = 0; i < 60; i++)
        {
            TheEngine.Step();
            _shown |= _water.enabled;
            _hidden |= !_water.enabled;
        }
        Assert.True(_shown && _hidden);
    }

    private static Transform Mover(string name, bool cycle)
    {
        // Three points at local x 0, 2 and 4 under one parent give two 2-unit legs.
        Transform _points = new GameObject(name + "Points").transform;
        for (int i = 0; i < 3; i++)
        {
            Transform _point = new GameObject("P" + i).transform;
            _point.SetParent(_points);
            _point.localPosition = new Vector3(i * 2f, 0f, 0f);
        }
        Transform _moved = new GameObject(name).transform;
        TheObjMovement _movement = new GameObject(name + "Mover").AddComponent<TheObjMovement>();
        _movement.GROUP_POS = _points;
        // LIST_POS starts empty and GROUP_POS is set, so the mover's point list is expected to
        // come from the group's children.
        _movement.LIST_POS = new System.Collections.Generic.List<Transform>();
        _movement.tranObjToMove = _moved;
        _movement.fSpeed = 4f;
        _movement.fTimeDelay = 1f;
        // The "Loop" mover passes false here and the "PingPong" mover passes true.
        _movement.bCycleMovement = cycle;
        _movement.bTurnRender = true;
        return _moved;
    }

    [Fact]
    public void ObjMovement_LoopJumpsBackToTheFirstPoint_ToAndFroPausesAtTheEndsAndTurns()
    {
        TheEngine.Step();
        Transform _loop = Mover("Loop", false), _pingPong = Mover("PingPong", true);
        bool _loopJumpedBack = false;
        int _framesAtEnd = 0;
        float _angleGoingBack = -1f;
        for (int i = 0; i < 300; i++)
        {
            float _before = _loop.position.x;
            TheEngine.Step();
            // A jump back is one frame going from beyond 3.5 to below 0.5, a drop too large for
            // steady movement at speed 4 over 2-unit legs.
            _loopJumpedBack |= _before > 3.5f && _loop.position.x < 0.5f;
            // The 3.999 threshold allows for float error at the last point; frames counted there
            // measure the pause, expected within 55 to 70 for fTimeDelay 1.
            if (_pingPong.position.x > 3.999f) _framesAtEnd++;
            // The angle is recorded once, on the first frame the to-and-fro mover is back under
            // 3.9 after pausing at the end.
            if (_angleGoingBack < 0f && _pingPong.position.x < 3.9f && _framesAtEnd > 0) _angleGoingBack = _pingPong.eulerAngles.z;
        }
        Assert.True(_loopJumpedBack);
        Assert.Equal(0f, _loop.eulerAngles.z);
        Assert.InRange(_framesAtEnd, 55, 70);
        Assert.Equal(0f, _angleGoingBack);
    }

    [Fact]
    public void Pooling_FixedEffectPools_BulletsSkillPartsGiftsAndItemPrefabs()
    {
        Wait(0.1f);
        ThePoolingManager _pool = ThePoolingManager.Instance;
        // Five TouchCoin requests take every pooled effect, so GetObjEffect then returns null and
        // a sixth request at x 9 places nothing.
        for (int i = 0; i < 5; i++) _pool.GetEffect(EFFECT_TYLE.TouchCoin, new Vector2(i, 0f));
        Assert.Null(_pool.LIST_EFFECT_MANAGER[(int)EFFECT_TYLE.TouchCoin].GetObjEffect());
        _pool.GetEffect(EFFECT_TYLE.TouchCoin, new Vector2(9f, 0f));
        Assert.DoesNotContain(TheEngine.SceneObjects(), _obj => _obj.activeInHierarchy && _obj.transform.position.x == 9f);
        // After 0.6 seconds at least one effect is back in the pool.
        Wait(0.6f);
        Assert.NotNull(_pool.LIST_EFFECT_MANAGER[(int)EFFECT_TYLE.TouchCoin].GetObjEffect());

        _pool.GetBulletOfPlayer(new Vector2(0f, 50f), new Vector2(-1f, 0f));
        GameObject _bullet = TheEngine.SceneObjects().First(_obj => _obj.activeInHierarchy && _obj.GetComponent<TheBullet>());
        // A shot aimed along -x is turned 180 degrees; after 0.5 seconds it is near x -6, which is
        // about 12 units per second.
        Assert.Equal(180f, _bullet.transform.eulerAngles.z);
        Wait(0.5f);
        Assert.Equal(-6f, _bullet.transform.position.x, 1);
        // With every pooled bullet flying, a further shot fires none.
        for (int i = 0; i < 5; i++) _pool.GetBulletOfPlayer(new Vector2(0f, 50f), new Vector2(1f, 0f));
        // The left-flying bullet plus five new requests make six shots, but only five bullets are
        // active, so only four of the new shots were placed.
        Assert.Equal(5, TheEngine.SceneObjects().Count(_obj => _obj.activeInHierarchy && _obj.GetComponent<TheBullet>()));

        Assert.True(_pool.GetSkillComponent(TheEnumDefine.SKILL_OF_PLAYER.Marget).GetComponent<TheComponentMarget>());
        Assert.Equal("Flag", _pool.GetObjFromPooling(TheEnumDefine.ITEMS_IN_GAME.Flag).name);
        Assert.Null(_pool.GetObjFromPooling(TheEnumDefine.ITEMS_IN_GAME.BrickRandom));
        // The gift at index 1 returns the coin prefab, while a gift built with _iXacSuat 0 returns
        // null.
        Assert.Same(_pool.objEatingCoin, _pool.LIST_GIFT_GAMEOBJECT_FOR_BRICK_GIFT[1].GetGift());
        Assert.Null(new ThePoolingManager.GIFT_OBJ { _preGameObject = _pool.objEatingCoin, _iXacSuat = 0 }.GetGift());
    }

    [Fact]
    public void TiledHelpers_LoggerReportsBeginAndEnd_GetOrAddAddsOnce_LeftoverImportReports()
    {
        string _printed = Printed(() =>
        {
            // The Logger writes a formatted Begin line on creation and an End line when disposed,
            // so the Report inside lands between them.
            using (new Tiled2Unity.Logger("map {0}", 7))
            {
                Log.Report("inside");
            }
        });
        // Removing carriage returns lets the check pass with either line-ending style.
        Assert.Equal("[Tiled2Unity]Begin: map 7\ninside\n[Tiled2Unity]End: map 7\n", _printed.Replace("\r", ""));

        GameObject _obj = new GameObject("Import");
        SortingLayerExposed _first = _obj.GetOrAddComponent<SortingLayerExposed>();
        // A second GetOrAddComponent returns the component already there instead of adding
        // another.
        Assert.Same(_first, _obj.GetOrAddComponent<SortingLayerExposed>());

        _obj.AddComponent<ImportBehaviour>().Tiled2UnityXmlPath = "level_9.xml";
        // A single step with an ImportBehaviour still in the scene prints a message naming its xml
        // path.
        _printed = Printed(() => TheEngine.Step());
        Assert.Contains("ImportBehaviour based on 'level_9.xml' left in scene after importing", _printed);
    }
}

internal static class TheRenderExtensions
{
    /// <summary>
    /// Yields direct children by index in order, giving a typed sequence that is called without a
    /// type argument.
    /// </summary>
    public static System.Collections.Generic.IEnumerable<Transform> Cast(this Transform parent)
    {
        for (int i = 0; i < parent.childCount; i++) yield return parent.GetChild(i);
    }
}
