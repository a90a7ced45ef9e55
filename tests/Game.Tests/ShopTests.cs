/*
 * Drives the top bar, the shop tabs, the gift pack popups and payment through the game host: each
 * test clicks objects by path and checks the label text and sprite names that the host reports.
 * Each fake SDK answer is set before the tap that reads it. With "Order" set to 1 a payment goes
 * through; with no answer set, the order stays unpaid. Tests that create a save with NewSave
 * reopen it with Start or Menu afterwards, to check what was written to disk and not only what the
 * running client holds.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Games;

/// <summary>
/// The bar, the shop, the gift packs and payment (UIPublicWin, PromptWin, RunSdk), tapped through the host.
/// SDK answers are static: every test clears its own.
/// </summary>
public class ShopTests : IDisposable
{
    /// <summary>
    /// xUnit builds a fresh instance for every test and disposes it afterwards, so answers set in
    /// one test are cleared before the next test runs.
    /// </summary>
    public void Dispose() { AndroidJavaObject.ClearAnswers(); }

    [Fact]
    public void BarShowsGoldStaminaAndTheRefillCountdownBelowTheMaximum()
    {
        // A fresh player starts with 0 gold and full stamina. At the maximum no refill countdown
        // is shown, and the return button is hidden on the main menu.
        GameHost game = Menu();
        Sees(game, "Info/gold: 0");
        Sees(game, "Physical/count: 10/10");
        Assert.DoesNotContain(game.Labels(), l => l.Contains("Physical/time"));
        Assert.False(Shown("Info/Return"));
        Assert.True(Shown("Info/Main_flag"));

        // 125 s of the 300 s refill period have passed.
        Player.UseGold(1234);
        Player.m_PhysiclCount = 3;
        // Worked example: 125 s back plus the 1 s wait is 126 s elapsed, and 300 − 126 = 174 s is
        // 02:54. The pattern also accepts 02:55 because the label may refresh a frame early.
        Player.m_LastPhysiclTime -= 125;
        // One second of frames lets the bar pick up the gold, stamina and time changed directly
        // above.
        game.Wait(1);
        Sees(game, "Info/gold: 1234");
        Sees(game, "Physical/count: 3/10");
        Assert.Contains(game.Labels(), l => Regex.IsMatch(l, "Physical/time: 02:5[45]$"));
    }

    [Fact]
    public void ShopTabsListThePacksWithSdkPricesButtonTextAndTabSprites()
    {
        AndroidJavaObject.SetAnswer("GetPhoneType", 2);
        AndroidJavaObject.SetAnswer("GetRunType", 1);
        GameHost game = Menu();

        // The shop opens on the gift tab, which is why that tab's sprite is the selected one.
        game.Click("MainPanel/shop");
        Assert.Equal("shop_btn_2", Sprite(game, "GoldList/gift"));
        Sees(game, "giftWin/Item0/name: 豪华大礼包");
        Sees(game, "giftWin/Item0/price: 现仅需20元");
        Sees(game, "giftWin/Item0/Buy: 立即获取");
        Assert.Equal("libao_haohua", Sprite(game, "giftWin/Item0/Sprite"));
        Assert.Equal("xianshi", Sprite(game, "giftWin/Item0/Flag"));
        Sees(game, "giftWin/Item7/name: 新手礼包");
        Sees(game, "giftWin/Item7/price: 现仅需0.1元");
        Sees(game, "giftWin/Item8/price: 现仅需0.1元");
        game.Click("giftWin/Item7/Buy");
        Sees(game, "SmallGiftInfo/Info/info: 购买新手礼包，原价6元，现仅需0.1元");
        Sees(game, "SmallGiftInfo/Info/Buy: 立即获取");
        game.Click("SmallGiftInfo/Info/Close");

        // The list is scrolled away from 0 first, so the check below proves that switching tabs
        // resets the scroll.
        game.Find("GoldList/List").transform.localPosition = new Vector3(0f, 200f, 0f);
        game.Click("GoldList/Gold");
        Assert.Equal(0f, game.Find("GoldList/List").transform.localPosition.y);
        Assert.Equal("shop_btn_2", Sprite(game, "GoldList/Gold"));
        Assert.Equal("shop_btn_1", Sprite(game, "GoldList/gift"));
        // Only one tab's list is shown at a time: opening the gold tab hides the gift list.
        Assert.False(Shown("List/giftWin"));
        Sees(game, "goldWin/Item0/Count: 10W金币");
        Sees(game, "goldWin/Item1/name: 3万金币");
        Sees(game, "goldWin/Item2/price: 现仅需2元");

        game.Click("GoldList/physical");
        Assert.Equal("shop_btn_1", Sprite(game, "GoldList/Gold"));
        Sees(game, "physicalWin/Item0/name: 恢复20体力");
        Sees(game, "physicalWin/Item2/name: 体力上限+1");
        Sees(game, "physicalWin/Item1/Buy: 立即获取");

        game.Click("GoldList/Close");
        Assert.False(Shown("ShopPanel"));
    }

    [Fact]
    public void BigPacksOpenTheLargePopupSmallOnesTheSmallAndAnItemTapShowsItsTip()
    {
        GameHost game = Menu();
        game.Click("MainPanel/shop");
        // A pack with several items opens the large GiftInfo popup. The one-item missile pack
        // below opens SmallGiftInfo instead.
        game.Click("giftWin/Item0/Buy");               // 豪华大礼包, eight items
        Assert.False(Shown("SmallGiftInfo"));
        Sees(game, "GiftInfo/Info/name: 豪华大礼包");
        Sees(game, "GiftInfo/Info/0/count: 10");
        Sees(game, "GiftInfo/Info/7/count: 10000");
        Assert.Equal("tilitubiao", Sprite(game, "GiftInfo/Info/0/icon"));
        Assert.Equal("jinbitubiao1", Sprite(game, "GiftInfo/Info/7/icon"));
        Assert.Equal("libao_flag4", Sprite(game, "GiftInfo/Info/Flag"));

        // Tapping an item slot in the popup opens its tip. Tapping the tip's background closes it.
        game.Click("GiftInfo/Info/1");
        Sees(game, "TipWind/name: 导弹");
        Sees(game, "TipWind/des: 摧毁前方障碍物");
        game.Click("TipWind/bk");
        Assert.False(Shown("TipWind"));
        game.Click("GiftInfo/Info/Close");
        Assert.False(Shown("GiftInfo"));

        game.Click("giftWin/Item5/Buy");               // 导弹大礼包, one item
        Assert.False(Shown("GiftInfo"));
        Sees(game, "SmallGiftInfo/Info/0/count: 6");
        Assert.Equal("daodan", Sprite(game, "SmallGiftInfo/Info/0/icon"));
        // Slots beyond the pack's item count stay hidden.
        Assert.False(Shown("SmallGiftInfo/Info/1"));
    }

    [Fact]
    public void TheFreeStarterPackIsOfferedOnceAndWhatItGivesIsSaved()
    {
        string save = NewSave();
        // Start, run on a new save, offers the free starter pack as soon as the game comes up.
        GameHost game = Start(save);
        Sees(game, "SmallGiftInfo/Info/name: 免费大礼包");
        Sees(game, "SmallGiftInfo/Info/Buy: 免费获取");
        game.Click("SmallGiftInfo/Info/Buy");
        Assert.False(Shown("SmallGiftInfo"));
        // Stamina may go above the maximum: the pack's stamina is added on top of the full 10.
        Sees(game, "Physical/count: 11/10");

        // Reopening the same save offers the pack no more, and keeps the stamina and the item it
        // gave.
        game = Start(save);
        Assert.False(Shown("SmallGiftInfo"));
        Sees(game, "Physical/count: 11/10");
        Assert.Equal(1, Player.m_ItemCount[1]);
    }

    [Fact]
    public void Pack20IsBoughtWithGoldAndWithTooLittleOffersGoldFirst()
    {
        AndroidJavaObject.SetAnswer("GetPopupOrder", 0);
        string save = NewSave();
        GameHost game = Menu(save);
        game.Click("MainPanel/start");
        game.Click("Info/Return");                     // leaving the map offers pack 20
        Sees(game, "GiftInfo/Info/name: 超级打折礼包");
        game.Click("GiftInfo/Info/Buy");
        // With 0 gold the pack cannot be paid for, so the gold offer opens in front of it.
        Assert.True(Shown("GoldGift"));
        Sees(game, "GoldGift/Info/prompt: 现仅需20元");

        AndroidJavaObject.SetAnswer("Order", 1);
        game.Click("GoldGift/Info/Buy");
        // Two frames let the paid order's result reach the client before the checks.
        game.Frames(2);
        Assert.False(Shown("GoldGift"));
        Sees(game, "Info/gold: 100000");
        // After the gold arrives, the pack offer is still open, ready to buy.
        Sees(game, "GiftInfo/Info/name: 超级打折礼包");

        game.Click("GiftInfo/Info/Buy");
        Assert.False(Shown("GiftInfo"));
        // 100000 − 65000 shows the pack costs 35000 gold.
        Sees(game, "Info/gold: 65000");
        Start(save);
        Assert.Equal(65000, Player.m_Gold);
        Assert.Equal(2, Player.m_ItemCount[1]);
    }

    [Fact]
    public void AnUnpaidOrderShowsThePromptGrantsNothingAndThePromptCloses()
    {
        GameHost game = Menu();
        // No "Order" answer is set, so this purchase ends unpaid.
        game.Click("Info/gold/add");
        Sees(game, "GoldGift/Info/gold: 10W金币");
        game.Click("GoldGift/Info/Buy");
        game.Frames(2);
        // An unpaid order shows only the confirm button, leaves the offer open and grants nothing.
        Assert.True(Shown("PromptWin/Confirm"));
        Assert.False(Shown("PromptWin/Ok"));
        Assert.True(Shown("GoldGift"));
        Sees(game, "Info/gold: 0");
        game.Click("PromptWin/Confirm");
        Assert.False(Shown("PromptWin"));
    }

    [Fact]
    public void PaidPacksGrantTheirItemsSaveThemAndHideTheBoughtNewbiePack()
    {
        AndroidJavaObject.SetAnswer("Order", 1);
        string save = NewSave();
        GameHost game = Menu(save);
        game.Click("MainPanel/shop");
        game.Click("GoldList/physical");
        game.Click("physicalWin/Item0/Buy");           // 20 stamina, above the maximum
        game.Click("physicalWin/Item2/Buy");           // the maximum +1
        game.Frames(2);
        // 10 + 20 = 30 stamina, while the maximum goes from 10 to 11.
        Sees(game, "Physical/count: 30/11");

        game.Click("GoldList/gift");
        game.Click("giftWin/Item7/Buy");               // 新手礼包: 200 gold
        game.Click("SmallGiftInfo/Info/Buy");
        game.Frames(2);
        Assert.False(Shown("SmallGiftInfo"));
        // A bought newbie pack is hidden from the list, and it stays hidden after the save is
        // reopened. Item 8 stays listed.
        Assert.False(Shown("giftWin/Item7"));
        Sees(game, "Info/gold: 200");
        game.Click("giftWin/Item5/Buy");               // 导弹大礼包: 6 missiles
        game.Click("SmallGiftInfo/Info/Buy");
        game.Frames(2);
        // The 6 missiles are added to the one a new save already holds.
        Assert.Equal(7, Player.m_ItemCount[0]);

        game = Menu(save);
        Sees(game, "Info/gold: 200");
        Sees(game, "Physical/count: 30/11");
        Assert.Equal(7, Player.m_ItemCount[0]);
        game.Click("MainPanel/shop");
        Assert.False(Shown("giftWin/Item7"));
        Assert.True(Shown("giftWin/Item8"));
    }

    [Fact]
    public void APaidBikePackUnlocksTheBikeShownOnTheMainMenu()
    {
        AndroidJavaObject.SetAnswer("Order", 1);
        string save = NewSave();
        GameHost game = Menu(save);
        game.Click("MainPanel/font");                  // the third bike, locked
        Sees(game, "Info/name: 川崎忍者");
        Assert.Equal("Main_lock_bt", Sprite(game, "MainPanel/start"));
        // While the selected bike is locked, start offers that bike's pack instead of opening the
        // map.
        game.Click("MainPanel/start");                 // offers its pack
        Sees(game, "GiftInfo/Info/name: 川崎忍者礼包");
        Assert.False(Shown("MapPanel"));
        game.Click("GiftInfo/Info/Buy");
        game.Frames(2);
        Assert.False(Shown("GiftInfo"));
        Assert.Equal("Main_Start_Bt", Sprite(game, "MainPanel/start"));
        Assert.False(Shown("MainPanel/lock"));
        Sees(game, "Info/gold: 5000");

        game = Menu(save);
        game.Click("MainPanel/font");
        Assert.Equal("Main_Start_Bt", Sprite(game, "MainPanel/start"));
        // The pack's items and the unlock are both read back from the save.
        Assert.Equal(3, Player.m_ItemCount[3]);
    }
}
