// Example host: does Unity's part — builds the boot scene, the congratulation scene and the demo levels the scripts expect.
using System.IO;
using BralaDor.Actions;
using BralaDor.Controllers;
using BralaDor.Targets;
using BralaDor.UI;
using BralaDor.Utils;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds every scene of the demo in code. Boot clears the host, registers one builder delegate per
/// scene name and loads the boot scene. BuildBoot creates the long-lived controllers, the gun, the
/// cameras and the whole GUI, while each level builder lays out a ground, a SceneSettings object
/// and its targets. All objects come from the small builders at the end, so names, parents and
/// local positions follow one pattern throughout.
/// </summary>
public static class DemoScenes
{
    public const string BootScene = "Boot";
    public const string CongratulationScene = "Congratulation";

    /// <summary>
    /// Entry point for a run. Pass null to leave EngineHost.PersistentDataPath as EngineHost.Reset
    /// leaves it; pass a path to have that folder created and used.
    /// </summary>
    public static void Boot(string persistentDataPath = null)
    {
        // Reset runs first so that registering scenes and setting the data path both act on a
        // fresh host.
        EngineHost.Reset();
        if (persistentDataPath != null)
        {
            // Directory.CreateDirectory also creates any missing parent folders and does nothing
            // if the folder already exists, so a repeated Boot with the same path still works.
            Directory.CreateDirectory(persistentDataPath);
            EngineHost.PersistentDataPath = persistentDataPath;
        }
        // Scenes must be registered before LoadScene, because the boot scene is looked up by name
        // through the delegates registered here.
        Register();
        EngineHost.LoadScene(BootScene);
    }

    public static void Register()
    {
        EngineHost.RegisterScene(BootScene, BuildBoot);
        EngineHost.RegisterScene(CongratulationScene, BuildCongratulation);
        EngineHost.RegisterScene("Level1-1", BuildLevel11);
        EngineHost.RegisterScene("Level1-2", BuildLevel12);
        EngineHost.RegisterScene("Level2-1", BuildLevel21);
    }

    // ---------- boot scene: controllers, gun, cameras, GUI

    static void BuildBoot()
    {
        // The mixer's two exposed volumes start at 0, the top of the -80..0 range that
        // VolumeSlider gives the settings sliders.
        AudioMixer mixer = ScriptableObject.CreateInstance<AudioMixer>();
        mixer.SetFloat("musicVolume", 0f);
        mixer.SetFloat("fxVolume", 0f);

        // The two AudioSources sit on child objects of the SoundController, one for music and one
        // for effects.
        SoundController sound = new GameObject("SoundController").AddComponent<SoundController>();
        sound.MusicPlayer = Obj("MusicPlayer", sound.transform, Vector3.zero).AddComponent<AudioSource>();
        sound.SoundFxPlayer = Obj("SoundFxPlayer", sound.transform, Vector3.zero).AddComponent<AudioSource>();
        sound.IntroMusic = Clip("IntroMusic");
        sound.MenuMusic = Clip("MenuMusic");
        sound.CongratulationMusic = Clip("CongratulationMusic");
        // Two level tracks are given in MusicList.
        sound.MusicList = new[] { Clip("LevelMusic1"), Clip("LevelMusic2") };
        sound.ButtonClickSound = Clip("ButtonClick");

        // One GameController object carries all the game-wide controllers as components.
        GameObject main = new GameObject("GameController");
        main.AddComponent<Lang>().concreteLanguage = SystemLanguage.English;
        // Two locations: "Green Valley" takes 3 as starsToComplete and holds two levels; "Stone
        // Fort" takes 2 and holds one level.
        main.AddComponent<LevelController>().locations = new[]
        {
            Location("Green Valley", 3, "Level1-1", "Level1-2"),
            Location("Stone Fort", 2, "Level2-1")
        };
        main.AddComponent<GameResultsController>();
        // The three rate values are day counts handed to GameSettingsController and are used
        // unchanged.
        GameSettingsController settings = main.AddComponent<GameSettingsController>();
        settings.gameSiteURL = "https://example.com/";
        settings.gameGooglePlayURL = "https://play.google.com/store/apps/details?id=";
        settings.rateFirstDays = 0;
        settings.rateLaterDays = 3;
        settings.rateNoDays = 30;
        main.AddComponent<GPGSController>().reconnectTime = 5;
        main.AddComponent<AdsController>();
        main.AddComponent<AnalyticsController>();
        // The gun controller is added to the same object as GameController; its gun model is
        // created as a separate root object below.
        GameController game = main.AddComponent<GameController>();
        GunController gun = main.AddComponent<GunController>();
        // These fields link GameController to the mixer made above and to the congratulation scene
        // by name.
        game.mainMixer = mixer;
        game.sceneCongratulationName = CongratulationScene;
        game.scoreHitDuration = 1f;
        game.delayBeforeResults = 2f;
        game.delayBeforeQuit = 1f;

        // The gun stands behind the level scenes and looks along -z (GunController.Reset turns it to y -180).
        gun.gun = Obj("Gun", null, new Vector3(0, 5, 25));
        gun.gun.transform.rotation = Quaternion.Euler(0, -180, 0);
        gun.gun.AddComponent<AudioSource>();
        // The barrel sits 0.5 above the gun's origin. With the gun at (0, 5, 25), that puts the
        // barrel at world (0, 5.5, 25).
        gun.barrel = Obj("Barrel", gun.gun.transform, new Vector3(0, 0.5f, 0));
        gun.barrel.AddComponent<AudioSource>();
        // The visible tube is a 0.3 by 0.3 by 2 cube centred 0.5 forward of the barrel, so it
        // reaches from -0.5 to 1.5 along the barrel's local z.
        Block("BarrelTube", gun.barrel.transform, new Vector3(0, 0, 0.5f), new Vector3(0.3f, 0.3f, 2f));
        // The muzzle point lies 1.5 along the barrel's local z, which is the tube's front end.
        // Because the gun is turned -180 about y, local +z points along world -z, so the point
        // starts at world (0, 5.5, 23.5).
        gun.gunpoit = Obj("GunPoint", gun.barrel.transform, new Vector3(0, 0, 1.5f)).transform;
        // The bullet is a 0.3 sphere with the "bullet" tag, a Rigidbody and a BulletController,
        // and it is passed to EngineHost.MakePrefab as the object the gun fires.
        gun.bullet = Block("Bullet", null, Vector3.zero, Vector3.one * 0.3f, PrimitiveType.Sphere);
        gun.bullet.tag = "bullet";
        gun.bullet.AddComponent<Rigidbody>();
        gun.bullet.AddComponent<BulletController>();
        EngineHost.MakePrefab(gun.bullet);
        // The chained assignments give the vertical and horizontal directions the same range of 5
        // to 30.
        gun.minVelocityV = gun.minVelocityH = 5;
        gun.maxVelocityV = gun.maxVelocityH = 30;
        gun.maxAngleVU = 45;
        gun.maxAngleH = 40;
        gun.bulletForce = 30;
        gun.reloadTime = 1;
        gun.soundGunMove = Clip("GunMove");
        gun.soundGunMoveStop = Clip("GunMoveStop");
        gun.soundGunFire = Clip("GunFire");

        // Every camera except the gun camera is a child of the "Cameras" root at the origin, so
        // their local positions are also their world positions.
        CameraController cameras = new GameObject("Cameras").AddComponent<CameraController>();
        // Parenting the gun camera to the barrel makes it follow the barrel. Local (0, 0.8, -3) on
        // the turned barrel is world (0, 6.3, 28), a little behind and above the muzzle. Cam sets
        // a world rotation, so this camera starts out facing -z like the barrel.
        cameras.gunCamera = Cam("GunCamera", gun.barrel.transform, new Vector3(0, 0.8f, -3f), Quaternion.Euler(0, -180, 0));
        // The bullet and zoom cameras both start at (0, 6, 28), next to the gun camera, and face
        // -z.
        cameras.bulletCamera = Cam("BulletCamera", cameras.transform, new Vector3(0, 6, 28), Quaternion.Euler(0, -180, 0));
        // The look direction is the negated position, so from (0, 11, 35) the preview camera looks
        // straight at the world origin, the centre of each level's ground.
        cameras.previewCamera = Cam("PreviewCamera", cameras.transform, new Vector3(0, 11, 35), Quaternion.LookRotation(new Vector3(0, -11, -35)));
        cameras.zoomCamera = Cam("ZoomCamera", cameras.transform, new Vector3(0, 6, 28), Quaternion.Euler(0, -180, 0));
        // These stop points are world positions at the origin-placed root: the bullet camera's is
        // at (0, 2, -8), past the middle of the ground, and the zoom camera's is at (0, 5, 12),
        // between the gun and the middle.
        cameras.bulletCameraStopPoint = Obj("BulletCameraStopPoint", cameras.transform, new Vector3(0, 2, -8)).transform;
        cameras.zoomCameraStopPoint = Obj("ZoomCameraStopPoint", cameras.transform, new Vector3(0, 5, 12)).transform;
        // A procedural skybox material is created from the built-in shader as the camera
        // controller's default.
        cameras.defaultSkyboxMaterial = new Material(Shader.Find("Skybox/Procedural"));
        // The PreviewController sits on the preview camera and is given that same camera object as
        // its cam.
        PreviewController preview = cameras.previewCamera.gameObject.AddComponent<PreviewController>();
        preview.cam = cameras.previewCamera.gameObject;
        preview.rotateAutoVelocity = 10;
        preview.rotateHorisontallVelocity = 60;
        preview.rotateVerticalVelocity = 30;
        preview.zoomVelocity = 10;
        preview.minVAngel = 5;
        preview.maxVAngel = 60;
        preview.useUnscaledTime = true;

        // This point lies 60 units behind the ground's centre along -z and 10 units below it.
        game.SceneOutPoint = Obj("SceneOutPoint", null, new Vector3(0, -10, -60));
        // The out trigger is a flat 200 by 1 by 200 trigger box at y -15. The level ground spans y
        // -1 to 0, so the box sits well below it and is much wider than the 30 by 60 ground.
        game.SceneOutTrigger = Obj("SceneOutTrigger", null, new Vector3(0, -15, 0));
        BoxCollider outTrigger = game.SceneOutTrigger.AddComponent<BoxCollider>();
        outTrigger.isTrigger = true;
        outTrigger.size = new Vector3(200, 1, 200);
        game.SceneOutTrigger.AddComponent<ObjectDestructor>();

        // The GUI is built last, because its buttons bind to methods of the game, gun, camera and
        // sound objects created above.
        BuildGui(game, gun, cameras, sound);
    }

