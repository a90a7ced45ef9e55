using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Games;

/// <summary>
/// The main menu's jobs, tapped through the host as a player would, from a save of each test's own.
/// </summary>
public class MainMenuTests : IDisposable
{
    /// <summary>
    /// Bike names in list order, matching indexes 0, 1 and 2 of m_MotoList, as the restart checks
    /// below bear out.
    /// </summary>
    const string Bike1 = "长岭战豹", Bike2 = "蓝宝龙300", Bike3 = "川崎忍者";

    /// <summary>
    /// xUnit calls this after each test. Answers set through the static SetAnswer call are cleared
    /// here, so the next test starts with none.
    /// </summary>
    public void Dispose()
    {
        AndroidJavaObject.ClearAnswers();
    }

    /// <summary>
    /// The popup window that holds the pack currently offered and the price lists it is drawn from.
    /// Tests read it after a click to check which pack was chosen.
    /// </summary>
    static UIPublicWin PublicWin
    {
        get { return Client.Singleton().m_PublicWin; }
    }

    [Fact]
    public void BrowsingBikesWrapsAroundBothWays()
    {
        // back steps forward through the list and font steps backward, and both wrap around. From
        // Bike1 at index 0, back gives Bike2, two more backs pass Bike3 and return to Bike1, and
        // font from Bike1 wraps to Bike3.
        GameHost game = Menu();

        game.Click("MainPanel/back");
        Assert.Equal(Bike2, Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("发动机功率大的双缸轻型的进阶型摩托.", Text(game, "MainPanel/MotoDes"));
        // On a fresh save Bike1 is owned and Bike2 and Bike3 are not. An unowned bike shows the
        // lock sprite on start and shows the lock button.
        Assert.Equal("Main_lock_bt", Sprite(game, "MainPanel/start"));
        Assert.True(Shown("MainPanel/lock"));

        game.Click("MainPanel/back");
        game.Click("MainPanel/back");
        Assert.Equal(Bike1, Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("单缸低排量,速度有待考验的入门级摩托.", Text(game, "MainPanel/MotoDes"));
        Assert.Equal("Main_Start_Bt", Sprite(game, "MainPanel/start"));
        Assert.False(Shown("MainPanel/lock"));

        game.Click("MainPanel/font");
        Assert.Equal(Bike3, Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("敏捷的操控性与更快极速结合的进阶型摩托.", Text(game, "MainPanel/MotoDes"));
        Assert.Equal("Main_lock_bt", Sprite(game, "MainPanel/start"));
    }

    [Fact]
    public void BuyingABikeWithEnoughGoldUnlocksSelectsAndSavesIt()
    {
        // Saved leaves 70000 gold on file. The purchase leaves "0", so Bike2 costs exactly 70000,
        // and the 69999 test below shows that one gold less is not enough.
        string save = Saved(p => p.UseGold(70000));
        GameHost game = Menu(save);

        game.Click("MainPanel/back");
        game.Click("MainPanel/lock");

        Assert.Equal("Main_Start_Bt", Sprite(game, "MainPanel/start"));
        Assert.False(Shown("MainPanel/lock"));
        Assert.Equal("0", Text(game, "UIPublicPanel/Info/gold"));

        // Restarting on the same file shows that the purchase saved both Bike2 as the current bike
        // and the spent gold.
        game = Menu(save);
        Assert.Equal(Bike2, Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("Main_Start_Bt", Sprite(game, "MainPanel/start"));
        Assert.Equal("0", Text(game, "UIPublicPanel/Info/gold"));
    }

    [Fact]
    public void BuyingABikeWithTooLittleGoldOffersTheGoldPack()
    {
        GameHost game = Menu(Saved(p => p.UseGold(69999)));

        game.Click("MainPanel/back");
        game.Click("MainPanel/lock");

        // One gold short, the purchase is refused. The gold pack is offered with m_bIsMotoGold
        // set, and the gold and the lock stay as they were.
        Assert.Equal("金币大礼包", OfferedPack());
        Assert.True(PublicWin.m_bIsMotoGold);
        Assert.Equal("Main_lock_bt", Sprite(game, "MainPanel/start"));
        Assert.Equal("69999", Text(game, "UIPublicPanel/Info/gold"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void StartingOnAnOwnedBikeSavesItAndOpensTheMap(bool sdkOffersGift)
    {
        // m_IsSelected 1 marks Bike2 as owned but not current. Starting a race on it must make it
        // current, which the restart at the end checks.
        string save = Saved(p => p.m_MotoList[1].m_IsSelected = 1);
        GameHost game = Menu(save);
        // With GetPopupOrder answered 0, no pack opens along with the map. Left unanswered, a pack
        // does open.
        if (!sdkOffersGift) AndroidJavaObject.SetAnswer("GetPopupOrder", 0);

        game.Click("MainPanel/back");
        game.Click("MainPanel/start");

        Assert.True(Shown("MapPanel"));
        Assert.False(Shown("MainPanel"));
        if (sdkOffersGift)
        {
            // The offered pack must come from the 10-yuan list when GetDateType returns 1, and
            // from the 20-yuan list otherwise.
            int[] list = PublicWin.GetDateType() == 1 ? PublicWin.m_n10RMBGift : PublicWin.m_n20RMBGift;
            Assert.Contains((int)PublicWin.m_nGiftTemplate.m_GiftID, list);
            Assert.Equal(PublicWin.m_nGiftTemplate.m_Name, OfferedPack());
        }
        else
        {
            Assert.Null(OfferedPack());
        }

        game = Menu(save);
        Assert.Equal(Bike2, Text(game, "UIPublicPanel/Info/name"));
    }

    [Fact]
    public void SettingsTurnMusicAndSoundOffAndKeepThemAfterARestart()
    {
        string save = NewSave();
        GameHost game = Menu(save);
        // bgSource plays the menu music, so its isPlaying tells whether music is on.
        AudioSource music = game.Find("bgSource").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);

        game.Click("MainPanel/set");
        Assert.Equal("开", Text(game, "SetPanel/set/Music/Label"));
        Assert.Equal("开", Text(game, "SetPanel/set/Sound/Label"));

        // Each tap flips one setting. The static flags on SoundManger and the stopped music source
        // must both follow it.
        game.Click("SetPanel/set/Music");
        game.Click("SetPanel/set/Sound");
        Assert.Equal("关", Text(game, "SetPanel/set/Music/Label"));
        Assert.Equal("关", Text(game, "SetPanel/set/Sound/Label"));
        Assert.False(SoundManger._isOpenMusic);
        Assert.False(SoundManger._isOpenSound);
        Assert.False(music.isPlaying);

        game.Click("SetPanel/set/Close");
        Assert.False(Shown("MainPanel/SetPanel"));

        // After a restart both settings stay off and the music does not start. Turning music back
        // on plays it again.
        game = Menu(save);
        Assert.False(game.Find("bgSource").GetComponent<AudioSource>().isPlaying);
        game.Click("MainPanel/set");
        Assert.Equal("关", Text(game, "SetPanel/set/Music/Label"));
        Assert.Equal("关", Text(game, "SetPanel/set/Sound/Label"));

        game.Click("SetPanel/set/Music");
        Assert.True(game.Find("bgSource").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AboutShowsTheSdksTextAndHelpOpensAndBothClose()
    {
        GameHost game = Menu();

        game.Click("MainPanel/about");
        // The whole text must match, line breaks included.
        Assert.Equal("游戏名称：暴力摩托2015\n应用类型：赛车竞速\n游戏公司：样例游戏工作室\n客服电话：4000000000",
            Text(game, "AboutPanel/about/info"));

        game.Click("AboutPanel/about/Close");
        Assert.False(Shown("MainPanel/AboutPanel"));

        game.Click("MainPanel/help");
        Assert.True(Shown("MainPanel/HelpPanel"));

        game.Click("HelpPanel/help/Close");
        Assert.False(Shown("MainPanel/HelpPanel"));
    }

    [Fact]
    public void MoreGamesIsShownWhenTheSdkHasThemAndCallsIt()
    {
        Menu();
        // Without a GetMoreGame answer of 1, the more button is hidden.
        Assert.False(Shown("MainPanel/more"));

        AndroidJavaObject.SetAnswer("GetMoreGame", 1);
        GameHost game = Menu();
        // Console output is captured so the logged failure can be read. It is put back in finally,
        // so a click that throws cannot leave later tests writing into the StringWriter.
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            game.Click("MainPanel/more");
        }
        finally
        {
            Console.SetOut(console);
        }

        // Off a phone the SDK's MoreGame fails, and RunSdk logs that failure.
        Assert.Contains("MoreGame is only available on an Android phone", log.ToString());
    }

    [Fact]
    public void GiftButtonOffersATwentyYuanPack()
    {
        GameHost game = Menu();

        game.Click("UIPublicPanel/Info/gift");

        // The pack's id must be in the 20-yuan list, and its name must be the one shown on the
        // popup.
        Assert.Contains((int)PublicWin.m_nGiftTemplate.m_GiftID, PublicWin.m_n20RMBGift);
        Assert.Equal(PublicWin.m_nGiftTemplate.m_Name, OfferedPack());
    }

    [Fact]
    public void BackTwiceWithinOneAndAHalfSecondsAsksToExit()
    {
        GameHost game = Menu();

        // Two presses 2 seconds apart exceed the 1.5-second window, so no exit prompt appears. The
        // second press starts a new window, and the third press, right after it, opens the prompt.
        game.Key("Escape");
        game.Wait(2);
        game.Key("Escape");
        Assert.False(Shown("UIPublicPanel/Exit"));

        game.Key("Escape");
        Assert.True(Shown("UIPublicPanel/Exit"));
        // Cancel closes the prompt without quitting. OK, after a fresh double press, sets Quit.
        game.Click("Exit/ExitWinPart/ExitCancel");
        Assert.False(Shown("UIPublicPanel/Exit"));
        Assert.False(game.Quit);

        game.Key("Escape");
        game.Key("Escape");
        game.Click("Exit/ExitWinPart/ExitOk");
        Assert.True(game.Quit);
    }
}
