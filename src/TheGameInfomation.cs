using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Holds the game config (Resources/gameconfig.txt, one key=value a line) and the saved progress:
/// it fills the player's items, each world's stars, the bonus table and the shop list, and saves
/// them through PlayerPrefs.
/// </summary>
public class TheGameInfomation : MonoBehaviour
{
    public static TheGameInfomation Instance;

    public bool THIS_VERSION_FOR_TEST = false;

    private Dictionary<string, string> DIC_GAME_CONFIG = new Dictionary<string, string>();

    private readonly string[] LIST_ID_OF_PLAYER_ITEM = { "current_coin", "current_gem", "current_bullet", "current_shoes", "current_marget", "current_shield", "current_time_skill" };
    private readonly string[] LIST_ID_OF_BONUS = { "bonus_coin_1star", "bonus_coin_2star", "bonus_coin_3star", "bonus_gem_1star", "bonus_gem_2star", "bonus_gem_3star" };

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

        DontDestroyOnLoad(this.gameObject);

        // Read in Awake, so every other manager can ask for a value from its own Start.
        foreach (string _line in Resources.Load<TextAsset>("gameconfig").text.Split('\n'))
        {
            int iIndex = _line.IndexOf('=');
            if (iIndex > 0)
            {
                DIC_GAME_CONFIG[_line.Substring(0, iIndex).Trim()] = _line.Substring(iIndex + 1).Trim();
            }
        }
    }

    /// <summary>
    /// ThePlayerManager empties its lists in Awake, so they are filled here, after every Awake.
    /// </summary>
    private void Start()
    {
        foreach (string _id in LIST_ID_OF_PLAYER_ITEM)
        {
            ThePlayerManager.Instance.LIST_PLAYER_ITEM.Add(new ThePlayerItem { strId = _id, iNumber = PlayerPrefs.GetInt(_id, int.Parse(GetValueGameConfig(_id))) });
        }

        for (int iWorld = 1; iWorld <= System.Enum.GetValues(typeof(TheEnumDefine.WORLD_IN_GAME)).Length; iWorld++)
        {
            TheStarLevelOfWorld _world = new TheStarLevelOfWorld { strNameOfWorld = GetValueGameConfig("name_world_" + iWorld) };
            string[] _saved = PlayerPrefs.GetString("star_world_" + iWorld).Split(',');
            int iTotalLevel = int.Parse(GetValueGameConfig("level_of_world_" + iWorld));
            for (int iLevel = 0; iLevel < iTotalLevel; iLevel++)
            {
                _world.LIST_STAR.Add(iLevel < _saved.Length && _saved[iLevel] != string.Empty ? int.Parse(_saved[iLevel]) : 0);
            }
            ThePlayerManager.Instance.LIST_WORLD.Add(_world);
        }

        foreach (string _id in LIST_ID_OF_BONUS)
        {
            string[] _value = GetValueGameConfig(_id).Split(',');
            ThePlayerManager.Instance.LIST_BONUS_CONFIG.Add(new TheBonus { strID = _id, iValueMin = int.Parse(_value[0]), iValueMax = int.Parse(_value[1]) });
        }

        // The shop list has a header line, then one row a pack, its columns split by ';'.
        TheShopManager.Instance.LIST_ITEM_CONFIG = new List<TheItemForShop>();
        string[] _rows = Resources.Load<TextAsset>("shoplist").text.Trim().Split('\n');
        for (int iRow = 1; iRow < _rows.Length; iRow++)
        {
            string[] _column = _rows[iRow].Trim().Split(';');
            TheShopManager.Instance.LIST_ITEM_CONFIG.Add(new TheItemForShop
            {
                INDEX = iRow - 1,
                strID = _column[0],
                strNamePack = _column[1],
                sTyle = _column[2],
                strComment = _column[3],
                intPriceCoin = int.Parse(_column[4]),
                intPriceGem = int.Parse(_column[5]),
                intPriceDollar = float.Parse(_column[6], CultureInfo.InvariantCulture),
                intNumberToGet = int.Parse(_column[7]),
                strIdToIAP = _column[8],
            });
        }
    }

    /// <summary>
    /// Null when the config has no such key.
    /// </summary>
    public string GetValueGameConfig(string _key)
    {
        string _value;
        DIC_GAME_CONFIG.TryGetValue(_key, out _value);
        return _value;
    }

    public void SavePlayerData()
    {
        foreach (ThePlayerItem _item in ThePlayerManager.Instance.LIST_PLAYER_ITEM)
        {
            PlayerPrefs.SetInt(_item.strId, _item.iNumber);
        }
    }

    public void SaveStar()
    {
        for (int iWorld = 0; iWorld < ThePlayerManager.Instance.LIST_WORLD.Count; iWorld++)
        {
            PlayerPrefs.SetString("star_world_" + (iWorld + 1), string.Join(",", ThePlayerManager.Instance.LIST_WORLD[iWorld].LIST_STAR));
        }
    }

    // The flags say muted; never saved means not muted.
    public bool GetSoundStatus()
    {
        return PlayerPrefs.GetInt("sound_mute", 0) == 1;
    }

    public bool GetMusicStatus()
    {
        return PlayerPrefs.GetInt("music_mute", 0) == 1;
    }

    public void SetSoundStatus(bool _bMute)
    {
        PlayerPrefs.SetInt("sound_mute", _bMute ? 1 : 0);
    }

    public void SetMusicStatus(bool _bMute)
    {
        PlayerPrefs.SetInt("music_mute", _bMute ? 1 : 0);
    }
}