    /// <summary>
    /// Builds a "Canvas" root with two children: "GUI", which holds every screen as an inactive
    /// Panel, and "Effects". Buttons are wired straight to GameController methods. Most of them
    /// also get the shared click sound, added after the game handler so it runs second.
    /// </summary>
    static void BuildGui(GameController game, GunController gun, CameraController cameras, SoundController sound)
    {
        // The click sound is captured once as a UnityAction and passed to Btn as an extra
        // listener.
        UnityAction click = sound.PlayButtonClick;
        GameObject canvasObject = Ui("Canvas", null);
        Canvas canvas = canvasObject.AddComponent<Canvas>();
        Transform gui = Ui("GUI", canvasObject.transform).transform;
        game.guiRoot = gui.gameObject;
        game.guiEffects = Ui("Effects", canvasObject.transform);

        // The score-hit popup is built at the root, outside the canvas, and deactivated before it
        // is handed to MakePrefab. GameController keeps what MakePrefab returns.
        GameObject scoreHit = Ui("ScoreHit", null);
        scoreHit.AddComponent<Image>();
        scoreHit.AddComponent<ScoreHitVisualizer>().textPoints = Label(scoreHit.transform, "ScoreHitPoints", "0");
        scoreHit.SetActive(false);
        game.scoreHitPrefab = EngineHost.MakePrefab(scoreHit);

        // Intro: a carousel of three pages that opens the menu after the last one.
        Transform intro = Panel(gui, "Intro");
        Label(intro, "IntroTitle", "BralaDor");
        GameObject pages = Ui("IntroPages", intro);
        Label(pages.transform, "IntroPage1", "Aim the gun with the arrows");
        Label(pages.transform, "IntroPage2", "Fire to hit the enemies");
        Label(pages.transform, "IntroPage3", "Clear every level to win");
        GameObject pager = Ui("IntroPager", intro);
        Label(pager.transform, "IntroPagerDot", "");
        // A ScrollRect goes on the intro object next to the carousel. The carousel is given the
        // page holder, the pager and the canvas, with a 2 second pause and a 0.5 second
        // transition.
        intro.gameObject.AddComponent<ScrollRect>();
        PageCarouselSlider carousel = intro.gameObject.AddComponent<PageCarouselSlider>();
        carousel.pages = pages;
        carousel.pager = pager;
        carousel.pauseTime = 2f;
        carousel.transitionTime = 0.5f;
        carousel.canvas = canvas;

        Transform menu = Panel(gui, "Menu");
        Label(menu, "MenuTitle", "Main menu");
        // Each menu button calls a GameController screen method first and then plays the click.
        Btn(menu, "ButtonLocations", "Play", game.ShowLocations, click);
        Btn(menu, "ButtonSettings", "Settings", game.ShowSettings, click);
        Btn(menu, "ButtonInfo", "Info", game.ShowInfo, click);
        Btn(menu, "ButtonGooglePlay", "Google Play", game.ShowGooglePlay, click);
        Btn(menu, "ButtonExit", "Exit", game.ShowExit, click);

        Transform locations = Panel(gui, "Locations");
        Label(locations, "LocationsTitle", "Locations");
        // PanelLocations receives an empty "LocationList" container and a location button prefab,
        // and itemName "Location".
        PanelLocations panelLocations = locations.gameObject.AddComponent<PanelLocations>();
        panelLocations.panel = Ui("LocationList", locations);
        panelLocations.prefab = LocationButtonPrefab();
        panelLocations.itemName = "Location";
        Btn(locations, "ButtonLocationsBack", "Back", game.ShowMenu, click);

        // The Levels screen mirrors Locations, but keeps its title and star texts so PanelLevels
        // can fill them in. Its Back button returns to the location list, not to the menu.
        Transform levels = Panel(gui, "Levels");
        PanelLevels panelLevels = levels.gameObject.AddComponent<PanelLevels>();
        panelLevels.textTitle = Label(levels, "LevelsTitle", "Levels");
        Label(levels, "LevelsStarsLabel", "Stars");
        panelLevels.textStars = Label(levels, "LevelsStars", "0");
        Label(levels, "LevelsStarsNeededLabel", "Stars needed");
        panelLevels.textStarsNeeded = Label(levels, "LevelsStarsNeeded", "0");
        panelLevels.panel = Ui("LevelList", levels);
        panelLevels.prefab = LevelButtonPrefab();
        panelLevels.itemName = "Level";
        Btn(levels, "ButtonLevelsBack", "Back", game.ShowLocations, click);

        // The loading screen is just a panel with one fixed text.
        Label(Panel(gui, "Load"), "LoadText", "Loading...");

        BuildPreview(gui, click);
        BuildHud(gui, game, gun, cameras, click);

        Transform pause = Panel(gui, "Pause");
        Label(pause, "PauseTitle", "Pause");
        Btn(pause, "ButtonResume", "Resume", game.Resume, click);
        Btn(pause, "ButtonRestart", "Restart", game.RestartLevel, click);
        // ShowLevels takes an int, so a lambda passes -1. The results screen's Levels button does
        // the same.
        Btn(pause, "ButtonPauseLevels", "Levels", () => game.ShowLevels(-1), click);

        BuildResults(gui, game, click);

        // The location-over and game-over dialogs are built the same way: three empty texts and a
        // Next button bound to the dialog's own GoNext.
        Transform locationOver = Panel(gui, "LocationOver");
        DialogLocationOver dialogLocationOver = locationOver.gameObject.AddComponent<DialogLocationOver>();
        dialogLocationOver.textStr1 = Label(locationOver, "LocationOverText1", "");
        dialogLocationOver.textStr2 = Label(locationOver, "LocationOverText2", "");
        dialogLocationOver.textStr3 = Label(locationOver, "LocationOverText3", "");
        Btn(locationOver, "ButtonLocationOverNext", "Next", dialogLocationOver.GoNext, click);

        Transform gameOver = Panel(gui, "GameOver");
        DialogGameOver dialogGameOver = gameOver.gameObject.AddComponent<DialogGameOver>();
        dialogGameOver.textStr1 = Label(gameOver, "GameOverText1", "");
        dialogGameOver.textStr2 = Label(gameOver, "GameOverText2", "");
        dialogGameOver.textStr3 = Label(gameOver, "GameOverText3", "");
        Btn(gameOver, "ButtonGameOverNext", "Next", dialogGameOver.GoNext, click);

        Label(Panel(gui, "Quit"), "QuitText", "Goodbye!");

        // The modal dialogs are built after every other screen, so they come last among the GUI's
        // children.
        BuildDialogs(gui, click);
    }

