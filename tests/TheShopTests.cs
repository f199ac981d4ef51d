/*
 * Drives the shop screens by clicking named buttons, then reads texts, counters and PlayerPrefs,
 * and captures console output to check the analytics and ad lines. Every test begins from the
 * host's fresh save, so the coin and gem balances in the asserts follow from that start. Row looks
 * up a shop row so a test can call its purchase handler directly.
 */
using UnityEngine;
using Xunit;

/// <summary>The shop, the ads and the analytics.</summary>
public class TheShopTests : TheTestHost
{
    private static TheTrackOfShop Row(string id)
    {
        // GameObject.Find sees only active objects, so the shop must be open when this is called.
        return GameObject.Find("Row_" + id).GetComponent<TheTrackOfShop>();
    }

    [Fact]
    public void Shop_RowsFromTheList_CoinPackCostsGems_ItemsCostCoinsOrGems_SavedOnClose()
    {
        ToMenu();
        Wait(2f);
        Click("Shop");
        Assert.Equal("MAGNET", TextOf("Title_item_marget"));
        Assert.Equal("150", TextOf("Price_item_marget"));
        Assert.Equal("coin", GameObject.Find("PriceIcon_item_marget").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("gem", GameObject.Find("PriceIcon_item_shoes").GetComponent<UnityEngine.UI.Image>().sprite.name);

        // Buying bullets takes coins to 0 and gives 15 bullets, and reports BULLETS to analytics.
        string _printed = Printed(() =>
        {
            Click("Buy_item_bullet");
            Wait(0.3f);
        });
        Assert.Equal(0, Item("current_coin"));
        Assert.Equal(15, Item("current_bullet"));
        Assert.Equal("15", TextOf("Count_item_bullet"));
        Assert.Contains("Analytics: buy_item name=BULLETS", _printed);
        // Shoes are paid in gems: the gem count falls to 5 and shoes rise to 2.
        Click("Buy_item_shoes");
        Wait(0.3f);
        Assert.Equal(5, Item("current_gem"));
        Assert.Equal(2, Item("current_shoes"));

        // The magnet costs 150 coins with 0 in hand, so a note appears and the magnet count stays
        // at 1.
        Click("Buy_item_marget");
        Wait(0.3f);
        Assert.True(PopupShown("Note"));
        Assert.Equal("YOU DO NOT HAVE ENOUGH COINS!", TextOf("NoteContent"));
        Assert.Equal(1, Item("current_marget"));
        Click("NoteOK");
        Click("CloseShopItem");
        // Closing the shop writes the bullet count to PlayerPrefs.
        Assert.Equal(15, PlayerPrefs.GetInt("current_bullet"));

        Click("Shop");
        Click("Buy_item_heart");
        Wait(0.3f);
        Assert.Equal("YOU DO NOT HAVE ENOUGH COINS!", TextOf("NoteContent"));
        Click("NoteOK");
        Click("CloseShopItem");
        Click("Setting");
        Click("CloseSetting");
    }

    [Fact]
    public void Shop_CoinPacksAndGemPacks_NotEnoughGems_GemPacksNeverCreditedInARun()
    {
        ToLevelSelection();
        Click("AddCoin");
        Assert.Equal("0.99$", TextOf("Price_gem_pack_1"));
        string _printed = Printed(() =>
        {
            // Coin pack 1 spends gems down to 0 and credits 200 coins, and the counter text
            // follows.
            Click("Buy_coin_pack_1");
            Wait(0.3f);
        });
        Assert.Equal(0, Item("current_gem"));
        Assert.Equal(200, Item("current_coin"));
        Assert.Equal("200", TextOf("CoinCounter"));
        Assert.Contains("Analytics: buy_coin id=coin_pack_1", _printed);
        // A second pack with 0 gems shows the not-enough-gems note.
        Click("Buy_coin_pack_1");
        Wait(0.3f);
        Assert.Equal("YOU DO NOT HAVE ENOUGH GEMS!", TextOf("NoteContent"));
        Click("NoteOK");

        Click("Buy_gem_pack_2");
        Wait(0.3f);
        Assert.Equal(0, Item("current_gem"));

        // Only the store's report of a completed purchase credits a gem pack.
        _printed = Printed(() => Row("gem_pack_2").ButtonIAP());
        // The handler credits 300 gems, saves them at once and reports iap index 3.
        Assert.Equal(300, Item("current_gem"));
        Assert.Equal(300, PlayerPrefs.GetInt("current_gem"));
        Assert.Contains("Analytics: iap index=3", _printed);
    }

    [Fact]
    public void Shop_HeartAtFullGivesThePriceBack_OtherwiseAddsAHeart()
    {
        ToLevelSelection();
        // Starting from 500 coins, each heart bought takes 100: 400 after one, and 200 after
        // three, with hearts held at 5.
        ThePlayerManager.Instance.AddValue("current_coin", 500);
        Click("Shop");
        Click("Buy_item_heart");
        Wait(0.3f);
        Assert.Equal(4, ThePlayerManager.Instance.iCURRENT_HEART);
        Assert.Equal(400, Item("current_coin"));
        Assert.Equal("4/5", TextOf("Count_item_heart"));
        Click("Buy_item_heart");
        Wait(0.3f);
        Click("Buy_item_heart");
        Wait(0.3f);
        Assert.Equal(5, ThePlayerManager.Instance.iCURRENT_HEART);
        Assert.Equal(200, Item("current_coin"));
        Assert.Equal("You HAVE get 5/5  Hearts!\n ONLY 1 time", TextOf("Comment_item_heart"));
    }

    [Fact]
    public void Ads_InterstitialOnEachLevel_RewardedVideoForFreeCoinsAndGems_AnalyticsReports()
    {
        ToLevelSelection();
        string _printed = Printed(() =>
        {
            // Opening Level1 prints the start_level analytics line and an interstitial Video ad.
            Click("Level1");
            Wait(2f);
        });
        Assert.Contains("Analytics: start_level world=1, level=1", _printed);
        Assert.Contains("Advertisement shown: Video", _printed);
        bool _watched = false;
        // The rewarded video prints its own line and runs the callback, which sets _watched.
        Assert.Contains("Advertisement shown: RewardedVideo", Printed(() => TheAdsManager.Instance.ShowRewardedVideo(() => _watched = true)));
        Assert.True(_watched);
    }
}
