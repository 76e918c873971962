/*
 * Checks the menus, tutorial, languages, save file, ads and scene effects of the start by feeding
 * typed commands through Run and matching the printed output or the scene left loaded afterwards.
 * A test that calls Run more than once keeps its save folder, so each later run starts from what
 * the earlier one saved, and ChangeSave can only edit a save that a run has already loaded. Output
 * from several show commands is usually split on its "page:" lines so that each snapshot can be
 * checked in order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using AutoLocalization;
using PersonalScripts;
using UnityEngine;
using Xunit;

public class PagesTests : GameTest
{
    /// <summary>
    /// Uses the same timing as RunTests, so an offset of 0 is a perfect stop here too.
    /// </summary>
    static string Tiles(params int[] offsets) => RunTests.Tiles(offsets);

    [Fact]
    public void TheTutorialStepsThroughClampedAndOpensAgainFromTheTitle()
    {
        // Back on the first step must stay at 1/3, Next moves to 2/3, and a third Next on the last
        // step must stay at 3/3. Close goes to the title, and the Tutorial button reopens the
        // page.
        var output = Run("click TutorialPage/btnBack\nshow\nclick TutorialPage/btnNext\nshow TutorialPage/TapAnimation\nshow TutorialPage/txtTips\n"
            + "click TutorialPage/btnNext\nclick TutorialPage/btnNext\nshow TutorialPage/txtCounterSteps\nshow TutorialPage/WrongAnimation\n"
            + "click TutorialPage/btnClose\nshow\nshow TutorialPage/WrongAnimation\nclick Tutorial\nshow");

        // The first show comes right after Back on step one, so the counter still reads 1/3 there.
        Assert.Matches("TutorialPage/txtTips: welcome to .+!\nTutorialPage/txtCounterSteps: 1/3", output);
        Assert.Contains("TapAnimation active", output);
        Assert.Contains("text=tap to stop the tile over the last one", output);
        Assert.Contains("text=3/3", output);
        Assert.Contains("WrongAnimation active", output);
        Assert.Contains("page: TitlePage\nLanguageSetterManager", output);
        Assert.Contains("WrongAnimation inactive", output);
        // Takes the output after the last "page: TutorialPage" heading, which comes from the
        // reopened tutorial, and expects its counter to start again at 1/3.
        Assert.EndsWith("1/3", output.Split("page: TutorialPage\n").Last().Split('\n').First(l => l.StartsWith("TutorialPage/txtCounterSteps")));
        // A fresh run with the same saves no longer opens on the tutorial, so closing it once must
        // be kept in the save.
        Assert.DoesNotContain("TutorialPage", Run("show"));
    }

    [Fact]
    public void WithAnItalianPhoneTheLabelsReadInItalian()
    {
        // Tiles(0) is one perfect stop worth 2, and the bare tap misses, so the popup, end page
        // and title all report score 2 and distance 1.
        var output = Run(Tiles(0) + "show\ntap\nshow\nclick PopUpPage/btnNo\nshow\nclick Continue\nclick Shop\nshow\nclick CloseShop\nclick Stages\nshow", language: "it-IT");

        foreach (var line in new[]
        {
            "LanguageSetterManager/txtBuy: compra", "LanguageSetterManager/txtToggleAngle1: angolo 1", "GamePage/txtScore: punteggio: 2 / distanza: 1",
            "PopUpPage/txtDescription: il tuo punteggio attuale è 2. vuoi guardare un video per avere una seconda possibilità?",
            "EndGamePage/txtScore: punteggio:2 / distanza: 1 / vecchio record: 0 / nuovo record!", "TitlePage/txtRecordScore: record: 2 / distanza: 1",
            "ShopPage/txtDescription: usa 100p per una nuova barca!", "ShopPage/txtPoints: punti: 2p",
            "StageItem/txtTitle: giorno", "StageItem/txtPreview: anteprima", "StageItem/txtSet: imposta", "StageItem/toolTip/txtToolTip: sblocca tutte le barche",
        })
            Assert.Contains(line, output);
    }

    [Fact]
    public void EnglishAndLanguagesWithoutATranslationShowTheKeys()
    {
        // German is detected as the language but has no translation, so the keys are shown as they
        // stand. An empty culture name is the invariant culture, which must fall back to English.
        Assert.Contains("LanguageSetterManager/txtBuy: buy", Run("show", language: "de-DE"));
        Assert.Equal(Languages.German, LanguageSetterManager.DefaultCenter.language);
        Assert.Contains("LanguageSetterManager/txtBuy: buy", Run("show", language: "en-US"));
        Assert.Equal(Languages.English, LanguageSetterManager.DefaultCenter.language);
        Assert.Contains("LanguageSetterManager/txtBuy: buy", Run("show"));
        Assert.Equal(Languages.English, LanguageSetterManager.DefaultCenter.language);
    }

    [Fact]
    public void TheBackButtonToastsAndQuitsOnlyWhenPressedAgainWithinTwoSeconds()
    {
        // The second escape comes 2.1 s after the first and only toasts again. The third comes 1.9
        // s after that, inside the window, so the output must end in quit.
        var output = Run("key escape\nwait 2.1\nkey escape\nwait 1.9\nkey escape\nshow");
        Assert.Equal(2, Regex.Matches(output, "toast: Press back button again within 2 seconds to exit").Count);
        Assert.EndsWith("log: escape\nquit\n", output);
    }

    [Fact]
    public void ARestartKeepsWhatTheGameSavedInAnEncodedFileAndResetSaveStartsAfresh()
    {
        // The first run only creates the save. The change then gives 100 points and unlocks stage
        // 2 so that the next run can buy a boat and set that stage.
        Run("quit");
        ChangeSave(data => { data.currentPoints = 100; data.listStage[2].unlocked = true; });
        // Two perfect stops earn 4 points, making 104, and the boat costs 100, which leaves the 4
        // asserted below.
        Run(Tiles(0, 0) + "tap\nclick PopUpPage/btnNo\nclick Continue\nclick Shop\nclick btnBuy\nwait 1.5\nclick UnlockPage/btnClose\nclick btnSelect\nclick CloseShop\n"
            + "click Stages\nclick containerStagesUI/StageItem[2]/btnSet\nclick CloseStages\nclick Settings\nclick switchBloom\nslide sliderMusic -5\nclick SaveSettings");
        // PlayerData is compared through its fields, so IncludeFields is needed or the JSON would
        // leave them out.
        var options = new JsonSerializerOptions { IncludeFields = true };
        var saved = JsonSerializer.Serialize(SaveManager.DefaultCenter.data, options);

        Run("quit");
        var data = SaveManager.DefaultCenter.data;
        Assert.Equal(saved, JsonSerializer.Serialize(data, options));
        Assert.Equal((4, 4, 2, 2, true, -5f), (data.currentPoints, data.scoreRecord, data.distanceRecord, data.stageIndexSelected, data.bloomEnabled, data.musicVolume));
        Assert.True(data.BoatIndexSelected > 0 && data.listBoats[data.BoatIndexSelected].unlocked);
        // The file must hold Base64 of the JSON: the field name must not appear in the raw text,
        // only after decoding.
        var file = File.ReadAllText(Path.Combine(saves, "playerData"));
        Assert.DoesNotContain("currentPoints", file);
        Assert.Contains("\"currentPoints\":4", Encoding.UTF8.GetString(Convert.FromBase64String(file)));

        // After ResetSave the next start must show the tutorial again, with zero records, no
        // points, boat 0 as the only unlocked boat and vibration back on.
        Run("send SaveManager ResetSave\nclick Shop\nclick next");
        var output = Run("show");
        Assert.Contains("page: TutorialPage", output);
        Assert.Contains("record: 0 / distance: 0", output);
        data = SaveManager.DefaultCenter.data;
        Assert.Equal((0, 0, 1, true), (data.currentPoints, data.BoatIndexSelected, data.listBoats.Count(b => b.unlocked), data.vibrationEnabled));
    }

    [Fact]
    public void EachPopupHidesThePageUnderItAndItsButtonsGoBack()
    {
        // SaveSettings is checked three times: before the settings page opens, while it is open
        // and after saving. The three interactable values must read False, True, False.
        var output = Run("click TutorialPage/btnClose\nshow SettingsPage/SaveSettings\nclick Settings\nshow SettingsPage/SaveSettings\nclick SaveSettings\nshow SettingsPage/SaveSettings\n"
            + "click Shop\nclick AddPoints\nshow\nclick PopUpPage/btnNo\nshow\nclick CloseShop\nclick Play\ntap\nclick PopUpPage/btnNo\nshow");

        Assert.Equal(new[] { "False", "True", "False" }, Regex.Matches(output, @"Button \{interactable=(\w+)").Select(m => m.Groups[1].Value));
        var shows = output.Split("page: TitlePage").Skip(1).ToArray();
        // While the AddPoints popup is up, both the title and the shop under it must be listed as
        // hidden.
        Assert.StartsWith(" (hidden)\npage: ShopPage (hidden)\npage: PopUpPage\n", shows[0]);
        // After No, the shop must be visible again with the title still hidden under it.
        Assert.StartsWith(" (hidden)\npage: ShopPage\nLanguageSetterManager", shows[1]);
        Assert.Contains("page: EndGamePage\nLanguageSetterManager", output);
        // Only the two shows on the shop path mention the title page. The last show, after a miss
        // and No, must be on the end page instead.
        Assert.Equal(2, shows.Length);

        // Back from the only page on the stack falls back to the title.
        output = Run("click TutorialPage/btnClose\nsend Menu ShowBackPage\nshow");
        // Skips any output printed before the first page heading.
        Assert.StartsWith("page: TitlePage\nLanguageSetterManager", output.Substring(output.IndexOf("page:")));
    }

    [Fact]
    public void OfflineTheLoadingPageWaitsForTheAdAndItsCancelGoesBack()
    {
        // Offline, Yes must open the loading page and wait rather than play an ad. Cancel and
        // CloseIfIsOpen must both return to the shop, and CloseIfIsOpen with no loading page open
        // must change nothing.
        var output = Run("click Shop\nsend LoadingPage CloseIfIsOpen\nshow\nclick AddPoints\nclick PopUpPage/btnYes\nshow\nclick LoadingPage/btnCancel\nshow\n"
            + "click AddPoints\nclick PopUpPage/btnYes\nsend LoadingPage CloseIfIsOpen\nshow", network: "offline");

        // The tutorial is never closed in this run, so every snapshot begins with the title and
        // tutorial listed as hidden. Splitting on that prefix leaves one piece per show.
        var shows = output.Split("page: TitlePage (hidden)\npage: TutorialPage (hidden)\n").Skip(1).ToArray();
        Assert.StartsWith("page: ShopPage\nLanguageSetterManager", shows[0]);
        Assert.StartsWith("page: ShopPage (hidden)\npage: LoadingPage\n", shows[1]);
        Assert.Contains("LoadingPage/txtMessage: loading ads...", shows[1]);
        Assert.StartsWith("page: ShopPage\nLanguageSetterManager", shows[2]);
        Assert.StartsWith("page: ShopPage\nLanguageSetterManager", shows[3]);
        Assert.DoesNotContain("ad: ", output);
        Assert.Equal(0, SaveManager.DefaultCenter.data.currentPoints);
    }

    [Fact]
    public void TheBoatTiltsWhileItMovesAndTheSkySeaAndTilesMoveWithTime()
    {
        var output = Run(Tiles(0, 0, 0) + "wait 0.2\nshow Speedy/Floating\nwait 3\nshow Speedy/Floating\nshow Sky\nshow Sea\nshow StackController/Chunk[3]");

        var tilts = Regex.Matches(output, @"Floating active, position \S+ \S+ \S+ rotation \(([\d.]+),").Select(m => float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        // During the first 0.2 s of movement the boat is expected to lean to 350 degrees.
        Assert.Equal(350f, tilts[0], 1);
        // Euler angles wrap at 360, so a level boat may read just under 360 or just over 0.
        Assert.True(tilts[1] > 359.9f || tilts[1] < 0.1f);
        // The sky's yaw and the sea's detail-texture offset are compared against Time.time. Each
        // must grow at a fixed rate from the start.
        var sky = Engine.SceneObjects.Single(o => o.name == "Sky").transform.rotation.eulerAngles.y;
        var sea = Engine.SceneObjects.Single(o => o.name == "Sea").GetComponent<Renderer>().material.textureOffsets["_DetailAlbedoMap"].y;
        Assert.Equal(2 * Time.time, sky, 1);
        Assert.Equal(0.5f * Time.time, sea, 1);
        Assert.Contains("textureScales={_MainTex: (1.20, 1.00), _DetailAlbedoMap: (-1.20, -1.00)}", output);
    }

    [Fact]
    public void TouchParticlesLoadingBarAndChestSoundsFollowTheirInputs()
    {
        var output = Run("tap 100 200\nshow TouchParticles/Trail\nshow TouchParticles/Click\nshow LoadingPage/LoadingBar\nwait 1\nshow LoadingPage/LoadingBar\n"
            + "click Shop\nsend Chest PlayWoosh\nsend Chest PlayOpenChest");

        var particles = Engine.SceneObjects.Single(o => o.name == "TouchParticles").transform.position;
        var ray = Engine.SceneObjects.Single(o => o.name == "ParticleCamera").GetComponent<Camera>().ScreenPointToRay(new Vector2(100, 200));
        // The touch particles must sit 10 units along the particle camera's ray through the tapped
        // point. Both sides are compared as formatted text to avoid float noise.
        Assert.Equal(ray.GetPoint(10).ToString(), particles.ToString());
        Assert.Contains("Trail active, position " + particles + ", rotation (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00)\n  ParticleSystem {isPlaying=False", output);
        Assert.Contains("Click active, position " + particles + ", rotation (0.00, 0.00, 0.00), scale (1.00, 1.00, 1.00)\n  ParticleSystem {isPlaying=True", output);
        // The loading bar moves at speed 50. After the 1-second wait its percent must be in the
        // fifties, and its animator must have switched from the empty state to the filled one.
        Assert.Matches(@"currentPercent=[0-9.]+, speed=50, enabled=True}\n  Animator {state=Radial PB Empty(.|\n)*currentPercent=5[0-9.]+, speed=50, enabled=True}\n  Animator {state=Radial PB Filled", output);
        Assert.Contains("sound: woosh\nsound: openChest\n", output);
    }

    [Fact]
    public void FallenChunksGoBackToThePoolScoreTextsFadeAndTheWavesFollowTheBoat()
    {
        // The -20 tap cuts the second tile, and the overhang drops away. After 3.1 s the fallen
        // chunk must be back in the pool as an inactive object with no parent.
        var output = Run(Tiles(0, -20) + "show ScoreText\nshow Sea/Waves\nwait 3.1");
        var pool = NewObjectPoolerScript.current.pooledChunck;
        Assert.Equal(5, pool.Count);
        Assert.Single(pool, c => !c.activeSelf && c.transform.parent == null);
        // Captures the score text's y position and its alpha. The text must have risen above 0 and
        // faded below 1 before it is removed.
        var rising = Regex.Match(output, @"ScoreText active, position \([-\d.]+, ([\d.]+),(.|\n)*alpha=([\d.]+)");
        Assert.True(float.Parse(rising.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) > 0);
        Assert.True(float.Parse(rising.Groups[3].Value, System.Globalization.CultureInfo.InvariantCulture) < 1);
        Assert.DoesNotContain(Engine.SceneObjects, o => o.name == "ScoreText");
        Assert.Contains("Waves {target=Speedy, enabled=True}", output);

        // This run continues through the video and then misses again. After the final Continue the
        // pool must have shrunk to one chunk, and the waves must stop following the boat.
        output = Run(Tiles(0, -20) + "wait 3.1\ntap\nclick PopUpPage/btnYes\nshow ObjectPooler\ntap\nwait 4\nshow Sea/Waves\nclick Continue");
        Assert.Contains("pooledChunck=[Chunk, Chunk, Chunk, Chunk, Chunk]", output);
        Assert.Contains("Waves {target=Speedy, enabled=False}", output);
        Assert.Single(NewObjectPoolerScript.current.pooledChunck);
    }

    [Fact]
    public void RateOpensTheStoreAndModalShowsTheTestDialog()
    {
        var output = Run("click Rate\nclick Modal");
        Assert.Contains("url: market://details?id=com.example.game\ndialog: Test: Message\n", output);
    }
}