    /// <summary>
    /// Builds the level preview screen and its info marker prefab. Toggles and rows hang under
    /// "PreviewTargets", which becomes the dialog's targetsRoot.
    /// </summary>
    static void BuildPreview(Transform gui, UnityAction click)
    {
        Transform previewPanel = Panel(gui, "Preview");
        DialogLevelPreview preview = previewPanel.gameObject.AddComponent<DialogLevelPreview>();
        Transform targets = Ui("PreviewTargets", previewPanel).transform;
        preview.targetsRoot = targets.gameObject;
        // Each Row returns its container object and hands back its value text through out, so one
        // call fills two fields of the dialog.
        preview.objectAimCounter = Row(targets, "PreviewAims", "Enemies", out preview.textAimCounter);
        preview.objectPointLimit = Row(targets, "PreviewScoreLimit", "Score limit", out preview.textPointLimit);
        preview.objectTimeLimit = Row(targets, "PreviewTimeLimit", "Time limit", out preview.textTimeLimit);
        preview.objectBulletLimit = Row(targets, "PreviewBulletLimit", "Bullets", out preview.textBulletLimit);
        // For the three-star row only the value text is kept; the container is not stored.
        Row(targets, "PreviewThreeStars", "Points for three stars", out preview.textThreeStarPoints);
        preview.previewScreen = Ui("PreviewScreen", previewPanel);
        Label(preview.previewScreen.transform, "PreviewHint", "Look around the level");
        // No listener is added here, and the button's own text is then found below so
        // DialogLevelPreview can change it.
        preview.buttonPreview = Btn(previewPanel, "ButtonPreview", "Preview");
        // Passing true lets GetComponentInChildren search inactive children too. The only Text
        // under a Btn is its "Label" child.
        preview.textButtonPreview = preview.buttonPreview.GetComponentInChildren<Text>(true);
        // Every toggle shares one callback that ignores the new value and has the dialog refresh
        // what it shows.
        UnityAction<bool> vision = on => preview.SetInfoPanelsVision();
        // Tgl turns each toggle on before adding this listener, so building the toggles does not
        // call SetInfoPanelsVision.
        preview.toggleAims = Tgl(targets, "ToggleAims", "Enemies", vision);
        preview.toggleTargets0 = Tgl(targets, "ToggleDanger", "Danger", vision);
        preview.toggleTargets1 = Tgl(targets, "ToggleTargets", "Targets", vision);
        preview.toggleTargets2 = Tgl(targets, "ToggleTargets30", "Targets 30+", vision);
        preview.toggleTargets3 = Tgl(targets, "ToggleTargets50", "Targets 50+", vision);
        preview.togglePoints = Tgl(targets, "TogglePoints", "Points", vision);
        Btn(previewPanel, "ButtonSkipPreview", "Start", preview.SkipPreview, click);

        // The marker is a root UI object with an InfoPanel that has icon and points texts. It is
        // handed to MakePrefab as the template for markers the preview shows.
        GameObject marker = Ui("InfoMarker", null);
        InfoPanel info = marker.AddComponent<InfoPanel>();
        info.textIcon = Label(marker.transform, "MarkerIcon", "");
        info.textPoints = Label(marker.transform, "MarkerPoints", "");
        preview.showInfoPrefab = EngineHost.MakePrefab(marker);
    }

