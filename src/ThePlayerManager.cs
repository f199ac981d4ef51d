/*
 * Holds persistent player state: world star lists, item counts, bonus ranges and per-level
 * counters such as hearts, coins and gems. Awake keeps the first instance and empties the lists,
 * Init reads the heart limits from config half a second after Start, and PlayerReset restores the
 * level counters. Items and bonuses are found by linear search on a string id.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThePlayerManager : MonoBehaviour
{
    public static ThePlayerManager Instance;

    public List<TheStarLevelOfWorld> LIST_WORLD;
    public List<ThePlayerItem> LIST_PLAYER_ITEM;
    public List<TheBonus> LIST_BONUS_CONFIG;

    [Space(30)]
    public int iCURRENT_MAP;
    public int iCURRENT_LEVEL;
    public int iCURRENT_STAR;
    public int iCURRENT_HEART;
    public int iCollectedCoinInLevel;
    public int iCollectedGemInLevel;
    public int iMaxHeart;
    public int iDefaultHeart;
    public int iTimeToRevice;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this);

        // These replace any lists set in the Inspector with empty ones, so entries have to be
        // added after Awake.
        LIST_WORLD = new List<TheStarLevelOfWorld>();
        LIST_PLAYER_ITEM = new List<ThePlayerItem>();
        LIST_BONUS_CONFIG = new List<TheBonus>();
    }

    // Start is called before the first frame update
    private void Start()
    {
        // Invoke calls the method by name, so renaming Init silently stops the heart setup; until
        // the delay passes, hearts keep their serialized values.
        Invoke("Init", 0.5f);
    }


    void Init()
    {
        // int.Parse throws a FormatException if a config value is not a plain integer.
        iMaxHeart       = int.Parse(TheGameInfomation.Instance.GetValueGameConfig("max_live_in_each_level"));
        iDefaultHeart   = int.Parse(TheGameInfomation.Instance.GetValueGameConfig("defaul_live_each_level"));
        iCURRENT_HEART  = iDefaultHeart;
    }

    public void PlayerReset()
    {
        // Hearts are only raised, never lowered: with a default of 3, a count of 1 becomes 3 while
        // a count of 5 is kept.
        if(iCURRENT_HEART < iDefaultHeart)
        {
            iCURRENT_HEART = iDefaultHeart;
        }

        iCURRENT_STAR = 0;
        iCollectedCoinInLevel = 0;
        iCollectedGemInLevel = 0;

        iTimeToRevice = int.Parse(TheGameInfomation.Instance.GetValueGameConfig("time_to_revice_each_level"));

        Debug.Log("RESET FACTOR PLAYER");
    }

    public void ClearListStar()
    {
        foreach(TheStarLevelOfWorld _world in LIST_WORLD)
        {
            for(int iLevelStarIndex = 0; iLevelStarIndex < _world.LIST_STAR.Count; iLevelStarIndex++)
            {
                // Star values are zeroed in place; the worlds and the length of each star list
                // stay unchanged.
                _world.LIST_STAR[iLevelStarIndex] = 0;
            }
        }
    }


    #region  **********PLAYER ITEM MANAGER ***************
    // - LẤY GIÁ TRỊ VẬT PHẨM
    public int GetValue(string _id)
    {
        for (int iIndex = 0; iIndex < LIST_PLAYER_ITEM.Count; iIndex++)
        {
            if (_id.Equals(LIST_PLAYER_ITEM[iIndex].strId))
            {
                // The first matching id wins; an unknown id returns 0, the same as an item held at
                // zero.
                return LIST_PLAYER_ITEM[iIndex].iNumber;
            }
        }

        return 0;
    }

    // - THÊM GIÁ TRỊ VẬT PHẨM
    public void AddValue(string _id, int _numberPlus)
    {
        for (int iIndex = 0; iIndex < LIST_PLAYER_ITEM.Count; iIndex++)
        {
            if (_id.Equals(LIST_PLAYER_ITEM[iIndex].strId))
            {
                LIST_PLAYER_ITEM[iIndex].iNumber += _numberPlus;
                // An unknown id is ignored, so no new item entry is created.
                return;
            }
        }
    }

    public void SetValue(string _id, int _numberPlus)
    {
        for (int iIndex = 0; iIndex < LIST_PLAYER_ITEM.Count; iIndex++)
        {
            if (_id.Equals(LIST_PLAYER_ITEM[iIndex].strId))
            {
                LIST_PLAYER_ITEM[iIndex].iNumber = _numberPlus;
                return;
            }
        }
    }

    #endregion


    public int GetBonusMinValue(string _id)
    {
        foreach (TheBonus _bonus in LIST_BONUS_CONFIG)
        {
            // A null _id never matches here, so both bonus getters return 0 for it, as for any
            // unknown id.
            if (_bonus.strID.Equals(_id))
            {
                return _bonus.iValueMin;
            }
        }

        return 0;
    }

    public int GetBonusMaxValue(string _id)
    {
        foreach (TheBonus _bonus in LIST_BONUS_CONFIG)
        {
            if (_bonus.strID.Equals(_id))
            {
                return _bonus.iValueMax;
            }
        }

        return 0;
    }
}
