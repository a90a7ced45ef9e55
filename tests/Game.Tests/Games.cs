using System;
using System.IO;
using Xunit;

// The engine stand-in keeps its scene in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game through the host with a PlayerPrefs file of the test's own.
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
}
