using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The main menu's jobs, tapped through the host as a player would, from a save of each test's own.
/// </summary>
public class MainMenuTests : IDisposable
{
    const string Bike1 = "长岭战豹", Bike2 = "蓝宝龙300", Bike3 = "川崎忍者";

    public MainMenuTests()
    {
        AndroidJavaObject.ClearAnswers();
    }

    public void Dispose()
    {
        AndroidJavaObject.ClearAnswers();
    }

    /// <summary>Starts on the save and closes the free starter pack that a new player is offered first.</summary>
    static GameHost Menu(string save)
    {
        GameHost game = Games.Start(save);
        game.Click("SmallGiftInfo/Info/Close");
        return game;
    }

    /// <summary>A save that holds this much gold before the first start.</summary>
    static string SaveWithGold(int gold)
    {
        string save = Games.NewSave();
        Host.PlayerPrefsPath = save;
        PlayerPrefs.SetInt("moto_currency_gold", gold);
        return save;
    }

    static string Text(GameHost game, string path)
    {
        return game.Find(path).GetComponent<UILabel>().text;
    }

    static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    static string StartSprite(GameHost game)
    {
        return game.Find("MainPanel/start").GetComponent<UISprite>().spriteName;
    }

    /// <summary>The name on the open pack popup (large or small), or null.</summary>
    static string OfferedPack()
    {
        foreach (string popup in new[] { "UIPublicPanel/GiftInfo/Info/name", "UIPublicPanel/SmallGiftInfo/Info/name" })
        {
            GameObject name = GameObject.Find(popup);
            if (name != null) return name.GetComponent<UILabel>().text;
        }
        return null;
    }

    static UIPublicWin PublicWin
    {
        get { return Client.Singleton().m_PublicWin; }
    }

