/*
 * Checks the stage picker, stage unlocking, the field of view during a run and the settings page
 * by running scripts and reading the printed scene, lights, render settings and save. Previewing a
 * stage changes the sky, the ambient light, the sun light and the boats' night lights together.
 * Closing without setting restores the selected stage, while setting a stage keeps it for later
 * pages and starts. The Tints helper pulls skybox tints from the output so tests can see the
 * rainbow stage's colour change over time.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StagesSettingsTests : GameTest
{
    [Fact]
    public void StagesArePreviewedRestoredAndSetAndTheNightLightsTheBoats()
    {
        Run("quit");
        // Stage 1 is unlocked and stage 2 stays locked, so stage 2's set button is not
        // interactable and its tooltip shows.
        ChangeSave(data => data.listStage[1].unlocked = true);
        var output = Run("click Stages\nshow containerStagesUI/StageItem[2]/btnSet\nshow containerStagesUI/StageItem[2]/toolTip\n"
            + "click containerStagesUI/StageItem[1]/btnPreview\nshow\nshow DirectionalLight\nshow Speedy/NightMode\nclick CloseStages\nshow\nshow Speedy/NightMode\n"
            + "click Stages\nclick containerStagesUI/StageItem[2]/btnPreview\nshow\nwait 1\nshow\nclick CloseStages\n"
            + "click Stages\nclick containerStagesUI/StageItem[1]/btnSet\nclick CloseStages\nclick Shop\nclick next\nshow Speedy/NightMode");

        Assert.Contains("StagesPage/containerStagesUI/StageItem/txtTitle: rainbow", output);
        Assert.Contains("btnSet active, position (0.00, 0.00, 0.00), rotation (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00)\n  Button {interactable=False", output);
        Assert.Contains("StageItem/toolTip active", output);
        Assert.Contains("sky: skyNight {", output);
        Assert.Contains("ambient: Flat RGBA(0.000, 0.000, 0.000, 1.000)", output);
        Assert.Contains("Light {intensity=2", output);
        // The order matters: preview turns NightMode on, closing without setting goes back to the
        // day sky and turns it off, and after stage 1 is set, the boat shown in the shop has it on
        // again.
        Assert.Matches("Speedy/NightMode active(.|\n)*sky: skyDay(.|\n)*Speedy/NightMode inactive(.|\n)*Speedy/NightMode active", output);
        // The rainbow preview printed one tint before and one after a one-second wait; the two
        // must differ.
        var tints = Tints(output);
        Assert.Equal(2, tints.Length);
        Assert.NotEqual(tints[0], tints[1]);
        // A new show still reports the night sky because stage 1 was set, not only previewed.
        Assert.Contains("sky: skyNight {", Run("show"));
    }

    [Fact]
    public void SwitchingStageRemovesThePreviousOneAndSetsItsLights()
    {
        Run("quit");
        ChangeSave(data => data.stageIndexSelected = 1);
        // With stage 1 selected, previewing stage 0 must replace the night scene object with a
        // single day one and restore day lighting: intensity 1, rotation (50, 330, 0), trilight
        // ambient, and boat lights off.
        Run("click Stages\nclick containerStagesUI/StageItem[0]/btnPreview");

        Assert.DoesNotContain(Engine.SceneObjects, o => o.name == "NightStage");
        Assert.Single(Engine.SceneObjects, o => o.name == "DayStage");
        Assert.False(StagesManager.DefaultCenter.isLightBoatOn);
        var light = StagesManager.DefaultCenter.directionalLight;
        Assert.Equal(1, light.GetComponent<Light>().intensity);
        Assert.Equal("(50.00, 330.00, 0.00)", light.rotation.ToString());
        Assert.Equal(UnityEngine.Rendering.AmbientMode.Trilight, RenderSettings.ambientMode);
    }

    [Fact]
    public void RainbowUnlocksAtADistanceRecordOf80AndStaysUnlocked()
    {
        // Each run is started, ended with a tap, and its pop-up declined, so the stage unlock is
        // checked after the run ends.
        const string endRun = "click Play\ntap\nclick PopUpPage/btnNo\n";
        Run("quit");
        ChangeSave(data => data.distanceRecord = 79);
        Run(endRun);
        // A record of 79 is one short of the threshold; 80 unlocks the rainbow stage, and
        // resetting the record to 0 does not lock it again.
        Assert.False(SaveManager.DefaultCenter.data.listStage[2].unlocked);
        ChangeSave(data => data.distanceRecord = 80);
        Run(endRun);
        Assert.True(SaveManager.DefaultCenter.data.listStage[2].unlocked);
        ChangeSave(data => data.distanceRecord = 0);
        Assert.Contains("Button {interactable=True", Run(endRun + "show containerStagesUI/StageItem[2]/btnSet"));
    }

    [Fact]
    public void TheRainbowTintMovesWithTheBoatInARun()
    {
        Run("quit");
        ChangeSave(data => { data.listStage[2].unlocked = true; data.stageIndexSelected = 2; });
        // Tiles scripts include their own Play click, which the Replace removes because this
        // script has already pressed Play.
        var output = Run("click Play\nshow\n" + RunTests.Tiles(0, 0).Replace("click Play\n", "") + "wait 1\nshow");
        var tints = Tints(output);
        Assert.NotEqual(tints[0], tints[1]);
    }

    [Fact]
    public void TheFieldOfViewFollowsTileWidthBetween60And80()
    {
        // The first run with the default boat scores one tile and settles the field of view at 60
        // after three seconds.
        Run(RunTests.Tiles(-26) + "wait 3");
        Assert.Equal(1, GameSceneManager.DefaultCenter.score);
        Assert.Equal(60f, Camera.main.fieldOfView, 1);
        // The assignment inside the index selects boat 2 and unlocks that same entry; with that
        // boat, the field of view reaches the 80 end of the range.
        ChangeSave(data => data.listBoats[data.BoatIndexSelected = 2].unlocked = true);
        Run("click Play\nwait 3");
        Assert.Equal(80f, Camera.main.fieldOfView, 1);
    }

    [Fact]
    public void SettingsSwitchEffectsVolumesAndAnglesAndComeBackAfterARestart()
    {
        // Switches, sliders, both camera angles and the pop-up effect are set before saving, then
        // a run cuts a tile with vibration switched off.
        var output = Run("click Settings\nclick switchBloom\nclick switchMotionBlur\nclick switchVibration\nslide sliderMaster -10\nslide sliderMusic -20\nslide sliderEffects -30\n"
            + "click toggleAngle1\nshow CameraRig\nclick toggleAngle2\nshow CameraRig\nclick AddPoints\nshow MainCamera\nclick PopUpPage/btnNo\nshow MainCamera\nclick SaveSettings\nshow CameraRig\n" + RunTests.Tiles(0, -20));

        Assert.Contains("offset=(30.00, 20.00, -30.00), rotationCamera=(16.80, 315.00, 0.00)", output);
        Assert.Contains("offset=(0.00, 25.00, -30.00), rotationCamera=(35.00, 0.00, 0.00)", output);
        // Depth of field is on while the pop-up is open and off again after btnNo.
        Assert.Contains("profile=PostProcessingProfile {bloom={enabled=True}, motionBlur={enabled=True}, depthOfField={enabled=True}}", output);
        Assert.Contains("profile=PostProcessingProfile {bloom={enabled=True}, motionBlur={enabled=True}, depthOfField={enabled=False}}", output);
        Assert.Matches("log: Save Complete!\nCameraRig .*\n.*offset=\\(30.00, 20.00, -30.00\\)", output);
        // A tile was cut, so the missing vibrate line shows that the vibration switch was turned
        // off.
        Assert.Contains("sound: cutTile", output);
        Assert.DoesNotContain("vibrate:", output);

        // A second Run starts the game again, so these values come back from the saved settings:
        // mixer floats -10, -20 and -30, and both effects on.
        output = Run("show SettingsPage\nshow MainCamera\nshow switchBloom\nshow switchVibration\nshow toggleAngle2");
        Assert.Contains("masterMixer=MasterMixer {floats={MasterVol: -10, MusicVol: -20, EffectsVol: -30}}", output);
        Assert.Contains("bloom={enabled=True}, motionBlur={enabled=True}", output);
        Assert.Contains("SwitchAnim {isOn=True", output);
        Assert.Contains("SwitchAnim {isOn=False", output);
        Assert.True(Engine.SceneObjects.Single(o => o.name == "toggleAngle2").GetComponent<UnityEngine.UI.Toggle>().isOn);
    }

    /// <summary>The skybox tints that the shows printed, in order.</summary>
    static string[] Tints(string output) => Regex.Matches(output, @"_Tint: (RGBA\([^)]*\))").Select(m => m.Groups[1].Value).ToArray();
}