    /// <summary>
    /// Builds the in-game HUD. Counters that can be hidden are built as Rows, so GameController
    /// gets both the container and its value text.
    /// </summary>
    static void BuildHud(Transform gui, GameController game, GunController gun, CameraController cameras, UnityAction click)
    {
        Transform hud = Panel(gui, "Game");
        Label(hud, "AimsLabel", "Enemies");
        game.textAimCounter = Label(hud, "AimCounter", "0");
        game.uiBulletCounter = Row(hud, "BulletCounter", "Bullets", out game.textBulletCounter);
        game.uiTimer = Row(hud, "Timer", "Time", out game.textTime);
        Label(hud, "ScoreLabel", "Score");
        game.textScore = Label(hud, "Score", "0");
        game.uiLimitScore = Row(hud, "LimitScore", "Score limit", out game.textLimitScore);
        // The score and reload bars are bare Slider components on UI objects.
        game.sliderScoreProgress = Ui("ScoreProgress", hud).AddComponent<Slider>();
        Label(hud, "ComboLabel", "Combo");
        game.textCombo = Label(hud, "Combo", "0");
        // The reload slider is a child of "Reload", so GameController can show or hide the whole
        // reload group through uiReloadProgress.
        game.uiReloadProgress = Ui("Reload", hud);
        Label(game.uiReloadProgress.transform, "ReloadLabel", "Reload");
        game.sliderReloadProgress = Ui("ReloadProgress", game.uiReloadProgress.transform).AddComponent<Slider>();

        // A click holds a direction button for half a second (HoldButton); the arrow keys hold it as long as they are down.
        foreach (string direction in new[] { "Up", "Down", "Left", "Right" })
        {
            // No click sound is passed for the direction, fire and zoom buttons.
            Button button = Btn(hud, "Button" + direction, direction);
            HoldButton hold = button.gameObject.AddComponent<HoldButton>();
            // The lower-case direction ("up", "down", "left", "right") is what HoldButton receives
            // as gunButton; "Left" gives "left".
            hold.gunButton = direction.ToLowerInvariant();
            button.onClick.AddListener(hold.Click);
        }
        // Fire calls GunController.ButtonFire directly.
        Btn(hud, "ButtonFire", "Fire", gun.ButtonFire);
        // A single Zoom button toggles between the two states: it zooms out when the zoom camera
        // is active and zooms in otherwise.
        Btn(hud, "ButtonZoom", "Zoom", () =>
        {
            if (cameras.isZoomCamera())
            {
                cameras.ZoomGunCameraOut();
            }
            else
            {
                cameras.ZoomGunCameraIn();
            }
        });
        Btn(hud, "ButtonPause", "Pause", game.Pause, click);
    }

    /// <summary>
    /// Builds the level results screen. Its content hangs under "ResultsRoot", while the preview
    /// control and the buttons are direct children of the panel.
    /// </summary>
    static void BuildResults(Transform gui, GameController game, UnityAction click)
    {
        Transform panel = Panel(gui, "LevelResults");
        DialogLevelComplete results = panel.gameObject.AddComponent<DialogLevelComplete>();
        results.resultsRoot = Ui("ResultsRoot", panel);
        Transform root = results.resultsRoot.transform;
        results.textTitle = Label(root, "ResultTitle", "");
        results.textLevelName = Label(root, "ResultLevel", "");
        results.textLevelResults = Label(root, "ResultText", "");
        results.objectStars = Ui("ResultStars", root);
        // This loop makes three star labels, "ResultStar1" to "ResultStar3".
        for (int i = 1; i <= 3; i++)
        {
            Label(results.objectStars.transform, "ResultStar" + i, "*");
        }
        results.objectAllDestryed = Label(root, "ResultAllDestroyed", "All destroyed").gameObject;
        results.resultDetailRoot = Ui("ResultDetails", root);
        // The detail row is built at the root with three texts and handed to MakePrefab as the
        // template for result rows.
        GameObject row = Ui("ResultRow", null);
        ResultDetailItem item = row.AddComponent<ResultDetailItem>();
        item.textTitle = Label(row.transform, "RowTitle", "");
        item.textIcon = Label(row.transform, "RowIcon", "");
        item.textResult = Label(row.transform, "RowResult", "");
        results.resultDetailPrefab = EngineHost.MakePrefab(row);
        results.previewControl = Ui("ResultPreviewControl", panel);
        Label(results.previewControl.transform, "ResultPreviewHint", "Look around the level");
        // The results Preview button, like the one in the preview dialog, gets no listener here.
        results.buttonPreview = Btn(panel, "ButtonResultPreview", "Preview");
        results.textButtonPreview = results.buttonPreview.GetComponentInChildren<Text>(true);
        // Next is kept as a field as well as wired, so DialogLevelComplete can reach that button.
        results.buttonNextLevel = Btn(panel, "ButtonNextLevel", "Next", game.NextLevel, click);
        Btn(panel, "ButtonResultRestart", "Restart", game.RestartLevel, click);
        Btn(panel, "ButtonResultLevels", "Levels", () => game.ShowLevels(-1), click);
    }

