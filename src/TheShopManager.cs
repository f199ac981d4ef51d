/*
 * Holds shop data. TheItemForShop describes one configured product with coin, gem and float dollar
 * prices. TheShopManager is a persistent singleton that exposes the item list plus coin and gem
 * sprites and effect objects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Has no Serializable attribute, so Unity does not show or save LIST_ITEM_CONFIG entries in the
/// Inspector; they have to be filled by code.
/// </summary>
public class TheItemForShop {
    public int      INDEX;
    public string   strID;
    public string   strNamePack;
    public string   sTyle;
    public string   strComment;
    public int      intPriceCoin;
    public int      intPriceGem;
    public float    intPriceDollar;
    public int      intNumberToGet;
    public string   strIdToIAP;
}



public class TheShopManager : MonoBehaviour {
    public static TheShopManager Instance;
    public List<TheItemForShop> LIST_ITEM_CONFIG;
    public Sprite sprCoin;
    public Sprite SpriGem;
    public GameObject objEffGem;
    public GameObject objEffCoin;
    #region Awake, OnDestroy
    private void Awake() {
        if (Instance == null) {
            Instance = this;
        }
        else {
            // A duplicate destroys its whole GameObject and stops here.
            DestroyImmediate(this.gameObject);
            return;
        }

        // Only the first instance reaches this line and survives scene loads.
        DontDestroyOnLoad(this.gameObject);
    }
    private void OnDestroy() {
        if (Instance == this) Instance = null;
    }
    #endregion
}
