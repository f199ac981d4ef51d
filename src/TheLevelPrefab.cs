using System.Collections.Generic;
using UnityEngine;
using static TheEnumDefine;

public class TheLevelPrefab : MonoBehaviour
{
    public static TheLevelPrefab Instance;

    /// <summary>
    /// Tìm trong SeeMap để lấy qua theGameplayManager
    /// Phục vụ cho việc: hj nhân vật đi vào vùng chứa GROUND thì camera tracking nó vào và ngược lại
    /// </summary>
    [SerializeField]
    private Transform GROUND_OBJ;

    /// <summary>
    /// Có chứa các server thu thập item trong game như:
    /// 1. Vàng
    /// 2. Bình Máu
    /// 3. Trứng
    /// </summary>
    [SerializeField]
    private Transform CREATING_MAP;

    /// <summary>
    /// Đây là Gai chém chết Player
    /// </summary>
    [SerializeField]
    private Transform THORN;

    /// <summary>
    /// Kích thước của level
    /// </summary>
    public Vector2 vSizeIfLevel;

    [Space(50), Header("------------------BACKGROND OBJ OF WORLD------------------")]
    public WORLD_IN_GAME eBackgroundOfWorld;
    public Sprite BACKGROUND_LEVEL_SPRITE;

    [Space(50), Header("------------------ENEMIES IN THIS LEVEL------------------")]
    public List<ENEMIE_MOVE_HORIZONTAL> LIST_ENEMY_IN_GAME;

    /// <summary>
    /// Only the first instance is kept; OnDisable clears Instance only when it is this level.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // The composite geometry is rebuilt at runtime because ReConfigGroundObj sets its
        // generation type to Manual.
        RegenerateCollider(); //Chạy lại hàm sinh Collider2D

        //Xét lại vị trí của map
        transform.position += new Vector3(0, GetComponent<Tiled2Unity.TiledMap>().NumTilesHigh, 0);

