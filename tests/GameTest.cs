using System;
using System.Globalization;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the start (example/) with typed commands, as a player does; each test has its own save
/// folder, and the scene stays loaded after the run so that a test can look into it.
/// </summary>
public abstract class GameTest
{
    protected readonly string saves = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected string Run(string commands, string language = "", string network = null, string adResult = null)
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", saves);
        Environment.SetEnvironmentVariable("GAME_NETWORK", network);
        Environment.SetEnvironmentVariable("GAME_AD_RESULT", adResult);
        CultureInfo.CurrentCulture = new CultureInfo(language);
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Program.Run(new StringReader(commands)); }
        finally { Console.SetOut(console); }
        Assert.DoesNotContain("exception:", output.ToString());
        return output.ToString();
    }

    /// <summary>Changes the save that the last run left, as the next start will load it.</summary>
    protected static void ChangeSave(Action<PlayerData> change)
    {
        change(SaveManager.DefaultCenter.data);
        SaveManager.DefaultCenter.Save();
    }
}
