/*
 * Provides persistent object pools and prefab lookup tables. In Start, each EFFECT_MANAGER entry
 * pre-instantiates a fixed number of inactive copies under this object. Effect and bullet requests
 * take the first inactive copy, place it and activate it, and a copy returns to the pool simply by
 * being deactivated. The other lists map enum values to prefabs by list position, and GIFT_OBJ
 * rolls a percentage chance for a brick drop.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThePoolingManager : MonoBehaviour
{
    public static ThePoolingManager Instance;

    [System.Serializable]
    public struct EFFECT_MANAGER
    {
        public string               strName;
        public EFFECT_TYLE          eEffectTyle;
        public GameObject           objPrefabEffect;
        public int                  iNumberInit;
        private GameObject[] ArrayEffect;

        public void Init()
        {
            // The array size is fixed at iNumberInit, so the pool never grows.
            ArrayEffect = new GameObject[iNumberInit];

            for(int iCount = 0; iCount < iNumberInit; iCount++)
            {
                GameObject _obj = Instantiate(objPrefabEffect);
                _obj.SetActive(false);
                // Parenting uses ThePoolingManager.Instance, so Init must run after Awake has set
                // it.
                _obj.transform.SetParent(ThePoolingManager.Instance.transform);
                ArrayEffect[iCount] = _obj;
            }
        }

        public GameObject GetObjEffect()
        {
            for(int iCount = 0; iCount < iNumberInit; iCount++)
            {
                if(!ArrayEffect[iCount].activeInHierarchy)
                {
                    return ArrayEffect[iCount];
                }
            }

            // Null means every copy is currently active.
            return null;
        }
    }

    public List<EFFECT_MANAGER> LIST_EFFECT_MANAGER;

    [Space(30)]
    [Header("****************LIST GIFT FROM BRICK****************")]
    public List<GIFT_OBJ> LIST_GIFT_GAMEOBJECT_FOR_BRICK_NOMAL;
    public List<GIFT_OBJ> LIST_GIFT_GAMEOBJECT_FOR_BRICK_GIFT;

    public GameObject objEatingCoin;
    public GameObject objEatingGem;

    [System.Serializable]
    public struct GIFT_OBJ
    {
        public GameObject _preGameObject;
        public float _iXacSuat;

        public GameObject GetGift()
        {
            // The integer overload excludes 101, so the roll is 0 to 100: a chance of 30 succeeds
            // on rolls 0 to 29 (30 of 101 outcomes), while 0 never succeeds and anything above 100
            // always does.
            int iTycxuc = Random.Range(0, 101);

            if(iTycxuc < _iXacSuat)
            {
                return _preGameObject;
            }

            return null;
        }
    }


    [Space(50)]
    [Header("****************SKILL COMPENENT*******************")]
    public List<SKILL_COMPONENT> LIST_COMPONENT_SKILL_IN_GAME;
    [System.Serializable]
    public struct SKILL_COMPONENT
    {
        public TheEnumDefine.SKILL_OF_PLAYER _eSkillTyle;
        public GameObject           _objGameoject;
    }


    [Space(50)]
    [Header("****************ALL ITEM IN GAME****************")]
    public List<OBJECT_IN_GAME> LIST_GAME_OBJ_IN_GAME;
    [System.Serializable]
    public struct OBJECT_IN_GAME
    {
        public TheEnumDefine.ITEMS_IN_GAME _eItemInGame;
        public GameObject           _preGameobj;
    }


    [Space(50)]
    [Header("****************ENEMY MOVE HORIZONTAL IN GAME****************")]
    public List<ENEMY_MOVE_HORIZONTAL_IN_GAME> LIST_ENEMY_MOVE_HORZONTAL_IN_GAME;
    [System.Serializable]
    public struct ENEMY_MOVE_HORIZONTAL_IN_GAME
    {
        public TheEnumDefine.ENEMIE_MOVE_HORIZONTAL _eEmeny;
        public GameObject           _preGameobj;
    }



    [Space(50)]
    [Header("****************BACKGROUND****************")]
    public List<BACKGROUND_OBJ_IN_WORLD> LIST_BACKGROUND_OBJ_IN_GAME;
    [System.Serializable]
    public struct BACKGROUND_OBJ_IN_WORLD
    {
        public TheEnumDefine.WORLD_IN_GAME _eWorldInGame;
        public List<GameObject>     LIST_BACKGROUND_OBJ;
    }

    private void Awake()
    {
        if(Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    /// <summary>
    /// Clearing Instance lets a later manager register itself; a duplicate leaves it alone.
    /// </summary>
    private void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    // Start is called before the first frame update
    private void Start()
    {
        for(int iCount = 0; iCount < LIST_EFFECT_MANAGER.Count; iCount++)
        {
            // List<T> returns struct elements by value, so the copy is initialized and then
            // written back; without the write-back its ArrayEffect would stay null and
            // GetObjEffect would throw.
            EFFECT_MANAGER _eManager = LIST_EFFECT_MANAGER[iCount];
            _eManager.Init();
            LIST_EFFECT_MANAGER[iCount] = _eManager;
        }
    }

    public void GetEffect(EFFECT_TYLE _eEffTyle, Vector2 _pos)
    {
        // The enum value is used as a list index, so LIST_EFFECT_MANAGER must be ordered to match
        // EFFECT_TYLE; the entry's own eEffectTyle field is not consulted.
        GameObject _objEffect = LIST_EFFECT_MANAGER[(int)_eEffTyle].GetObjEffect();
        // An exhausted pool returns null, and the effect is skipped.
        if (_objEffect)
        {
            _objEffect.transform.position = _pos;
            _objEffect.SetActive(true);
        }
    }

    public void GetBulletOfPlayer(Vector2 _pos, Vector2 _direction)
    {
        GameObject _objBullet = LIST_EFFECT_MANAGER[(int)EFFECT_TYLE.BulletOfPlayer].GetObjEffect();
        // When the pool is exhausted, no bullet is fired.
        if (!_objBullet) return;
        _objBullet.transform.position = _pos;
        _objBullet.GetComponent<TheBullet>().vDireaction = _direction;
        // Any direction with an x of zero or less turns the bullet 180 degrees about z, so only
        // rightward shots keep the default facing.
        if(_direction.x > 0)
        {
            _objBullet.transform.eulerAngles = new Vector3(0f, 0, 0);
        }
        else
        { 
            _objBullet.transform.eulerAngles = new Vector3(0, 0, 180);
        }

        _objBullet.SetActive(true);
    }

    // Lấy component kỹ năng
    public GameObject GetSkillComponent(TheEnumDefine.SKILL_OF_PLAYER eSkill)
    {
        // Like the other enum lookups, this returns the stored reference by list position and
        // creates no instance.
        return LIST_COMPONENT_SKILL_IN_GAME[(int)eSkill]._objGameoject;
    }

    // Lấy objects của từng item trong game

    public GameObject GetObjFromPooling(TheEnumDefine.ITEMS_IN_GAME _eItemTyle)
    {
        // The lookup indexes by the ITEMS_IN_GAME value, so list order must follow that enum; the
        // prefab itself is returned, not a pooled copy.
        return LIST_GAME_OBJ_IN_GAME[(int)_eItemTyle]._preGameobj;
    }
}
