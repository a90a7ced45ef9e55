/*
 * Walks the level map, the pre-race shop and the bike picker through GameHost clicks, presses,
 * waits and frames. It checks labels, sprites, tween positions and what was saved. Map and Shop
 * build on Games.Menu by tapping start on the menu and then on the map, so each test begins on the
 * screen it needs. The constructor answers GetPopupOrder with 0 before every test so that no pack
 * opens by itself, and Dispose clears all answers afterwards. The test that needs a paid pack to
 * succeed sets the Order answer itself.
 */
using System;
using UnityEngine;
using Xunit;
using static Games;

/// <summary>
/// The level map, the pre-race shop, the bike picker and the way between the screens, tapped through the host.
/// </summary>
public class MapAndShopTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every one.
    /// </summary>
    public MapAndShopTests()
    {
        // No pack popup as the map opens: the popups that a test looks for are its own.
        AndroidJavaObject.SetAnswer("GetPopupOrder", 0);
    }

    public void Dispose() { AndroidJavaObject.ClearAnswers(); }

    /// <summary>Starts on the save, closes the starter pack and taps the main menu's start.</summary>
    static GameHost Map(string save)
    {
        GameHost game = Menu(save);
        game.Click("MainPanel/start");
        return game;
    }

    /// <summary>
    /// Taps start on the map for the level selected when the map opens, which on these saves is the
    /// first level. This leads to the shop.
    /// </summary>
    static GameHost Shop(string save)
    {
        GameHost game = Map(save);
        game.Click("MapPanel/start");
        return game;
    }

    [Fact]
    public void TheScreensLeadFromTheMenuToTheMapAndTheShopAndBack()
    {
        // Map(null) goes through Menu and Start, which make a fresh save file.
        GameHost game = Map(null);
        Assert.True(Shown("MapPanel"));
        Assert.False(Shown("MainPanel"));

        game.Click("UIPublicPanel/Info/Return");
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("MapPanel"));
        Assert.False(Shown("UIPublicPanel/Info/Return"));

        game.Click("MainPanel/start");
        game.Click("MapPanel/start");
        Assert.True(Shown("BuyItemPanel"));
        Assert.False(Shown("MapPanel"));

        game.Click("UIPublicPanel/Info/Return");
        Assert.True(Shown("MapPanel"));
        Assert.False(Shown("BuyItemPanel"));
    }

    [Fact]
    public void TheMapShowsAPageOfLevelsWithTheirMarksAndTheFirstLevelsInfo()
    {
        // Level 0 gets a raw lock value of 1, level 1, star 1 and best time 95, which the map
        // shows as passed. Level 1 is opened but never raced, and level 2 keeps its default lock.
        GameHost game = Map(Saved(p =>
        {
            p.m_LevelList[0].m_Lock = 1;
            p.m_LevelList[0].m_Level = 1;
            p.m_LevelList[0].m_Star = 1;
            p.m_LevelList[0].m_BestTime = 95;
            p.m_LevelList[1].m_Lock = (int)E_LockState.Open;
        }));

        // Page 1 of 2. The page turn below lands on level 4, so page 1 holds levels 0 to 3.
        Assert.Equal("1/2", Text(game, "MapPanel/page"));
        Assert.Equal("map_index_1", Sprite(game, "Map1/0/Icon"));
        Assert.Equal("荒漠狂飙", Text(game, "Map1/0/name"));
        Assert.Equal("经典竞速", Text(game, "Map1/0/type"));
        Assert.Equal("map_trophy", Sprite(game, "Map1/0/trophy"));
        Assert.False(Shown("Map1/0/lock"));
        // Passed with the best rank and its task: 3 + 2 stars.
        for (int i = 0; i < 5; i++) Assert.Equal("map_star_1", Sprite(game, "Map1/0/level/" + i));

        Assert.Equal("极地甬道", Text(game, "Map1/1/name"));
        // An open level that was never raced shows map_new and the other star sprite.
        Assert.Equal("map_new", Sprite(game, "Map1/1/trophy"));
        Assert.Equal("map_star_2", Sprite(game, "Map1/1/level/0"));

        // A locked level keeps its number icon and shows its lock, but hides its type, stars and
        // trophy.
        Assert.Equal("map_index_3", Sprite(game, "Map1/2/Icon"));
        Assert.True(Shown("Map1/2/lock"));
        Assert.False(Shown("Map1/2/type"));
        Assert.False(Shown("Map1/2/level"));
        Assert.False(Shown("Map1/2/trophy"));

        // map_change_frame marks the selected slot, and the map opens with level 0 selected.
        Assert.Equal("map_change_frame", Sprite(game, "Map1/0"));
        Assert.Equal("map_frame_2", Sprite(game, "Map1/1"));

        Assert.Equal("荒漠狂飙", Text(game, "levelInfo/name"));
        Assert.Equal("经典竞速", Text(game, "levelInfo/type"));
        // The best time of 95 is shown as minutes and seconds: 95 = 1 × 60 + 35, giving 01:35.
        Assert.Equal("最佳记录: 01:35", Text(game, "levelInfo/time"));
        Assert.Equal("圈数 2", Text(game, "levelInfo/criclecount"));
        Assert.Equal("车手数 8", Text(game, "levelInfo/playercount"));
        Assert.Equal("前三名可通关", Text(game, "levelInfo/condition1"));
        // The first level has a single condition, so the second line is empty.
        Assert.Equal("", Text(game, "levelInfo/condition2"));
        Assert.True(Shown("MapPanel/start"));
        Assert.False(Shown("MapPanel/lock"));
    }

    [Fact]
    public void SelectingALevelMovesTheFrameAndShowsItsInfoAndALockedOneItsPrice()
    {
        GameHost game = Map(null);

        // Tapping a slot selects its level: m_CurrentLevel, the frame and the info panel all move
        // to it.
        game.Click("Map1/1");

        Assert.Equal(1, Player.m_CurrentLevel);
        Assert.Equal("map_change_frame", Sprite(game, "Map1/1"));
        Assert.Equal("map_frame_2", Sprite(game, "Map1/0"));
        Assert.Equal("极地甬道", Text(game, "levelInfo/name"));
        // A level never raced shows no best time. This locked level lists its two tasks, hides
        // start and shows its unlock price of 2000.
        Assert.Equal("", Text(game, "levelInfo/time"));
        Assert.Equal("任务1：收集100个金币", Text(game, "levelInfo/condition1"));
        Assert.Equal("任务2：低于3次碰箱子", Text(game, "levelInfo/condition2"));
        Assert.Equal("", Text(game, "levelInfo/condition3"));
        Assert.False(Shown("MapPanel/start"));
        Assert.Equal("2000解锁", Text(game, "MapPanel/lock/Label"));

        // The info grows from the tapped slot to its place.
        Transform info = game.Find("MapPanel/levelInfo").transform;
        // The info tween starts from the tapped slot's position. One second later it has reached
        // (233, 15, 0) at full scale.
        Assert.Equal(new Vector3(-70, 70, 0), info.GetComponent<TweenPosition>().from);
        game.Wait(1);
        Assert.Equal(new Vector3(233, 15, 0), info.localPosition);
        Assert.Equal(new Vector3(1, 1, 1), info.localScale);
    }

    [Fact]
    public void UnlockingALevelSpendsGoldSavesItAndGoesToTheShopWhereNoStaminaOffersStamina()
    {
        // 2000 gold is exactly the unlock price shown for level 1, and zero stamina blocks racing.
        string save = Saved(p =>
        {
            p.UseGold(2000);
            p.m_PhysiclCount = 0;
        });
        GameHost game = Map(save);

        // With no stamina, start on the map opens the stamina pack instead of the shop, and the
        // map stays shown.
        game.Click("MapPanel/start");
        Assert.True(Shown("UIPublicPanel/PhysicalGift"));
        Assert.True(Shown("MapPanel"));
        game.Click("PhysicalGift/Info/Close");

        game.Click("Map1/1");
        // Unlocking spends all 2000 gold and goes straight to the shop.
        game.Click("MapPanel/lock");
        Assert.True(Shown("BuyItemPanel"));
        Assert.Equal("0", Text(game, "UIPublicPanel/Info/gold"));

        // The shop's start is blocked the same way, so the loading screen never opens.
        game.Click("BuyItemPanel/StarGame");
        Assert.True(Shown("UIPublicPanel/PhysicalGift"));
        Assert.False(Shown("LoadPanel"));

        // The restart shows that both the unlock and the spent gold were saved.
        game = Map(save);
        Assert.Equal("map_new", Sprite(game, "Map1/1/trophy"));
        Assert.False(Shown("Map1/1/lock"));
        Assert.Equal("0", Text(game, "UIPublicPanel/Info/gold"));
    }

    [Fact]
    public void UnlockingALevelWithTooLittleGoldOffersGold()
    {
        // On a fresh save, unlocking offers the gold pack and leaves level 1 locked.
        GameHost game = Map(null);

        game.Click("Map1/1");
        game.Click("MapPanel/lock");

        Assert.True(Shown("UIPublicPanel/GoldGift"));
        Assert.True(Shown("MapPanel/lock"));
        Assert.Equal((int)E_LockState.Lock, Player.m_LevelList[1].m_Lock);
    }

    [Fact]
    public void PagesTurnByTheButtonsAndBySwipesOnTheList()
    {
        GameHost game = Map(null);

        // font turns to page 2, which holds two levels. It also selects that page's first level,
        // setting m_CurrentLevel to 4.
        game.Click("MapPanel/font");
        Assert.Equal("2/2", Text(game, "MapPanel/page"));
        Assert.Equal("冰川魅影", Text(game, "Map2/0/name"));
        Assert.Equal("王者归来", Text(game, "Map2/1/name"));
        Assert.False(Shown("Map2/2"));
        Assert.Equal("冰川魅影", Text(game, "levelInfo/name"));
        Assert.Equal(4, Player.m_CurrentLevel);
        game.Wait(1);
        // Pages sit 490 apart. After the one-second slide, page 1 is at x -490 and page 2 at 0,
        // and turning back reverses this.
        Assert.Equal(new Vector3(-490, 0, 0), game.Find("List/Map1").transform.localPosition);
        Assert.Equal(Vector3.zero, game.Find("List/Map2").transform.localPosition);

        // Pages do not wrap: font on the last page and back on the first page change nothing.
        game.Click("MapPanel/font");
        Assert.Equal("2/2", Text(game, "MapPanel/page"));

        // A finger moved right by more than 10 pixels turns back, a shorter move does nothing.
        Swipe(game, 400, 600);
        Assert.Equal("1/2", Text(game, "MapPanel/page"));
        Assert.Equal("荒漠狂飙", Text(game, "Map1/0/name"));
        game.Wait(1);
        Assert.Equal(Vector3.zero, game.Find("List/Map1").transform.localPosition);
        Assert.Equal(new Vector3(490, 0, 0), game.Find("List/Map2").transform.localPosition);

        // A 5-pixel move is under the 10-pixel threshold and does nothing. A 200-pixel move to the
        // left turns forward.
        Swipe(game, 600, 595);
        Assert.Equal("1/2", Text(game, "MapPanel/page"));
        Swipe(game, 600, 400);
        Assert.Equal("2/2", Text(game, "MapPanel/page"));

        game.Click("MapPanel/back");
        Assert.Equal("1/2", Text(game, "MapPanel/page"));
        game.Click("MapPanel/back");
        Assert.Equal("1/2", Text(game, "MapPanel/page"));
    }

    /// <summary>
    /// Presses and releases the list at a fixed height, moving the mouse in between. The turn
    /// depends on the x distance from press to release: a move right turns back and a move left
    /// turns forward.
    /// </summary>
    static void Swipe(GameHost game, float fromX, float toX)
    {
        Host.MousePosition = new Vector3(fromX, 300, 0);
        game.Press("MapList/List");
        Host.MousePosition = new Vector3(toX, 300, 0);
        game.Release("MapList/List");
    }

    [Fact]
    public void ShopRowsAreBoughtWithGoldAndSavedAndThePaidPackRowStartsTheRace()
    {
        string save = Saved(p => p.UseGold(2000));
        GameHost game = Shop(save);
        // These are the listed prices per row. A fresh save holds one of row 0's item and none of
        // the others.
        string[] prices = { "800", "1200", "1600", "2400", "1600", "3200" };
        for (int i = 0; i < prices.Length; i++)
        {
            Assert.Equal(i == 0 ? "1" : "0", Text(game, "ItemList/" + i + "/count"));
            Assert.Equal(prices[i], Text(game, "ItemList/" + i + "/const"));
        }

        // Row 1 costs 1200, so 2000 − 1200 leaves 800. A second buy, with 800 below 1200, offers
        // gold and keeps the count at 1.
        game.Click("ItemList/1/Buy");
        Assert.Equal("1", Text(game, "ItemList/1/count"));
        Assert.Equal("800", Text(game, "UIPublicPanel/Info/gold"));

        game.Click("ItemList/1/Buy");
        Assert.True(Shown("UIPublicPanel/GoldGift"));
        Assert.Equal("1", Text(game, "ItemList/1/count"));

        // Reopening the shop on the same file shows that the count and the gold were saved.
        game = Shop(save);
        Assert.Equal("1", Text(game, "ItemList/1/count"));
        Assert.Equal("800", Text(game, "UIPublicPanel/Info/gold"));

        // The first row offers the item pack; paid, it starts the race (on the level's small track).
        Track.For(Player.m_LevelList[0].m_Road);
        game.Click("ItemList/0/Buy");
        // Row 0 opens pack type 10 instead of buying with gold.
        Assert.Equal(10, Client.Singleton().m_PublicWin.m_nGiftType);
        Assert.Equal("豪华大礼包", OfferedPack());
        // An Order answer of 1 makes the payment succeed. Two frames let the race scene start,
        // after which the popup is gone, the pack type is back to 0 and Host.Exceptions is empty.
        AndroidJavaObject.SetAnswer("Order", 1);
        game.Click("GiftInfo/Info/Buy");
        game.Frames(2);
        Assert.False(Shown("GiftInfo"));
        Assert.Equal("SceneWin", Client.Singleton().m_strCurrentScriptName);
        Assert.Equal(0, Client.Singleton().m_PublicWin.m_nGiftType);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ShopBikesAreBrowsedUnlockedWithGoldAndSelected()
    {
        // 70000 gold buys Bike2 exactly, as on the main menu.
        string save = Saved(p => p.UseGold(70000));
        GameHost game = Shop(save);
        Assert.Equal("长岭战豹", Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("Main_Start_Bt", Sprite(game, "BuyItemPanel/StarGame"));
        Assert.False(Shown("BuyItemPanel/lock"));

        // On locked Bike3, start offers that bike's own pack. With 70000 gold, the lock offers the
        // gold pack rather than buying the bike.
        game.Click("BuyItemPanel/font");
        Assert.Equal("川崎忍者", Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("Main_lock_bt", Sprite(game, "BuyItemPanel/StarGame"));
        game.Click("BuyItemPanel/StarGame");
        Assert.Equal("川崎忍者礼包", OfferedPack());
        game.Click("GiftInfo/Info/Close");
        game.Click("BuyItemPanel/lock");
        Assert.Equal("金币大礼包", OfferedPack());
        game.Click("SmallGiftInfo/Info/Close");

        // back wraps from index 2 to 0 and then steps to Bike2 at index 1, which the lock buys,
        // leaving 0 gold.
        game.Click("BuyItemPanel/back");
        game.Click("BuyItemPanel/back");
        Assert.Equal("蓝宝龙300", Text(game, "UIPublicPanel/Info/name"));
        game.Click("BuyItemPanel/lock");
        Assert.Equal("Main_Start_Bt", Sprite(game, "BuyItemPanel/StarGame"));
        Assert.False(Shown("BuyItemPanel/lock"));
        Assert.Equal("0", Text(game, "UIPublicPanel/Info/gold"));

        // The reopened shop shows Bike2 as current. Browsing to owned Bike1 makes it current at
        // index 0, and Bike2 drops back to owned, with m_IsSelected 1.
        game = Shop(save);
        Assert.Equal("蓝宝龙300", Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("0", Text(game, "UIPublicPanel/Info/gold"));
        // Showing an owned bike selects it.
        game.Click("BuyItemPanel/font");
        Assert.Equal("长岭战豹", Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal(0, Player.m_CurrentMotoIndex);
        Assert.Equal(1, Player.m_MotoList[1].m_IsSelected);
    }

    [Fact]
    public void TheBikePickerWrapsAroundAndShowsStartOrBuyByTheBikesState()
    {
        GameHost game = Menu();
        // The picker is opened by calling Client directly, and two frames let it show.
        Client.Singleton().ShowMotoChangerWindow();
        game.Frames(2);
        Assert.Equal("长岭战豹", Text(game, "UIPublicPanel/Info/name"));
        Assert.True(Shown("MotoChangePanel/StarGame"));
        // An owned bike shows start and hides buy, and an unowned bike does the reverse.
        Assert.False(Shown("MotoChangePanel/Buy"));

        game.Click("MotoChangePanel/font");
        Assert.Equal("川崎忍者", Text(game, "UIPublicPanel/Info/name"));
        Assert.True(Shown("MotoChangePanel/Buy"));
        Assert.False(Shown("MotoChangePanel/StarGame"));

        // It wraps the same way as the menu: back from Bike3 passes Bike1 to reach Bike2, and two
        // more backs reach Bike1.
        game.Click("MotoChangePanel/back");
        game.Click("MotoChangePanel/back");
        Assert.Equal("蓝宝龙300", Text(game, "UIPublicPanel/Info/name"));
        Assert.True(Shown("MotoChangePanel/Buy"));
        game.Click("MotoChangePanel/back");
        game.Click("MotoChangePanel/back");
        Assert.Equal("长岭战豹", Text(game, "UIPublicPanel/Info/name"));

        // Start in the picker closes it and returns to the main menu.
        game.Click("MotoChangePanel/StarGame");
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("MotoChangePanel"));
    }
}
