using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the host with a PlayerPrefs file of the test's own, and looks at what it shows.
/// </summary>
public static class Games
{
    public static string NewSave()
    {
        return Path.Combine(Path.GetTempPath(), "moto-test-" + Guid.NewGuid().ToString("N") + ".txt");
    }

    public static GameHost Start(string save = null)
    {
        return GameHost.Start(save ?? NewSave());
    }

    /// <summary>Starts on the save and closes the free starter pack that a save without it offers first.</summary>
    public static GameHost Menu(string save = null)
    {
        GameHost game = Start(save);
        game.Click("SmallGiftInfo/Info/Close");
        return game;
    }

    /// <summary>A save made by a first start, with the player changed as given and saved.</summary>
    public static string Saved(Action<PlayerBase> change)
    {
        string save = NewSave();
        Start(save);
        change(Player);
        Player.SaveCurrency();
        Player.SaveMotoItem();
        Player.SaveMapLevel();
        return save;
    }

    public static PlayerBase Player
    {
        get { return Client.Singleton().m_nPlayerBase; }
    }

    public static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    public static string Text(GameHost game, string path)
    {
        return game.Find(path).GetComponent<UILabel>().text;
    }

    public static string Sprite(GameHost game, string path)
    {
        return game.Find(path).GetComponent<UISprite>().spriteName;
    }

    /// <summary>An active label ends its path with `label` ("path: text").</summary>
    public static void Sees(GameHost game, string label)
    {
        Assert.Contains(game.Labels(), l => l.EndsWith("/" + label));
    }

    /// <summary>The name on the open pack popup (large or small), or null.</summary>
    public static string OfferedPack()
    {
        foreach (string popup in new[] { "UIPublicPanel/GiftInfo/Info/name", "UIPublicPanel/SmallGiftInfo/Info/name" })
        {
            GameObject name = GameObject.Find(popup);
            if (name != null) return name.GetComponent<UILabel>().text;
        }
        return null;
    }
}
