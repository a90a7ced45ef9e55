using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsMainMenuWithTheFirstBike()
    {
        GameHost game = Games.Start();

        Assert.Contains(game.Labels(), l => l.EndsWith("Info/name: 长岭战豹"));
        Assert.Contains(game.Labels(), l => l.EndsWith("MainPanel/MotoDes: 单缸低排量,速度有待考验的入门级摩托."));
    }
}