    /// <summary>
    /// Builds the modal dialogs. Buttons stored as butOk or butCancel get no listener here, while
    /// the other buttons are bound to their dialog's methods together with the click sound.
    /// </summary>
    static void BuildDialogs(Transform gui, UnityAction click)
    {
        // ModalDialog.Start wires butOk and butCancel itself.
        Transform rate = Panel(gui, "DialogRate");
        DialogRate dialogRate = rate.gameObject.AddComponent<DialogRate>();
        Label(rate, "RateTitle", "Do you like the game?");
        Label(rate, "RateText", "Please rate it on Google Play");
        // The three rate buttons map to DialogRate.Rate, Later and No.
        Btn(rate, "ButtonRate", "Rate", dialogRate.Rate, click);
        Btn(rate, "ButtonRateLater", "Later", dialogRate.Later, click);
        Btn(rate, "ButtonRateNo", "No", dialogRate.No, click);

        Transform settingsPanel = Panel(gui, "DialogSettings");
        DialogSettings settings = settingsPanel.gameObject.AddComponent<DialogSettings>();
        Label(settingsPanel, "SettingsTitle", "Settings");
        GameObject sound = Ui("PanelSound", settingsPanel);
        // The sound controls sit in a CanvasGroup that starts interactable.
        settings.panelSound = sound.AddComponent<CanvasGroup>();
        settings.panelSound.interactable = true;
        // Each VolumeSlider call makes a labelled slider and hands back its Min and Max buttons
        // through out.
        settings.musicSlider = VolumeSlider(sound.transform, "Music", out settings.musicButtonMin, out settings.musicButtonMax);
        settings.fxSlider = VolumeSlider(sound.transform, "Effects", out settings.fxButtonMin, out settings.fxButtonMax);
        // OK and Cancel are only stored here.
        settings.butOk = Btn(settingsPanel, "ButtonSettingsOk", "OK");
        settings.butCancel = Btn(settingsPanel, "ButtonSettingsCancel", "Cancel");

        Transform infoPanel = Panel(gui, "DialogInfo");
        DialogInfo info = infoPanel.gameObject.AddComponent<DialogInfo>();
        Label(infoPanel, "InfoTitle", "BralaDor");
        Label(infoPanel, "InfoText", "A physics shooting game");
        // The site and store buttons call DialogInfo methods.
        Btn(infoPanel, "ButtonSite", "Website", info.GoToSiteURL, click);
        Btn(infoPanel, "ButtonStore", "Store page", info.GoToGooglePlayPage, click);
        info.butOk = Btn(infoPanel, "ButtonInfoOk", "OK");

        Transform googlePlay = Panel(gui, "DialogGooglePlay");
        DialogGooglePlay dialogGooglePlay = googlePlay.gameObject.AddComponent<DialogGooglePlay>();
        Label(googlePlay, "GooglePlayTitle", "Google Play Games");
        // Connect is wired to OnConnectClick and also kept as butConnect.
        dialogGooglePlay.butConnect = Btn(googlePlay, "ButtonConnect", "Connect", dialogGooglePlay.OnConnectClick, click);
        Btn(googlePlay, "ButtonAchievements", "Achievements", dialogGooglePlay.OnAchievementsClick, click);
        Btn(googlePlay, "ButtonLeaderboards", "Leaderboards", dialogGooglePlay.OnLeaderbordsClick, click);
        dialogGooglePlay.butOk = Btn(googlePlay, "ButtonGooglePlayOk", "OK");

        Transform exit = Panel(gui, "DialogExit");
        DialogExit dialogExit = exit.gameObject.AddComponent<DialogExit>();
        Label(exit, "ExitText", "Do you want to quit?");
        dialogExit.butOk = Btn(exit, "ButtonExitOk", "Yes");
        dialogExit.butCancel = Btn(exit, "ButtonExitCancel", "No");

        // The message box has a background image and a dialog image. Its icon, title, message and
        // OK button sit inside the dialog, not on the panel.
        Transform messagePanel = Panel(gui, "DialogMessageBox");
        DialogMessageBox message = messagePanel.gameObject.AddComponent<DialogMessageBox>();
        message.background = Ui("MessageBackground", messagePanel);
        message.background.AddComponent<Image>();
        message.dialog = Ui("MessageDialog", messagePanel);
        message.dialog.AddComponent<Image>();
        message.textIcon = Label(message.dialog.transform, "MessageIcon", "");
        message.textTitle = Label(message.dialog.transform, "MessageTitle", "");
        message.textMessage = Label(message.dialog.transform, "MessageText", "");
        message.butOk = Btn(message.dialog.transform, "ButtonMessageOk", "OK");
    }

    /// <summary>
    /// Builds the template for one entry in the location list. The button's onClick goes to
    /// ButtonLocation.OnClick, and the lock, logo, star texts and all-destroyed marks are stored as
    /// fields.
    /// </summary>
    static GameObject LocationButtonPrefab()
    {
        GameObject go = Ui("LocationButton", null);
        go.AddComponent<Image>();
        ButtonLocation location = go.AddComponent<ButtonLocation>();
        // The Button is added to the same object as the ButtonLocation, and its click is bound
        // right away.
        location.button = go.AddComponent<Button>();
        location.button.onClick.AddListener(location.OnClick);
        location.textTitle = Label(go.transform, "LocationTitle", "");
        // Only the GameObject of these labels is stored.
        location.objectLock = Label(go.transform, "LocationLock", "Locked").gameObject;
        location.objectLogo = Ui("LocationLogo", go.transform);
        location.objectLogo.AddComponent<Image>();
        location.objectStars = Ui("LocationStars", go.transform);
        Transform stars = location.objectStars.transform;
        Label(stars, "LocationStarsLabel", "Stars");
        location.textStars = Label(stars, "LocationStarsEarned", "0");
        Label(stars, "LocationStarsNeededLabel", "Stars needed");
        location.textStarsNeeded = Label(stars, "LocationStarsNeeded", "0");
        Label(stars, "LocationStarsTotalLabel", "Stars in all");
        location.textStarsTotal = Label(stars, "LocationStarsTotal", "0");
        location.objectAllDestroyed = Label(go.transform, "LocationAllDestroyed", "All destroyed").gameObject;
        // Its return value is what PanelLocations receives as prefab.
        return EngineHost.MakePrefab(go);
    }

    /// <summary>
    /// Builds the template for one entry in the level list, in the same way but with three star
    /// labels in place of the star counts.
    /// </summary>
    static GameObject LevelButtonPrefab()
    {
        GameObject go = Ui("LevelButton", null);
        go.AddComponent<Image>();
        ButtonLevel level = go.AddComponent<ButtonLevel>();
        level.button = go.AddComponent<Button>();
        level.button.onClick.AddListener(level.OnClick);
        // The title starts as "0".
        level.textTitle = Label(go.transform, "LevelTitle", "0");
        level.objectLock = Label(go.transform, "LevelLock", "Locked").gameObject;
        level.objectStars = Ui("LevelStars", go.transform);
        for (int i = 1; i <= 3; i++)
        {
            Label(level.objectStars.transform, "LevelStar" + i, "*");
        }
        level.objectAllDestroyed = Label(go.transform, "LevelAllDestroyed", "All destroyed").gameObject;
        return EngineHost.MakePrefab(go);
    }

