using UnityEngine;
using Xunit;
using static Games;

public class StartTests
{
    [Fact]
    public void StartShowsMainMenuWithTheFirstBike()
    {
        GameHost game = Start();

        Sees(game, "Info/name: 长岭战豹");
        Sees(game, "MainPanel/MotoDes: 单缸低排量,速度有待考验的入门级摩托.");
        // The screen's left edge in NGUI units, from the ratio that the start works out.
        Client client = Client.Singleton();
        Assert.Equal(-Screen.width * 0.5f * client.m_nRatio, client.m_nLeft);
    }
}
