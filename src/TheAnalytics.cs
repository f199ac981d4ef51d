/*
 * Sends the game's events to Unity Analytics as custom events, one per method, each with a fixed
 * event name and a dictionary built from its arguments. A single instance is kept across scene
 * loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/// <summary>
/// Reports the game's events to Unity Analytics, each with its values.
/// </summary>
public class TheAnalytics : MonoBehaviour
{
    public static TheAnalytics Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A second copy is destroyed at once, and the return keeps it from being marked
            // DontDestroyOnLoad.
            DestroyImmediate(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void StartLevel(int _iWorld, int _iLevel)
    {
        // World and level go as separate keys, so the same level number in two worlds stays apart.
        Analytics.CustomEvent("start_level", new Dictionary<string, object> { { "world", _iWorld }, { "level", _iLevel } });
    }

    public void Victory(int _iWorld, int _iLevel)
    {
        Analytics.CustomEvent("victory", new Dictionary<string, object> { { "world", _iWorld }, { "level", _iLevel } });
    }

    public void BuyCoin(string _strId)
    {
        Analytics.CustomEvent("buy_coin", new Dictionary<string, object> { { "id", _strId } });
    }

    public void BuyItem(string _strName)
    {
        Analytics.CustomEvent("buy_item", new Dictionary<string, object> { { "name", _strName } });
    }

    public void IAP(int _iIndex)
    {
        Analytics.CustomEvent("iap", new Dictionary<string, object> { { "index", _iIndex } });
    }
}
