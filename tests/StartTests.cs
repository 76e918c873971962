/*
 * Starts the game on a fresh save and checks the first screen: the tutorial over a hidden title,
 * zero record labels, the day sky, the first boat at the origin with the waves following it, and a
 * written save in which only the first boat and first stage are unlocked and three daily videos
 * remain.
 */
using System.IO;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartMakesTheSaveLabelsTheSceneAndOpensTheTutorial()
    {
        var output = Run("show\nshow Speedy\nshow Sea/Waves");

        Assert.Contains("page: TitlePage (hidden)\npage: TutorialPage\n", output);
        Assert.Contains("TitlePage/txtRecordScore: record: 0 / distance: 0", output);
        Assert.Contains("LanguageSetterManager/txtBuy: buy", output);
        Assert.Contains("sky: skyDay {", output);
        Assert.Contains("ambient: Trilight RGBA(1.000, 1.000, 1.000, 1.000)", output);
        Assert.Contains("Speedy active, position (0.00, 0.00, 0.00)", output);
        Assert.Contains("Waves {target=Speedy, enabled=True}", output);
        Assert.True(File.Exists(Path.Combine(saves, "playerData")));
        var data = SaveManager.DefaultCenter.data;
        Assert.Equal(new[] { true, false, false, false, false, false }, data.listBoats.ConvertAll(b => b.unlocked));
        Assert.Equal(new[] { true, false, false }, data.listStage.ConvertAll(s => s.unlocked));
        Assert.Equal(3, data.numberDailyRewaredVideoLeft);
    }
}