    // ---------- congratulation scene and demo levels

    static void BuildCongratulation()
    {
        // The congratulation scene is only a 4 by 10 by 4 monument on a 10 by 1 by 10 podium, both
        // at z 40.
        Block("Monument", null, new Vector3(0, 5, 40), new Vector3(4, 10, 4));
        Block("Podium", null, new Vector3(0, 0.5f, 40), new Vector3(10, 1, 10));
    }

    // Location 1, level 1: a bullet limit; two aims (one breaks into parts), a civilian, a combo ring, a bomb beside a crate.
    static void BuildLevel11()
    {
        // Only maxBullets is nonzero here: 5 bullets, with time and score left at 0.
        Transform scene = Level(0, 5, 0);
        // Enemy1 breaks into parts and also gets an AudioSource holding the "Explosion" clip.
        Aim(Parts("Enemy1", scene, new Vector3(-3, 1, 0)), 10, true).gameObject.AddComponent<AudioSource>().clip = Clip("Explosion");
        Aim(Block("Enemy2", scene, new Vector3(3, 1, 0), new Vector3(1, 2, 1)), 10, false);
        // The civilian scores -10 and is not an aim.
        Destructible(Block("Civilian", scene, new Vector3(0, 1, -2), new Vector3(1, 2, 1)), -10, false);
        // The ring is a sphere flattened to 2 by 2 by 0.2. Its collider is made a trigger and it
        // gets a TargetCombo with combo 1.
        GameObject ring = Block("ComboRing", scene, new Vector3(0, 4, 10), new Vector3(2, 2, 0.2f), PrimitiveType.Sphere);
        ring.GetComponent<Collider>().isTrigger = true;
        ring.AddComponent<TargetCombo>().combo = 1;
        // The bomb's radius of 4 reaches the crate 2 units away at (8, 1, -2).
        TargetHelperBomb bomb = Block("Bomb1", scene, new Vector3(6, 0.5f, -2), Vector3.one, PrimitiveType.Sphere).AddComponent<TargetHelperBomb>();
        bomb.explosionRadius = 4;
        bomb.explosionForce = 10;
        bomb.explosionForceDecreaseByRadius = true;
        // The crate scores 5 and breaks into parts.
        Destructible(Parts("Crate1", scene, new Vector3(8, 1, -2)), 5, true);
    }

    // Location 1, level 2: a time limit; aims, a hostage, a generator of aims, and correctors and helpers that act on the bullet.
    static void BuildLevel12()
    {
        // Only maxTime is nonzero here: 90, with bullets and score left at 0.
        Transform scene = Level(90, 0, 0);
        Aim(Block("Enemy3", scene, new Vector3(-4, 1, -2), new Vector3(1, 2, 1)), 10, false);
        Aim(Parts("Enemy4", scene, new Vector3(4, 1, -6)), 10, true);
        Destructible(Block("Hostage", scene, new Vector3(0, 1, -4), new Vector3(1, 2, 1)), -10, false);

        // The generated enemy is built at the root, outside "scene", with a 15-point destructible,
        // and it is handed to MakePrefab.
        GameObject generated = Block("GeneratedEnemy", null, Vector3.zero, new Vector3(1, 2, 1));
        Destructible(generated, 15, false);
        EngineHost.MakePrefab(generated);
        // The generator spawns that object at two points, 4 units apart at z -8. Because
        // objectsIsAim is true, the objects it makes count as aims.
        TargetGenerator generator = Block("Generator1", scene, new Vector3(0, 0.5f, 3), Vector3.one).AddComponent<TargetGenerator>();
        generator.objectsForGeneration = new[] { generated };
        generator.spawnPoints = new[] { Obj("SpawnPoint1", scene, new Vector3(-2, 1, -8)), Obj("SpawnPoint2", scene, new Vector3(2, 1, -8)) };
        generator.objectsIsAim = true;

        // The jumper is a flat 2 by 0.5 by 2 pad with an upward impulse of 10.
        TargetCorrectorImpulse jumper = Block("Jumper", scene, new Vector3(-6, 0.25f, 5), new Vector3(2, 0.5f, 2)).AddComponent<TargetCorrectorImpulse>();
        jumper.direction = Vector3.up;
        jumper.force = 10;
        // The magnet is an empty object with a radius 3 trigger sphere. Its force point is its own
        // transform.
        GameObject magnetObject = Obj("Magnet", scene, new Vector3(6, 3, 4));
        magnetObject.AddComponent<SphereCollider>().isTrigger = true;
        // GetComponent returns the SphereCollider added just above, so both settings go to the
        // same collider.
        magnetObject.GetComponent<SphereCollider>().radius = 3;
        TargetCorrectorForce magnet = magnetObject.AddComponent<TargetCorrectorForce>();
        magnet.force = 20;
        magnet.forcePoint = magnetObject.transform;
        magnet.forceZoneMaterial = new Material(Shader.Find("Standard"));
        Block("Velcro", scene, new Vector3(-8, 2, -4), new Vector3(2, 2, 0.5f)).AddComponent<TargetVelcro>();
        // TeleportIn is a thin trigger block at (8, 2, 0). It is linked to the empty TeleportOut
        // at (-8, 4, -8), on the opposite side of the level.
        GameObject teleportIn = Block("TeleportIn", scene, new Vector3(8, 2, 0), new Vector3(2, 2, 0.2f));
        teleportIn.GetComponent<Collider>().isTrigger = true;
        teleportIn.AddComponent<TargetHelperTeleport>().linked = Obj("TeleportOut", scene, new Vector3(-8, 4, -8));
        // The lift button moves the separate "Lift" platform on Y, with value 2, velocity 1, a
        // maxMoveCount of 2 and isLoopBack set.
        TargetHelperTransporter lift = Block("LiftButton", scene, new Vector3(10, 0.5f, -6), new Vector3(0.5f, 0.5f, 0.5f)).AddComponent<TargetHelperTransporter>();
        lift.objectToMove = Block("Lift", scene, new Vector3(10, 0, -10), new Vector3(3, 0.5f, 3));
        lift.type = TargetHelperTransporter.Type.Y;
        lift.value = 2;
        lift.velocity = 1;
        lift.maxMoveCount = 2;
        lift.isLoopBack = true;
    }