    [Fact]
    public void BrowsingBikesWrapsAroundBothWays()
    {
        GameHost game = Menu(null);

        game.Click("MainPanel/back");
        Assert.Equal(Bike2, Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("发动机功率大的双缸轻型的进阶型摩托.", Text(game, "MainPanel/MotoDes"));
        Assert.Equal("Main_lock_bt", StartSprite(game));
        Assert.True(Shown("MainPanel/lock"));

        game.Click("MainPanel/back");
        game.Click("MainPanel/back");
        Assert.Equal(Bike1, Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("单缸低排量,速度有待考验的入门级摩托.", Text(game, "MainPanel/MotoDes"));
        Assert.Equal("Main_Start_Bt", StartSprite(game));
        Assert.False(Shown("MainPanel/lock"));

        game.Click("MainPanel/font");
        Assert.Equal(Bike3, Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("敏捷的操控性与更快极速结合的进阶型摩托.", Text(game, "MainPanel/MotoDes"));
        Assert.Equal("Main_lock_bt", StartSprite(game));
    }

    [Fact]
    public void BuyingABikeWithEnoughGoldUnlocksSelectsAndSavesIt()
    {
        string save = SaveWithGold(70000);
        GameHost game = Menu(save);

        game.Click("MainPanel/back");
        game.Click("MainPanel/lock");

        Assert.Equal("Main_Start_Bt", StartSprite(game));
        Assert.False(Shown("MainPanel/lock"));
        Assert.Equal("0", Text(game, "UIPublicPanel/Info/gold"));

        game = Menu(save);
        Assert.Equal(Bike2, Text(game, "UIPublicPanel/Info/name"));
        Assert.Equal("Main_Start_Bt", StartSprite(game));
        Assert.Equal("0", Text(game, "UIPublicPanel/Info/gold"));
    }

    [Fact]
    public void BuyingABikeWithTooLittleGoldOffersTheGoldPack()
    {
        GameHost game = Menu(SaveWithGold(69999));

        game.Click("MainPanel/back");
        game.Click("MainPanel/lock");

        Assert.Equal("金币大礼包", OfferedPack());
        Assert.True(PublicWin.m_bIsMotoGold);
        Assert.Equal("Main_lock_bt", StartSprite(game));
        Assert.Equal("69999", Text(game, "UIPublicPanel/Info/gold"));
    }

    [Theory]
    [InlineData("MainPanel/back", "蓝宝龙300礼包")]
    [InlineData("MainPanel/font", "川崎忍者礼包")]
    public void StartingOnALockedBikeOffersItsPack(string browse, string pack)
    {
        GameHost game = Menu(null);

        game.Click(browse);
        game.Click("MainPanel/start");

        Assert.Equal(pack, OfferedPack());
        Assert.True(Shown("MainPanel"));
        Assert.False(Shown("MapPanel"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void StartingOnAnOwnedBikeSavesItAndOpensTheMap(bool sdkOffersGift)
    {
        string save = Games.NewSave();
        Games.Start(save);
        Client.Singleton().m_nPlayerBase.m_MotoList[1].m_IsSelected = 1;
        Client.Singleton().m_nPlayerBase.SaveMotoItem();
        GameHost game = Menu(save);
        if (!sdkOffersGift) AndroidJavaObject.SetAnswer("GetPopupOrder", 0);

        game.Click("MainPanel/back");
        game.Click("MainPanel/start");

        Assert.True(Shown("MapPanel"));
        Assert.False(Shown("MainPanel"));
        if (sdkOffersGift)
        {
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
        string save = Games.NewSave();
        GameHost game = Menu(save);
        AudioSource music = game.Find("bgSource").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);

        game.Click("MainPanel/set");
        Assert.Equal("开", Text(game, "SetPanel/set/Music/Label"));
        Assert.Equal("开", Text(game, "SetPanel/set/Sound/Label"));

        game.Click("SetPanel/set/Music");
        game.Click("SetPanel/set/Sound");
        Assert.Equal("关", Text(game, "SetPanel/set/Music/Label"));
        Assert.Equal("关", Text(game, "SetPanel/set/Sound/Label"));
        Assert.False(SoundManger._isOpenMusic);
        Assert.False(SoundManger._isOpenSound);
        Assert.False(music.isPlaying);

        game.Click("SetPanel/set/Close");
        Assert.False(Shown("MainPanel/SetPanel"));

        game = Menu(save);
        Assert.False(game.Find("bgSource").GetComponent<AudioSource>().isPlaying);
        game.Click("MainPanel/set");
        Assert.Equal("关", Text(game, "SetPanel/set/Music/Label"));
        Assert.Equal("关", Text(game, "SetPanel/set/Sound/Label"));

        game.Click("SetPanel/set/Music");
        Assert.True(game.Find("bgSource").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AboutShowsTheSdksText()
    {
        GameHost game = Menu(null);

        game.Click("MainPanel/about");
        Assert.Equal("游戏名称：暴力摩托2015\n应用类型：赛车竞速\n游戏公司：样例游戏工作室\n客服电话：4000000000",
            Text(game, "AboutPanel/about/info"));

        game.Click("AboutPanel/about/Close");
        Assert.False(Shown("MainPanel/AboutPanel"));
    }

    [Fact]
    public void HelpOpensAndCloses()
    {
        GameHost game = Menu(null);

        game.Click("MainPanel/help");
        Assert.True(Shown("MainPanel/HelpPanel"));

        game.Click("HelpPanel/help/Close");
        Assert.False(Shown("MainPanel/HelpPanel"));
    }

    [Fact]
    public void MoreGamesIsShownWhenTheSdkHasThemAndCallsIt()
    {
        Menu(null);
        Assert.False(Shown("MainPanel/more"));

        AndroidJavaObject.SetAnswer("GetMoreGame", 1);
        GameHost game = Menu(null);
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
        GameHost game = Menu(null);

        game.Click("UIPublicPanel/Info/gift");

        Assert.Contains((int)PublicWin.m_nGiftTemplate.m_GiftID, PublicWin.m_n20RMBGift);
        Assert.Equal(PublicWin.m_nGiftTemplate.m_Name, OfferedPack());
    }

    [Fact]
    public void BackTwiceWithinOneAndAHalfSecondsAsksToExit()
    {
        GameHost game = Menu(null);

        game.Key("Escape");
        game.Wait(2);
        game.Key("Escape");
        Assert.False(Shown("UIPublicPanel/Exit"));

        game.Key("Escape");
        Assert.True(Shown("UIPublicPanel/Exit"));
        game.Click("Exit/ExitWinPart/ExitCancel");
        Assert.False(Shown("UIPublicPanel/Exit"));
        Assert.False(game.Quit);

        game.Key("Escape");
        game.Key("Escape");
        game.Click("Exit/ExitWinPart/ExitOk");
        Assert.True(game.Quit);
    }
}