        //Lâys ra độ rộng và độ cao của map
        vSizeIfLevel.x = GetComponent<Tiled2Unity.TiledMap>().NumTilesWide;
        vSizeIfLevel.y = GetComponent<Tiled2Unity.TiledMap>().NumTilesHigh;
    }

    private void Start()
    {
        Maincode_Gameplay.Instance.imgBackground.sprite = BACKGROUND_LEVEL_SPRITE;
    }

    /// <summary>
    /// Clears the static reference so a later level can register itself in its own Awake.
    /// </summary>
    private void OnDisable()
    {
        if (Instance == this) Instance = null;
    }

    /// <summary>
    /// Hàm này sẽ sinh ra thuộc tính collider 2D
    /// </summary>
    public void RegenerateCollider()
    {
        GROUND_OBJ.GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Continuous;
        GROUND_OBJ.GetComponent<CompositeCollider2D>().GenerateGeometry();
    }

    /// <summary>
    /// Config lại tất cả các thuộc tính của map Tiled <br></br>
    /// (Chỉ thực hiện ở mode Edit)
    /// </summary>
    public void ConfigLevel()
    {
        //Set tag cho Level của Prefab
        gameObject.tag = "isLevelPrefab";

        //Kiểm tra tồn tại các object trước khi thao tác
        if (!GROUND_OBJ)
        {
            GROUND_OBJ = GameObject.FindGameObjectWithTag("isGroundObj").transform;
        }

        if (!CREATING_MAP)
        {
            CREATING_MAP = GameObject.FindGameObjectWithTag("isGroupPosToCreateobj").transform;
        }

        if (!THORN)
        {
            THORN = GameObject.FindGameObjectWithTag("isGroupThorn").transform;
        }

        // The groups are tidied first, so SetValueOfTheLevelComponentObj can find the
        // TheLevelComponent added to every CREATING_MAP child.
        ReConfigGroundObj();
        ReconfigGroupPosToCreateObj();
        ReconfigGroupThorn();

        SetValueOfTheLevelComponentObj();
    }

    /// <summary>
    /// Config lại các thuộc tính cơ bản cho GroundObj
    /// 1. Layer
    /// 2. Collider2d
    /// 3. Xoá các script thừa không cần thiết, có thể làm lag game nextout
    /// 
    /// Chỉ thực hiện ở mode Edit
    /// </summary>
    private void ReConfigGroundObj()
    {
        //Set thuộc tính layer
        GROUND_OBJ.gameObject.layer = 11;

        int iCountChild = GROUND_OBJ.childCount;
        for (int i = 0; i < iCountChild; i++)
        {
            //Xoá toàn bộ các script thừa không cần thiết
            if (GROUND_OBJ.GetChild(i).GetComponent<BoxCollider2D>())
            {
                // Child box colliders feed the composite collider, so the ground acts as one
                // merged shape.
                GROUND_OBJ.GetChild(i).GetComponent<BoxCollider2D>().usedByComposite = true;
            }

            if (GROUND_OBJ.GetChild(i).GetComponent<Tiled2Unity.RectangleObject>())
            {
                DestroyImmediate(GROUND_OBJ.GetChild(i).GetComponent<Tiled2Unity.RectangleObject>());
            }
        }
        if (!GROUND_OBJ.GetComponent<CompositeCollider2D>())
        {
            GROUND_OBJ.gameObject.AddComponent<CompositeCollider2D>();
            // The Rigidbody2D is made kinematic only when the composite is first added; a ground
            // that already had one keeps its body type.
            GROUND_OBJ.GetComponent<Rigidbody2D>().isKinematic = true;
        }

        if (GROUND_OBJ.GetComponent<Tiled2Unity.ObjectLayer>())
        {
            DestroyImmediate(GROUND_OBJ.GetComponent<Tiled2Unity.ObjectLayer>());
        }

        if (!GROUND_OBJ.GetComponent<TheItemProperties>())
        {
            GROUND_OBJ.gameObject.AddComponent<TheItemProperties>();
            GROUND_OBJ.GetComponent<TheItemProperties>().eItemTyle = ITEMS_IN_GAME.Ground;
        }

        // Manual generation means the shape is only rebuilt through GenerateGeometry, as
        // RegenerateCollider does in Awake.
        GROUND_OBJ.GetComponent<CompositeCollider2D>().generationType = CompositeCollider2D.GenerationType.Manual;
        Debug.Log("Config GROUND OBJ: DONE!");
    }

    /// <summary>
    /// Vì Tiled Map Exporter bắt buộc export các con Object qua dạng dữ liệu Rectangle Pos
    /// Nên hàm này sẽ chạy trong mode edit nhằm 2 mục đích:
    /// 1. Xoá các component không cần thiết (Vì còn thừa lại khi export sang Unity)
    /// 2. Config layer nhóm CREATING_MAP của level điạng đang tạo
    /// 3 .Xoá các component không cần thiết
    /// </summary>
    private void ReconfigGroupPosToCreateObj()
    {
        //Config các thuộc tính cho các Object Pos
        for (int i = 0; i < CREATING_MAP.childCount; i++)
        {
            if (!CREATING_MAP.GetChild(i).GetComponent<TheLevelComponent>())
            {
                CREATING_MAP.GetChild(i).gameObject.AddComponent(typeof(TheLevelComponent));
            }

            if (CREATING_MAP.GetChild(i).GetComponent<Tiled2Unity.ObjectLayer>())
            {
                DestroyImmediate(CREATING_MAP.GetChild(i).GetComponent<Tiled2Unity.ObjectLayer>());
            }

            //Xoá toàn bộ các con object rectangle<postion  ở dưới nó vì nó là dạng xoá thừa<<isTileRectangle>>
            for (int j = 0; j < CREATING_MAP.GetChild(i).childCount; j++)
            {
                if (CREATING_MAP.GetChild(i).GetChild(j).GetComponent<Tiled2Unity.RectangleObject>())
                {
                    DestroyImmediate(CREATING_MAP.GetChild(i).GetChild(j).GetComponent<Tiled2Unity.RectangleObject>());
                }
                if (CREATING_MAP.GetChild(i).GetChild(j).GetComponent<BoxCollider2D>())
                {
                    DestroyImmediate(CREATING_MAP.GetChild(i).GetChild(j).GetComponent<BoxCollider2D>());
                }

                if (CREATING_MAP.GetChild(i).GetChild(j).GetComponent<Tiled2Unity.CircleObject>())
                {
                    DestroyImmediate(CREATING_MAP.GetChild(i).GetChild(j).GetComponent<Tiled2Unity.CircleObject>());
                }
                if (CREATING_MAP.GetChild(i).GetChild(j).GetComponent<CircleCollider2D>())
                {
                    DestroyImmediate(CREATING_MAP.GetChild(i).GetChild(j).GetComponent<CircleCollider2D>());
                }

                if (CREATING_MAP.GetChild(i).GetChild(j).GetComponent<Tiled2Unity.TileObject>())
                {
                    DestroyImmediate(CREATING_MAP.GetChild(i).GetChild(j).GetComponent<Tiled2Unity.TileObject>());
                }

                //Xoá Trường hợp các con trùng lắp
                if(CREATING_MAP.GetChild(i).GetChild(j).childCount > 0)
                {
                    // Only the first grandchild of each point is removed per run, so a point with
                    // several duplicates needs more runs.
                    DestroyImmediate(CREATING_MAP.GetChild(i).GetChild(j).GetChild(0).gameObject);
                }
            }
        }

        Debug.Log("Config GROUP POS TO CREATE OBJ: DONE!");
    }

    /// <summary>
    /// Thằng này chj update thooi
    /// Hàm này sẽ chạy trong mode Edit nhằm
    /// 1. Xoá các component không cần thiết (Vì còn thừa lại khi export sang Unity)
    /// </summary>
    private void ReconfigGroupThorn()
    {
        if (THORN.GetComponent<Tiled2Unity.ObjectLayer>())
        {
            DestroyImmediate(THORN.GetComponent<Tiled2Unity.ObjectLayer>());
        }

        for (int i = 0; i < THORN.childCount; i++)
        {
            // Layer 10 marks thorns, which are triggers that hurt the player.
            THORN.GetChild(i).gameObject.layer = 10;
            //Xoá các Object không cần thiết
            if (THORN.GetChild(i).GetComponent<Tiled2Unity.RectangleObject>())
            {
                DestroyImmediate(THORN.GetChild(i).GetComponent<Tiled2Unity.RectangleObject>());
            }

            if (THORN.GetChild(i).GetComponent<BoxCollider2D>())
            {
                THORN.GetChild(i).GetComponent<BoxCollider2D>().isTrigger = true;
            }

            if (!THORN.GetChild(i).GetComponent<TheItemProperties>())
            {
                THORN.GetChild(i).gameObject.AddComponent(typeof(TheItemProperties));
            }
            // Set on every run, so thorns added by hand after the export still get the hurt type
            // and pass-through flag.
            THORN.GetChild(i).GetComponent<TheItemProperties>().eItemTyle = ITEMS_IN_GAME.LostBlood;
            THORN.GetChild(i).GetComponent<TheItemProperties>().bPlayerCanGoCross = true;
        }
    }

    /// <summary>
    /// Được sử dụng ở level2
    /// Để phòng hờ trường hợp thêm mới Object xung quanh map
    /// Cần xét lại toàn bộ vị trị của Object đó 1 lần 
    /// </summary>
    public void SetValueOfTheLevelComponentObj()
    {
        int iCountChild = CREATING_MAP.childCount;

        for (int i = 0; i < iCountChild; i++)
        {
            Transform _transform = CREATING_MAP.GetChild(i);
            string _name = _transform.gameObject.name.ToLower();

            TheLevelComponent theLevelComponent = _transform.GetComponent<TheLevelComponent>();
            if (theLevelComponent)
            {
                if (_name.Contains("brown"))
                {
                    theLevelComponent.eItemTyle = ITEMS_IN_GAME.BrickBrown;
                }
                else if (_name.Contains("blue"))
                {
                    theLevelComponent.eItemTyle = ITEMS_IN_GAME.BrickBlue;
                }
                else if (_name.Contains("star"))
                {
                    theLevelComponent.eItemTyle = ITEMS_IN_GAME.Eatting_Star;
                }
                else if (_name.Contains("check"))
                {
                    theLevelComponent.eItemTyle = ITEMS_IN_GAME.CheckPoint;
                }
                else if (_name.Contains("flag"))
                {
                    theLevelComponent.eItemTyle = ITEMS_IN_GAME.Flag;
                }
                else if (_name.Contains("char") || _name.Contains("play"))
                {
                    theLevelComponent.eItemTyle = ITEMS_IN_GAME.CharacterPlayer;
                }
                else if (_name.Contains("coin"))
                {
                    theLevelComponent.eItemTyle = ITEMS_IN_GAME.Eatting_Coin;
                }
                else if (_name.Contains("back"))
                {
                    theLevelComponent.eItemTyle = ITEMS_IN_GAME.BackgroundObj;
                }
                else if (_name.Contains("enemy") && _name.Contains("hori"))
                {
                    theLevelComponent.eItemTyle = ITEMS_IN_GAME.Enemy_Move_Horizontal;
                }
                else if (_name.Contains("random"))
                {
                    theLevelComponent.eItemTyle = ITEMS_IN_GAME.BrickRandom;
                }
            }
        }
    }
}