    // Location 2, level 1: a score limit; aims, a tower a ram can break (it stops at the wall), a timer bomb, a car on waypoints with a switch, a lamp on a joint, a collider ring.
    static void BuildLevel21()
    {
        // Only maxTotalScore is nonzero here: 30.
        Transform scene = Level(0, 0, 30);
        // Enemy5 uses sphere colliders for its broken parts.
        Aim(Parts("Enemy5", scene, new Vector3(-3, 1, 0)), 10, true).destructivePartColliderType = DestructivePartColliderType.Sphere;
        Aim(Block("Enemy6", scene, new Vector3(3, 1, 0), new Vector3(1, 2, 1)), 10, false);
        // The tower is tagged "target", and the wall and ground are tagged "target_static".
        GameObject tower = Parts("Tower", scene, new Vector3(0, 1, -8));
        tower.tag = "target";
        Destructible(tower, 10, true);
        // Starting at z 4 and moving along -z, the ram meets the tower (z -8.5 to -7.5) and then
        // the wall face at z -10.75.
        TargetHelperDestructor ram = Block("Ram", scene, new Vector3(0, 0.5f, 4), Vector3.one).AddComponent<TargetHelperDestructor>();
        ram.direction = Vector3.back;
        ram.velocity = 2;
        ram.type = TargetHelperDestructor.Type.Destruction;
        Block("Wall", scene, new Vector3(0, 1, -11), new Vector3(6, 2, 0.5f)).tag = "target_static";

        // The time bomb has an AudioSource for its four sounds and a maxTime of 45. Its timer text
        // sits on a child object one unit above it.
        GameObject timeBomb = Block("TimeBomb", scene, new Vector3(6, 0.5f, -3), Vector3.one);
        timeBomb.AddComponent<AudioSource>();
        TargetAntiObjectTimer timer = timeBomb.AddComponent<TargetAntiObjectTimer>();
        timer.maxTime = 45;
        timer.explosionRadius = 4;
        timer.explosionForce = 10;
        timer.txtTimer = Label(Obj("TimeBombDisplay", timeBomb.transform, Vector3.up).transform, "TimeBombTimer", "");
        timer.soundTimer = Clip("TimerTick");
        timer.soundPreAction = Clip("TimerWarning");
        timer.soundAction = Clip("TimerExplosion");
        timer.soundStop = Clip("TimerStop");

        // The car starts at Waypoint2 and drives to and fro between z 4 and z -4 along x -8.
        GameObject car = Block("Car", scene, new Vector3(-8, 0.5f, -4), new Vector3(2, 1, 1));
        MoveNavigationAgent agent = car.AddComponent<MoveNavigationAgent>();
        agent.speed = 2;
        agent.waypoints = new[] { Obj("Waypoint1", scene, new Vector3(-8, 0.5f, 4)).transform, Obj("Waypoint2", scene, new Vector3(-8, 0.5f, -4)).transform };
        // The car also gets a TargetAcceleratedCar whose score text sits one unit above it.
        TargetAcceleratedCar accelerated = car.AddComponent<TargetAcceleratedCar>();
        accelerated.score = 5;
        accelerated.speedToAdd = 1;
        accelerated.maxSpeed = 5;
        accelerated.scoreToAdd = 5;
        accelerated.resetWhenSpeedMax = true;
        accelerated.txtScore = Label(Obj("CarDisplay", car.transform, Vector3.up).transform, "CarScore", "");
        // The speed gate sits at z 0, halfway along the car's route, and is a trigger tagged
        // "switch".
        GameObject gate = Block("SpeedGate", scene, new Vector3(-8, 1, 0), new Vector3(3, 2, 0.2f));
        gate.tag = "switch";
        gate.GetComponent<Collider>().isTrigger = true;
        // Switch1 triggers the car.
        TargetScriptActivator activator = Block("Switch1", scene, new Vector3(-5, 0.5f, 6), new Vector3(0.5f, 1, 0.5f)).AddComponent<TargetScriptActivator>();
        activator.action = ActivatorAction.Trigger;
        activator.scriptGameObject = car;
        activator.scriptName = "MoveNavigationAgent";

        // The hook is a kinematic body 2 units above the lamp.
        GameObject hook = Obj("LampHook", scene, new Vector3(8, 6, -6));
        hook.AddComponent<Rigidbody>().isKinematic = true;
        // The lamp is a 0.6 sphere, also kinematic.
        GameObject lamp = Block("Lamp", scene, new Vector3(8, 4, -6), Vector3.one * 0.6f, PrimitiveType.Sphere);
        lamp.AddComponent<Rigidbody>().isKinematic = true;
        // The hinge joint connects the lamp to the hook's Rigidbody.
        Joint joint = lamp.AddComponent<HingeJoint>();
        joint.connectedBody = hook.GetComponent<Rigidbody>();
        JointVisualizer rope = lamp.AddComponent<JointVisualizer>();
        rope.joint = joint;
        // The JointVisualizer is given the joint and a knot object at the scene origin.
        rope.knot = Obj("LampKnot", scene, Vector3.zero).transform;

        // The wheel is a GroupCollider with 6 colliders on a radius of 2, centred at (0, 3, -12),
        // just past the wall.
        GroupCollider wheel = Obj("Wheel", scene, new Vector3(0, 3, -12)).AddComponent<GroupCollider>();
        wheel.number = 6;
        wheel.radius = 2;
        // GenerateColliderObjects is called before PlaceColliders, so the colliders exist before
        // they are placed.
        wheel.GenerateColliderObjects();
        wheel.PlaceColliders();
    }

    /// <summary>
    /// Creates the per-level settings and the "scene" root that every target of the level is
    /// parented to. Each demo level sets just one of the three limits.
    /// </summary>
    static Transform Level(float maxTime, int maxBullets, int maxTotalScore)
    {
        // SceneSettings is a separate root object, not a child of "scene".
        SceneSettings settings = new GameObject("SceneSettings").AddComponent<SceneSettings>();
        settings.maxTime = maxTime;
        settings.maxBullets = maxBullets;
        settings.maxTotalScore = maxTotalScore;
        // The root sits at the origin, so every local position given to a level's targets is also
        // its world position.
        Transform scene = new GameObject("scene").transform;
        // The ground is a 30 by 1 by 60 block centred at y -0.5. Its top is at y 0 and it spans x
        // -15 to 15 and z -30 to 30, which takes in the gun at z 25.
        Block("Ground", scene, new Vector3(0, -0.5f, 0), new Vector3(30, 1, 60)).tag = "target_static";
        // Empty points widen the scene bounds (GameController encapsulates child positions): up to the gun's height and beyond.
        Obj("BoundsTop", scene, new Vector3(0, 20, 0));
        return scene;
    }

