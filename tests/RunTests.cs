/*
 * Plays runs of the stacking game by timing taps in frames and checks score, tile widths, sounds,
 * second chances, saving, ads and each boat's power. Tiles and Tap turn a list of frame offsets
 * into wait and tap commands, and Tile reads the stacked tiles that a run leaves under the stack
 * controller. Several tests run twice in one save folder, so the second run sees the records or
 * boat set by the first. RunWith edits the save between runs.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RunTests : GameTest
{
    /// <summary>
    /// Play, then one tap a tile: offset 0 stops the tile at the centre, -n taps n frames early.
    /// Tile i slides at speed 1 + 0.015 (i - 1) and reaches the centre 60 / speed frames after it
    /// comes in; a tap takes two frames, a wait one more than it says.
    /// </summary>
    public static string Tiles(params int[] offsets) => "click Play\n" + string.Concat(offsets.Select(Tap));

    /// <summary>The wait and tap that stop tile i (from 0) with that offset, right after tile i - 1.</summary>
    static string Tap(int offset, int i)
    {
        // Example: tile 1 has speed 1.015, 60 / 1.015 rounds to 59, and 2 frames are taken off for
        // the tap, giving 57 frames. From i = 67 on, the speed is capped at 2, giving 30 - 2 = 28
        // frames. Tile 0 uses 57 directly.
        double frames = i == 0 ? 57 : Math.Round(60 / Math.Min(2, 1 + 0.015 * i)) - 2;
        // Run leaves CurrentCulture set (for example to it-IT), so invariant "R" formatting is
        // needed to write a decimal point. With 57 frames and offset -20 the wait is 37 / 60 s.
        return "wait " + ((frames + offset) / 60).ToString("R", CultureInfo.InvariantCulture) + "\ntap\n";
    }

    /// <summary>
    /// A tap straight after the previous one comes long before the next tile reaches the centre,
    /// which the tests expect to lose.
    /// </summary>
    static string Miss => "tap\n";
    static Transform Tile(int index) => StackController.DefaultCenter.transform.GetChild(index);

    [Fact]
    public void PerfectStopsScoreAndWidenTheTileAndACutNarrowsItAndDropsTheOverhang()
    {
        // Three perfect stops, then half a second, must leave the camera's field of view between
        // 63.5 and 64.
        Run(Tiles(0, 0, 0) + "wait 0.5");
        Assert.InRange(Camera.main.fieldOfView, 63.5f, 64f);
        // Three perfect stops score 2 + 2 + 4 and the -20 cut scores 1, which gives the asserted 9
        // with a distance of 4.
        var output = Run(Tiles(0, 0, 0, -20) + "wait 1.2\nshow GamePage/txtScore\nshow Speedy");

        // The perfect-stop sound's pitch must rise 1.5, 2, 2.5 along the streak. The new-record
        // sound comes once the score first passes the old record of 0.
        Assert.Contains("sound: powerup pitch 1.5\nvibrate: 100 ms\nsound: newrecord\nsound: powerup pitch 2\nvibrate: 100 ms\nsound: powerup pitch 2.5\n", output);
        Assert.Contains("sound: cutTile\nvibrate: 100 ms", output);
        Assert.Contains("text=score: 9 / distance: 4", output);
        Assert.Matches(@"Speedy active, position \(-?[\d.]+, 0.00, 60.00\)", output);
        // The third perfect stop must widen the tile from 1 to 1.2.
        Assert.Equal(1.2f, Tile(3).localScale.x, 3);
        Assert.InRange(Tile(4).localScale.x, 0.1f, 1.1f);
        var fallen = Engine.SceneObjects.Single(o => o.name == "Chunk" && o.transform.parent == null && o.activeSelf);
        Assert.False(fallen.GetComponent<Rigidbody>().isKinematic);
        Assert.True(fallen.transform.position.y < -1);
        // The cut splits the 1.2 width of the tile below between the kept tile and the fallen
        // piece.
        Assert.Equal(1.2f, fallen.transform.localScale.x + Tile(4).localScale.x, 3);
        // The faded score texts leave the material that the other texts share as it was.
        Assert.Equal(1f, GameSceneManager.DefaultCenter.txtScore.material.color.a);
    }

    [Fact]
    public void TheTileOffsetDecidesBetweenPerfectCutAndMiss()
    {
        // The first tile comes in at x 30 and moves 0.5 a frame: -1 stops it 0.5 off centre.
        Run(Tiles(-1));
        // -1 leaves the tile 0.5 off centre, which must still count as perfect and score 2.
        Assert.Equal(2, GameSceneManager.DefaultCenter.score);
        // -2 is 1 off, so it becomes a cut worth 1 that keeps 14/15 of the width. -28 is 14 off
        // and keeps 1/15, and -29 must lose.
        Run(Tiles(-2));
        Assert.Equal(1, GameSceneManager.DefaultCenter.score);
        Assert.Equal(14f / 15, Tile(1).localScale.x, 4);
        Run(Tiles(-28));
        Assert.Equal(1f / 15, Tile(1).localScale.x, 4);
        var output = Run(Tiles(-29) + "show");
        Assert.Contains("sound: lose", output);
        Assert.Contains("page: PopUpPage", output);
    }

    [Fact]
    public void TheStreakWidensTilesUpToMaxSizeWhileTheSpeedRisesToItsCap()
    {
        Run(Tiles(0, 0, 0, -8, 0, 0, 0));
        // The -8 cut is worth 1 and breaks the streak, so the next three perfect stops start again
        // at 2 and 2 before reaching 4.
        Assert.Equal(2 + 2 + 4 + 1 + 2 + 2 + 4, GameSceneManager.DefaultCenter.score);

        // A zero-filled array of 70 gives seventy perfect stops. The first two score 2 and each of
        // the other 68 scores 4.
        Run(Tiles(new int[70]));
        Assert.Equal(2 + 2 + 4 * 68, GameSceneManager.DefaultCenter.score);
        // The speed must stop at 2, the same cap that Tap applies with Math.Min.
        Assert.Equal(2f, StackController.DefaultCenter.tileSpeed);
        var active = Enumerable.Range(0, StackController.DefaultCenter.transform.childCount).Select(Tile).Where(t => t.gameObject.activeSelf).ToArray();
        Assert.Equal(6, active.Length); // five placed tiles and the one sliding in
        Assert.All(active, t => Assert.Equal(2f, t.localScale.x));
    }

    [Fact]
    public void AMissSinksTheBoatAndAVideoContinuesTheRunUntilTheNextMiss()
    {
        // After the miss and 4 s the boat must have sunk to y -100. Yes plays the video and puts
        // the boat back. The next miss must then skip the popup and end the run, so a run gets
        // only one second chance.
        var output = Run(Tiles(0) + Miss + "wait 4\nshow Speedy\nshow\nclick PopUpPage/btnYes\nshow Speedy\n" + Miss + "show");

        Assert.Contains("sound: lose\nvibrate: 500 ms", output);
        Assert.Contains("log: GameOver\nSpeedy active, position (0.00, -100.00, 22.50)", output);
        Assert.Contains("page: PopUpPage\n", output);
        Assert.Contains("PopUpPage/txtDescription: your current score is 2. do you want watch a video to get a second chance?", output);
        Assert.Contains("ad: newlife\nSpeedy active, position (0.00, 0.00, 15.00)", output);
        var afterVideo = output.Substring(output.IndexOf("ad: newlife"));
        Assert.DoesNotContain("page: PopUpPage", afterVideo);
        Assert.Contains("page: EndGamePage\n", afterVideo);
        Assert.Contains("EndGamePage/txtScore: score:2 / distance: 1 / old record: 0 / new record!", afterVideo);
    }

    [Fact]
    public void WithoutTheVideoTheRunEndsAtOnce()
    {
        // Three ways out of the popup are checked: No ends the run, offline play must skip the
        // popup entirely, and a skipped video must just save instead of continuing.
        Assert.Contains("page: EndGamePage", Run(Tiles(0) + Miss + "click PopUpPage/btnNo\nshow"));
        var offline = Run(Tiles(0) + Miss + "show", network: "offline");
        Assert.DoesNotContain("PopUpPage", offline);
        Assert.Contains("page: EndGamePage", offline);
        Assert.Contains("ad: newlife\nlog: Save Complete!", Run(Tiles(0) + Miss + "click PopUpPage/btnYes\nshow", adResult: "Skipped"));
    }

    [Fact]
    public void TheEndOfARunSavesPointsAndRecordsAndContinueRebuildsTheTitle()
    {
        var output = Run(Tiles(0, 0) + Miss + "click PopUpPage/btnNo\nclick Continue\nshow\nshow Speedy");

        var data = SaveManager.DefaultCenter.data;
        // Two perfect stops give 4 points, a score record of 4 and a distance record of 2.
        Assert.Equal((4, 4, 2), (data.currentPoints, data.scoreRecord, data.distanceRecord));
        Assert.Contains("page: TitlePage\n", output);
        Assert.Contains("TitlePage/txtRecordScore: record: 4 / distance: 2", output);
        Assert.Contains("Speedy active, position (0.00, 0.00, 0.00)", output);
        var tiles = StackController.DefaultCenter.transform;
        // Continue must rebuild the stack as a single tile at the origin.
        Assert.Equal(1, tiles.childCount);
        Assert.Equal(Vector3.zero.ToString(), tiles.GetChild(0).position.ToString());
    }

    [Fact]
    public void EveryThirdContinueShowsAnInterstitialAd()
    {
        const string run = "click Play\ntap\nclick PopUpPage/btnNo\nclick Continue\n";
        // Five runs end in Continue. The only video must appear between the show after the second
        // run and the show after the third, which waits 1 s first.
        var output = Run(run + run + "show\n" + run + "wait 1\nshow\n" + run + run);
        Assert.Single(Regex.Matches(output, "ad: video"));
        Assert.Matches("page: TitlePage(.|\n)*ad: video(.|\n)*page: TitlePage", output);
    }

    [Fact]
    public void TheRecordMarkerStandsWhereTheScoreReachesTheRecordAndTheSoundPlaysPastIt()
    {
        // This run sets the record to 2, a score of 2 at a distance of 1.
        Run(Tiles(0) + Miss + "click PopUpPage/btnNo");
        // A perfect stop then equals the record of 2, so the marker must stand at that height. The
        // -20 cut on tile 1 adds 1 to pass the record, and the marker must be gone 3.1 s later.
        var output = Run(Tiles(0) + "show NewRecord\n" + Tap(-20, 1) + "wait 3.1");
        Assert.Contains("NewRecord active, position (0.00, 1.50, 22.50)", output);
        Assert.Contains("sound: newrecord", output);
        Assert.DoesNotContain(Engine.SceneObjects, o => o.name == "NewRecord");

        // A perfect stop worth 2 jumps from 1, below the record of 2, to 3 above it.
        output = Run(Tiles(-20, 0) + "show NewRecord\nwait 3.1");
        Assert.Contains("NewRecord active", output);
        Assert.Contains("sound: newrecord", output);
        Assert.DoesNotContain(Engine.SceneObjects, o => o.name == "NewRecord");
    }

    [Fact]
    public void EachBoatsPowerActsInTheRunAndIsResetOnTheTitle()
    {
        // Creates the save that the first RunWith edits.
        Run("quit");
        // Boat 1 must add a life: the first miss goes on without the popup, and the life count
        // left afterwards must be 1.
        var birda = RunWith(1, Tiles(0) + Miss + "show\n" + Miss + "show\nclick PopUpPage/btnNo\nclick Continue");
        Assert.Matches("page: GamePage\n(?!page: PopUpPage)(.|\n)*page: PopUpPage", birda);
        Assert.Equal(1, GameSceneManager.DefaultCenter.life);

        RunWith(2, "click Play");
        Assert.Equal(2f, Tile(0).localScale.x);

        // With boat 3, the second perfect stop already scores 4 instead of 2. Going back to the
        // title must reset minToGrowTile to 2.
        RunWith(3, Tiles(0, 0));
        Assert.Equal(2 + 4, GameSceneManager.DefaultCenter.score);
        Run("click Play\nclick Continue");
        Assert.Equal(2, StackController.DefaultCenter.minToGrowTile);

        int points = SaveManager.DefaultCenter.data.currentPoints;
        // The same two perfect stops score 4, but this boat must add 5 points, and the score
        // multiplier must be back at 1 afterwards.
        RunWith(4, Tiles(0, 0) + Miss + "click PopUpPage/btnNo\nclick Continue");
        Assert.Equal(points + 5, SaveManager.DefaultCenter.data.currentPoints);
        Assert.Equal(1f, GameSceneManager.DefaultCenter.multiplierScore);

        // The third perfect stop must widen to 1.4 instead of the 1.2 seen with the default boat.
        // The title must reset scaleGrowX to 0.2.
        RunWith(5, Tiles(0, 0, 0) + "wait 0.5");
        Assert.Equal(1.4f, Tile(3).localScale.x, 3);
        Run("click Play\nclick Continue");
        Assert.Equal(0.2f, StackController.DefaultCenter.scaleGrowX);
    }

    /// <summary>Starts again with that boat owned and chosen in the save.</summary>
    string RunWith(int boat, string commands)
    {
        // The assignment inside the index both selects the boat and picks the entry to unlock.
        // ChangeSave edits the save that the previous run left loaded.
        ChangeSave(data => data.listBoats[data.BoatIndexSelected = boat].unlocked = true);
        return Run(commands);
    }
}
