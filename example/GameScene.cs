// The start, part one: builds what the game's Unity scene would hold (the data assets, the
// prefabs, the managers, the pages and their buttons), wires every field, and gives the scene's
// buttons, switches, toggles and sliders the listeners that the scene would give them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PersonalScripts;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Fill compares a field's declared type against this list by equality, so a field typed as a
    /// base or subclass, such as Graphic, is never filled; GameObject and Transform fields get the
    /// new child itself, and the rest get a component added to it.
    /// </summary>
    static readonly Type[] widgetTypes = { typeof(Text), typeof(Button), typeof(Toggle), typeof(Slider), typeof(Image), typeof(GameObject), typeof(Transform) };

    public static void Build() => Engine.Load(Create);

    /// <summary>
    /// Data assets and prefabs are made before any scene object, because the managers created
    /// further down are handed references to them in their fields instead of finding them.
    /// </summary>
    static void Create()
    {
        // The data assets: six boats, three stages and the counters.
        var data = new DataShopList
        {
            name = "DataShopList", itemList = new List<DataBoat>(), stageList = new List<DataStage>(),
            costRandomBuy = 100, prizePointsRewardedVideo = 50, numberMatchesToShowAds = 3, numberDailyRewaredVideo = 3, numberDailyNewLifeVideo = 3,
        };
        // Each pair is a controller type and its boat's description; the loop names the boat after
        // the type, and this order becomes the order of data.itemList.
        var boats = new[]
        {
            (typeof(Speedy_Controller), "a light boat with no power"), (typeof(Birda_Controller), "a second life in every run"),
            (typeof(BlackPerl_Controller), "every tile starts as wide as it can be"), (typeof(SuperSail_Controller), "tiles grow after one perfect stop"),
            (typeof(Tiny_Controller), "points x1.3"), (typeof(WhiteFang_Controller), "tiles grow twice as much"),
        };
        foreach (var (type, description) in boats)
        {
            // Strips the suffix: Speedy_Controller gives Speedy, which names the prefab, the asset
            // and nameBoat alike.
            string boatName = type.Name.Replace("_Controller", "");
            var boat = Engine.Prefab(boatName);
            var night = Child(boat, "NightMode");
            night.AddComponent<Light>();
            night.SetActive(false);
            Child(boat, "Floating").AddComponent<Floating>();
            boat.AddComponent<AutoActivatorWaves>();
            ((Boat_BaseController)boat.AddComponent(type)).NightMode = night;
            // cost copies costRandomBuy as it is now (100), so every boat costs 100, and changing
            // the counter later does not reprice boats already in the list.
            data.itemList.Add(new DataBoat { name = boatName, prefab = boat, nameBoat = boatName, description = description, cost = data.costRandomBuy });
        }
        var day = Engine.Prefab("DayStage");
        day.AddComponent<DayStage>().skyDay = new Material { name = "skyDay" };
        var nightStage = Engine.Prefab("NightStage");
        nightStage.AddComponent<NightStage>().skyNight = new Material { name = "skyNight" };
        var rainbowStage = Engine.Prefab("RainbowStage");
        var rainbow = rainbowStage.AddComponent<RainbowStage>();
        rainbow.skyGeneral = new Material { name = "skyRainbow" };
        // Five evenly spaced keys run red, yellow, green, blue and back to red, so the colours at
        // 0 and 1 are equal and the gradient has no seam if read in a loop.
        rainbow.gradient = new Gradient
        {
            colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(1, 1, 0), 0.25f), new GradientColorKey(new Color(0, 1, 0), 0.5f), new GradientColorKey(new Color(0, 0, 1), 0.75f), new GradientColorKey(new Color(1, 0, 0), 1) },
        };
        // The order of adding gives the indices day 0, night 1, rainbow 2; messageRequirements is
        // only a string, and nothing in this method enforces it.
        data.stageList.Add(new DataStage { name = "day", prefab = day, nameStage = "day", messageRequirements = "always open" });
        data.stageList.Add(new DataStage { name = "night", prefab = nightStage, nameStage = "night", messageRequirements = "unlock all boats" });
        data.stageList.Add(new DataStage { name = "rainbow", prefab = rainbowStage, nameStage = "rainbow", messageRequirements = "reach a distance record of 80" });

        // The other prefabs.
        var chunk = Engine.Prefab("Chunk");
        // Kinematic, so the physics engine leaves the tile's position to code and collisions do
        // not push it.
        chunk.AddComponent<Rigidbody>().isKinematic = true;
        chunk.AddComponent<PoolObj>();
        chunk.AddComponent<Renderer>().sharedMaterial = new Material { name = "tile" };
        chunk.AddComponent<ResizeTilingTileTexture>().transformScaler = chunk.transform;
        var scoreText = Engine.Prefab("ScoreText");
        var scoreScript = scoreText.AddComponent<ScoreTextScript>();
        scoreScript.cg = scoreText.AddComponent<CanvasGroup>();
        // cg must be set by hand, since CanvasGroup is not a type Fill handles; Fill then gives
        // each other empty widget field its own child.
        Fill(scoreScript);
        var perfectMatch = Engine.Prefab("PerfectMatch");
        perfectMatch.AddComponent<ParticleSystem>();
        var newRecord = Engine.Prefab("NewRecord");
        newRecord.AddComponent<ParticleSystem>();
        var chest = Engine.Prefab("Chest");
        chest.AddComponent<Animator>();
        chest.AddComponent<AudioSource>();
        var chestEffects = chest.AddComponent<ChestShopEffects>();
        chestEffects.woosh = Clip("woosh");
        chestEffects.openChest = Clip("openChest");
        var stageItem = Engine.Prefab("StageItem");
        // toolTip and txtToolTip are skipped so Fill does not make them siblings; the next two
        // lines build them by hand with txtToolTip nested under toolTip.
        var itemUI = Fill(stageItem.AddComponent<StageItemUI>(), nameof(StageItemUI.toolTip), nameof(StageItemUI.txtToolTip));
        itemUI.toolTip = Child(stageItem, "toolTip");
        itemUI.txtToolTip = Child(itemUI.toolTip, "txtToolTip").AddComponent<Text>();

        // The scene, in an order in which each Start finds what it reads.
        Fill(new GameObject("LanguageSetterManager").AddComponent<LanguageSetterManager>());
        new GameObject("DataContainer").AddComponent<DataContainer>().listBoats = data;
        new GameObject("SaveManager").AddComponent<SaveManager>();
        var pooler = new GameObject("ObjectPooler").AddComponent<NewObjectPoolerScript>();
        pooler.chunck = chunk;
        pooler.pooledChunck = new List<GameObject>();
        new GameObject("ToastMessage").AddComponent<ToastMessage>();
        new GameObject("ModalDialog").AddComponent<ModalDialog>();
        var light = new GameObject("DirectionalLight");
        light.AddComponent<Light>();

        var menu = new GameObject("Menu").AddComponent<Menu>();
        var title = NewPage<Page>("TitlePage", menu);
        var game = NewPage<Page>("GamePage", menu);
        // Fill runs only on these five page types; the plain Page objects and SettingsPage are not
        // filled and get their controls from the buttons, switches and managers added below.
        var end = Fill(NewPage<EndGamePage>("EndGamePage", menu));
        var popup = Fill(NewPage<PopUpPage>("PopUpPage", menu));
        var message = Fill(NewPage<MessagePopUpPage>("MessagePopUpPage", menu));
        var loading = Fill(NewPage<LoadingPage>("LoadingPage", menu));
        var unlock = Fill(NewPage<UnlockPage>("UnlockPage", menu));
        var tutorialPage = Fill(NewPage<TutorialPage>("TutorialPage", menu));
        var shopPage = NewPage<Page>("ShopPage", menu);
        var settingsPage = NewPage<DisableButtonPage>("SettingsPage", menu);
        var stagesPage = NewPage<Page>("StagesPage", menu);
        menu.initPage = title;
        var bar = Child(loading.gameObject, "LoadingBar");
        var barFilled = bar.AddComponent<PBFilled>();
        barFilled.proggresBar = bar.AddComponent<ProgressBar>();
        barFilled.barAnimatior = bar.AddComponent<Animator>();

        var gameManager = new GameObject("GameSceneManager").AddComponent<GameSceneManager>();
        gameManager.txtScore = Child(game.gameObject, "txtScore").AddComponent<Text>();
        gameManager.txtRecordScore = Child(title.gameObject, "txtRecordScore").AddComponent<Text>();
        gameManager.popup = popup;
        gameManager.titlePage = title;
        gameManager.endPage = end;
        gameManager.menu = menu;

        var stages = stagesPage.gameObject.AddComponent<StagesManager>();
        stages.prefabStageUI = stageItem;
        stages.directionalLight = light.transform;
        // currentStage is skipped, so it stays empty instead of being given a new child, even if
        // its type is one Fill would fill.
        Fill(stages, nameof(StagesManager.currentStage));

        var shop = shopPage.gameObject.AddComponent<ShopManager>();
        shop.menu = menu;
        shop.prefabChest = chest;
        shop.popup = popup;
        shop.messagePopUp = message;
        shop.unlockPage = unlock;
        // -1 matches the value that the title's Shop button passes to EnableShop.
        shop.currentIndexScroll = -1;
        // Fill has to run before the next four lines: next, back, btnBuy and btnSelect are not set
        // before it, and the listener calls would hit null without it.
        Fill(shop);
        shop.next.onClick.AddListener(shop.NextBoat);
        shop.back.onClick.AddListener(shop.BackBoat);
        shop.btnBuy.AddComponent<Button>().onClick.AddListener(shop.Buy);
        shop.btnSelect.AddComponent<Button>().onClick.AddListener(shop.SelectCurrentBoat);
        NewButton(shopPage, "CloseShop", () => { shop.DisableShop(); menu.ShowBackPage(); });
        NewButton(shopPage, "AddPoints", shop.OpenPopUpAddPoints);

        var settings = settingsPage.gameObject.AddComponent<SettingsManager>();
        settings.switchBloom = NewSwitch(settingsPage, "switchBloom", settings.SetBloom);
        settings.switchMotionBlur = NewSwitch(settingsPage, "switchMotionBlur", settings.SetMotionBlur);
        settings.switchVibration = NewSwitch(settingsPage, "switchVibration", settings.SetVibration);
        settings.masterMixer = new AudioMixer { name = "MasterMixer" };
        Fill(settings);
        // Each toggle turns the other off and picks its own angle: switching toggleAngle2 on sets
        // toggleAngle1 off and calls SetAngulationCamera(1), while toggleAngle1 picks 0.
        AngleToggle(settings, settings.toggleAngle1, settings.toggleAngle2, 0);
        AngleToggle(settings, settings.toggleAngle2, settings.toggleAngle1, 1);
        settings.sliderMaster.onValueChanged.AddListener(settings.SetMasterVolume);
        settings.sliderMusic.onValueChanged.AddListener(settings.SetMusicVolume);
        settings.sliderEffects.onValueChanged.AddListener(settings.SetEffectsVolume);
        // Saved in the page's btn field and made non-interactable, so it does nothing until
        // interactable turns true; until then Program.Click reports that it cannot click it.
        settingsPage.btn = NewButton(settingsPage, "SaveSettings", () => { settings.SaveSettings(); menu.ShowBackPage(); });
        settingsPage.btn.interactable = false;

        var cameraRig = new GameObject("CameraRig");
        // The rig starts at (30, 20, -30), the same position as the first entry of
        // listOffsetAngolationCamera.
        cameraRig.transform.position = new Vector3(30, 20, -30);
        var mainCamera = Child(cameraRig, "MainCamera");
        mainCamera.AddComponent<Camera>();
        var globalAudio = mainCamera.AddComponent<AudioSource>();
        var follow = cameraRig.AddComponent<CameraFollow>();
        // CameraFollow is given the rig's transform as transformPos and the camera child's as
        // transformRot, so position and rotation sit on two different objects.
        follow.transformPos = cameraRig.transform;
        follow.transformRot = mainCamera.transform;
        var effects = mainCamera.AddComponent<CameraEffectsManager>();
        effects.cameraFollow = follow;
        effects.profile = new PostProcessingProfile { name = "PostProcessingProfile" };
        // Two camera set-ups: the first matches the rig's start above; the second sits straight
        // behind, 25 up, pitched 35 degrees down with no yaw.
        effects.listOffsetAngolationCamera = new[]
        {
            new AngolationCamera { pos = new Vector3(30, 20, -30), rot = new Vector3(16.8f, -45, 0) },
            new AngolationCamera { pos = new Vector3(0, 25, -30), rot = new Vector3(35, 0, 0) },
        };

        var stackObject = new GameObject("StackController");
        stackObject.AddComponent<AudioSource>();
        var stack = stackObject.AddComponent<StackController>();
        stack.prefabPerfectMatch = perfectMatch;
        stack.prefabNewRecord = newRecord;
        stack.prefabScoreText = scoreText;
        stack.powerup = Clip("powerup");
        stack.lose = Clip("lose");
        stack.cutTile = Clip("cutTile");
        stack.newrecord = Clip("newrecord");
        stack.globalAudioSource = globalAudio;
        stack.cameraFollow = follow;

        var ads = new GameObject("AdsManager").AddComponent<AdsManager>();
        ads.menu = menu;
        ads.loadingPage = loading;

        var tutorial = new GameObject("TutorialManager").AddComponent<TutorialManager>();
        tutorial.tutorialPage = tutorialPage;
        tutorial.listSteps = new[]
        {
            new Step { message = "welcome to", sprite = new Sprite { name = "step1" } },
            new Step { message = "tap to stop the tile over the last one", sprite = new Sprite { name = "step2" }, tapIcon = true },
            new Step { message = "if the tile misses, the boat sinks", sprite = new Sprite { name = "step3" }, wrongIcon = true },
        };

        // The page is shown before its manager starts: Play adds the game page and then calls
        // StartGame; Shop and Settings do the same with their managers.
        NewButton(title, "Play", () => { menu.AddAndShowPage(game); gameManager.StartGame(); });
        NewButton(title, "Shop", () => { menu.AddAndShowPage(shopPage); shop.EnableShop(-1); });
        NewButton(title, "Settings", () => { menu.AddAndShowPage(settingsPage); settings.ShowSettings(); });
        NewButton(title, "Stages", () => menu.AddAndShowPage(stagesPage));
        NewButton(stagesPage, "CloseStages", () => { stages.ResetDefaultStage(); menu.ShowBackPage(); });
        NewButton(title, "Tutorial", tutorial.OpenTutorialPage);
        NewButton(end, "Continue", gameManager.ResetGame);
        // The listener is left null here because it needs the LaunchURL component, which can only
        // be added once the button's object exists; the same holds for Modal below.
        var rate = NewButton(title, "Rate", null);
        var url = rate.gameObject.AddComponent<LaunchURL>();
        url.URL = "market://details?id=com.example.game";
        rate.onClick.AddListener(url.urlLinkOrWeb);
        var modal = NewButton(title, "Modal", null);
        modal.onClick.AddListener(modal.gameObject.AddComponent<ModalByScript>().DisplayModal);

        // The scenery and effects.
        new GameObject("Sky").AddComponent<RotationSky>().speed = 2;
        var sea = new GameObject("Sea");
        sea.transform.position = new Vector3(0, -1, 0);
        sea.AddComponent<Renderer>().sharedMaterial = new Material { name = "sea" };
        sea.AddComponent<ScrollOffsetSecondaryAlbedoShader>();
        // A thin, very long collider under the sea plane: 1000 across, 1 high, 100000 along z.
        sea.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 100000);
        Child(sea, "Waves").AddComponent<Waves>().enabled = false;
        var particleCamera = new GameObject("ParticleCamera").AddComponent<Camera>();
        var touch = new GameObject("TouchParticles").AddComponent<FollowPointer>();
        touch.camParticle = particleCamera;
        touch.particleTrail = Child(touch.gameObject, "Trail").AddComponent<ParticleSystem>();
        touch.particleClick = Child(touch.gameObject, "Click").AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// worldPositionStays is false, so the new object, made at the origin, keeps a zero local
    /// position and ends up exactly at its parent's position.
    /// </summary>
    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>A page: an Animator, then the page script and its menu.</summary>
    static T NewPage<T>(string name, Menu menu) where T : Page
    {
        // The Animator goes on first; Program.Shown reads its integer parameter Action to tell
        // whether a page is shown.
        var go = new GameObject(name);
        go.AddComponent<Animator>();
        var page = go.AddComponent<T>();
        // menu is set by reflection: GetField finds only a public field of that name, and the ?.
        // skips the call when T has none, leaving menu unset.
        page.GetType().GetField("menu")?.SetValue(page, menu);
        return page;
    }

    static Button NewButton(Component page, string name, UnityAction onClick)
    {
        var button = Child(page.gameObject, name).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static SwitchAnim NewSwitch(Component page, string name, UnityAction<bool> onValueChanged)
    {
        var control = Child(page.gameObject, name).AddComponent<SwitchAnim>();
        control.onValueChanged.AddListener(onValueChanged);
        return control;
    }

    /// <summary>Two toggles in one group: switching one on switches the other off and picks its angle.</summary>
    static void AngleToggle(SettingsManager settings, Toggle toggle, Toggle other, int angle) =>
        toggle.onValueChanged.AddListener(on =>
        {
            // Switching off does nothing, so setting other.isOn to false below does not loop back
            // through the other toggle's listener as a second angle change.
            if (!on) return;
            other.isOn = false;
            settings.SetAngulationCamera(angle);
        });

    /// <summary>Fills each still-empty public widget field with a new child named after the field.</summary>
    static T Fill<T>(T script, params string[] skip) where T : Component
    {
        // GetFields with Public and Instance also returns public fields inherited from base
        // classes, so inherited widget fields are filled too.
        foreach (var field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (!widgetTypes.Contains(field.FieldType) || field.GetValue(script) != null || skip.Contains(field.Name) || field.IsDefined(typeof(HideInInspector))) continue;
            var child = Child(script.gameObject, field.Name);
            field.SetValue(script, field.FieldType == typeof(GameObject) ? child : field.FieldType == typeof(Transform) ? child.transform : child.AddComponent(field.FieldType));
        }
        return script;
    }
}