    /// <summary>
    /// Every target from this helper has deleteAfterDestroy set to true and a destructiveForce of
    /// 5. Only score and isDestructive vary per call.
    /// </summary>
    static TargetDestructibleObject Destructible(GameObject go, int score, bool destructive)
    {
        TargetDestructibleObject target = go.AddComponent<TargetDestructibleObject>();
        target.score = score;
        target.isDestructive = destructive;
        target.deleteAfterDestroy = true;
        target.destructiveForce = 5;
        return target;
    }

    static TargetDestructibleObject Aim(GameObject go, int score, bool destructive)
    {
        TargetDestructibleObject target = Destructible(go, score, destructive);
        // Aim is Destructible plus isAim, so enemies and other targets share every other setting.
        target.isAim = true;
        return target;
    }

    // An empty object with a collider and two cube parts, for targets that break apart.
    static GameObject Parts(string name, Transform parent, Vector3 position)
    {
        // The parent's 1 by 2 by 1 box covers exactly the two unit cubes below, which sit at y
        // -0.5 and 0.5 and together span y -1 to 1.
        GameObject go = Obj(name, parent, position);
        go.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        Block(name + "Top", go.transform, new Vector3(0, 0.5f, 0), Vector3.one);
        Block(name + "Bottom", go.transform, new Vector3(0, -0.5f, 0), Vector3.one);
        return go;
    }

    // ---------- small builders

    static GameObject Obj(string name, Transform parent, Vector3 localPosition)
    {
        // SetParent runs before localPosition is set, so the position always ends up relative to
        // the parent; with a null parent it is a world position.
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject Block(string name, Transform parent, Vector3 localPosition, Vector3 scale, PrimitiveType type = PrimitiveType.Cube)
    {
        // CreatePrimitive adds a mesh and a matching collider, which the level builders use for
        // triggers and physics.
        GameObject go = GameObject.CreatePrimitive(type);
        go.name = name;
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        // The scale is set as localScale, so a block under a scaled parent is scaled a second
        // time.
        go.transform.localScale = scale;
        return go;
    }

    /// <summary>
    /// The rotation is set in world space after parenting, so it does not depend on the parent's
    /// rotation at build time. A Skybox is added with each camera.
    /// </summary>
    static Camera Cam(string name, Transform parent, Vector3 localPosition, Quaternion rotation)
    {
        GameObject go = Obj(name, parent, localPosition);
        go.transform.rotation = rotation;
        go.AddComponent<Skybox>();
        return go.AddComponent<Camera>();
    }

    static AudioClip Clip(string name)
    {
        // 4410 samples at 44100 Hz on one channel make a 0.1 second clip, created without
        // streaming.
        return AudioClip.Create(name, 4410, 1, 44100, false);
    }

    /// <summary>
    /// Creates a Location asset in memory. The level names are taken in the order given, and those
    /// names are what Register maps to builders.
    /// </summary>
    static Location Location(string title, int starsToComplete, params string[] levels)
    {
        Location location = ScriptableObject.CreateInstance<Location>();
        location.title = title;
        location.starsToComplete = starsToComplete;
        location.levels = levels;
        return location;
    }

    static GameObject Ui(string name, Transform parent)
    {
        // Passing typeof(RectTransform) to the constructor gives the object a RectTransform from
        // the start, so every UI element can lay itself out inside its parent.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        return go;
    }

    // A screen under the GUI root: inactive until the game switches to it.
    static Transform Panel(Transform gui, string name)
    {
        // A Panel is made inactive right after it is created.
        GameObject go = Ui(name, gui);
        go.SetActive(false);
        return go.transform;
    }

    static Text Label(Transform parent, string name, string text)
    {
        // Labels are plain Text components; a label for "Score" with text "0" becomes an object
        // named "Score".
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    // An object holding a fixed label and a value text.
    static GameObject Row(Transform parent, string name, string label, out Text value)
    {
        // Child names come from the row name: "Timer" gives "TimerLabel" and "TimerValue", and the
        // value starts at "0".
        GameObject go = Ui(name, parent);
        Label(go.transform, name + "Label", label);
        value = Label(go.transform, name + "Value", "0");
        return go;
    }

    /// <summary>
    /// Every button gets an Image, a Button and a child Text named "Label".
    /// </summary>
    static Button Btn(Transform parent, string name, string label, params UnityAction[] onClick)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        Label(go.transform, "Label", label);
        // Listeners are added in the order passed, so a game handler given before the click sound
        // runs before it. With no actions, the button is left for its owner to wire.
        foreach (UnityAction action in onClick)
        {
            button.onClick.AddListener(action);
        }
        return button;
    }

    static Toggle Tgl(Transform parent, string name, string label, UnityAction<bool> onChange)
    {
        GameObject go = Ui(name, parent);
        Toggle toggle = go.AddComponent<Toggle>();
        // isOn is set before the listener is added, so this first change calls nothing.
        toggle.isOn = true;
        toggle.onValueChanged.AddListener(onChange);
        Label(go.transform, "Label", label);
        return toggle;
    }

    // A mixer volume in decibels (-80..0) with a text showing it and min/max buttons.
    static Slider VolumeSlider(Transform parent, string name, out Button min, out Button max)
    {
        // For name "Music" this makes "MusicLabel", "MusicSlider" with a "MusicValue" text, and
        // the buttons "ButtonMusicMin" and "ButtonMusicMax". The two buttons come back through out
        // without listeners.
        Label(parent, name + "Label", name);
        Slider slider = Ui(name + "Slider", parent).AddComponent<Slider>();
        // The -80 to 0 range matches the 0 value BuildBoot gives both mixer volumes.
        slider.minValue = -80;
        slider.maxValue = 0;
        // SliderWithText is added on the slider object and given the value text, which is a child
        // of the slider.
        slider.gameObject.AddComponent<SliderWithText>().text = Label(slider.transform, name + "Value", "0");
        min = Btn(parent, "Button" + name + "Min", "Min");
        max = Btn(parent, "Button" + name + "Max", "Max");
        return slider;
    }
}
