// Scene 1 "MafiaCity", the UI half: the canvas with UserInterface, its three screens (title, garage, game) and panels.
using UnityEngine;
using UnityEngine.UI;
using EVP;

public static partial class Scenes
{
    /// <summary>
    /// Lambdas below such as () =&gt; ui.backToPanel() read this field at click time. Method groups
    /// such as ui.ExitGame bind the instance when the button is built.
    /// </summary>
    static UserInterface ui;

    /// <summary>
    /// Runs last in BuildCity, because it reads garageRoom, garageCars, buses, camCtrl, camTarget,
    /// traffic, weather and gameContainer.
    /// </summary>
    static void BuildUi()
    {
        var canvas = Obj("Canvas", null, typeof(Canvas), typeof(CanvasScaler), typeof(AudioListener));
        ui = canvas.AddComponent<UserInterface>();
        // An empty flag sprite list.
        ui.flags = new Sprite[0];
        ui.defaultScreen = ScreenName.Titlescreen;
        var c = canvas.transform;
        var title = BuildTitle(c);
        var garage = BuildGarage(c);
        var game = BuildGame(c);
        // Order in this array is title, garage, game. show reports the last active one.
        ui.screenObjects = new[] { title, garage, game };
        foreach (var s in ui.screenObjects) s.SetActive(false);   // UserInterface shows the saved screen

        var store = Panel("StorePanel", c).AddComponent<StorePanel>();
        Btn("Back", store.transform, () => ui.backToPanel());
        // The table clones the StoreItem template built below.
        var table = Add<UIDynamicTable>("DiamondsTable", store.transform);
        var item = Obj("StoreItem", table.transform, typeof(Image), typeof(Button));
        var isb = item.AddComponent<ItemButtonStore>();
        isb.currencyLabel = Label("Amount", item.transform);
        isb.localPriceLabel = Label("Price", item.transform);
        isb.icon = Obj("Icon", item.transform, typeof(Image)).AddComponent<ImageArray>();
        isb.icon.image = isb.icon.GetComponent<Image>();
        // Five icon sprites for the item's ImageArray.
        isb.icon.sprites = new[] { Spr("VideoWaitIcon"), Spr("VideoIcon"), Spr("PackIcon2"), Spr("PackIcon3"), Spr("PackIcon4") };
        table.element = item;
        store.buttonsDiamondsTable = table;
        store.removeAdsLabel = Label("RemoveAds", store.transform, "Any purchase removes ads").gameObject;
        // A method group bound to this store instance now.
        Btn("RestorePurchases", store.transform, store.resetTransactions);
        Coins("StoreCoins", store.transform);
        ui.storePanel = store.gameObject;

        var exit = Panel("ExitPanel", c);
        Label("ExitText", exit.transform, "Exit the game?");
        // Bound now; ui was assigned above, so it is not null.
        Btn("Yes", exit.transform, ui.ExitGame);
        Btn("No", exit.transform, () => ui.backToPanel());
        ui.exitPanel = exit;

        var tr = Panel("TransactionPanel", c);
        var tog = tr.AddComponent<CustomToggleElements>();
        var ok = Label("PurchaseSuccess", tr.transform, "Purchase complete").gameObject;
        var failed = Obj("PurchaseFailed", tr.transform);
        Label("PurchaseFailedText", failed.transform, "Purchase failed");
        var pf = failed.AddComponent<PurchaseFailed>();
        Btn("Cancel", failed.transform, pf.clickCancel);
        Btn("Close", tr.transform, () => ui.backToPanel());
        // Each outcome shows one object: the success label or the failed group with its Cancel
        // button.
        tog.success = new[] { ok };
        tog.failure = new[] { failed };
        ui.transactionCompletePanel = tr;

        var reward = Panel("RewardPanel", c);
        Label("RewardText", reward.transform, "Reward received");
        Btn("Close", reward.transform, () => ui.backToPanel());
        ui.rewardCompletePanel = reward;

        // Built with Obj, not Panel, so the fade never appears in the panel list and starts
        // hidden.
        var fade = Obj("Transition", c, typeof(Image));
        var ta = fade.AddComponent<TransitionAnim>();
        ta.image = fade.GetComponent<Image>();
        fade.SetActive(false);
        ui.transitionPanel = ta;
    }

    static CurrencyPanel Coins(string name, Transform parent)
    {
        var t = Label(name, parent);
        // The CurrencyPanel sits on its own Text object and writes to that label.
        var cp = t.gameObject.AddComponent<CurrencyPanel>();
        cp.coinsLabel = t;
        return cp;
    }

    static GameObject BuildTitle(Transform c)
    {
        var screen = Obj("TitleScreen", c);
        var ts = screen.AddComponent<Titlescreen>();
        // The menu is the only panel created active; the others are opened with goToPanel.
        var menu = Panel("MenuPanel", screen.transform, true);
        ts.menuPanel = menu;
        var m = menu.transform;

        // Career level select: four maps, eight level buttons built by UIDynamicTable (Level_0 .. Level_7).
        var career = Panel("CareerLevelSelect", screen.transform);
        var ls = career.AddComponent<LevelSelect>();
        Btn("Back", career.transform, () => ui.backToPanel());
        ls.mapsObject = Obj("Maps", career.transform);
        // Every map gets the same four sprites; only the index differs.
        ls.mapsTable = Arr(4, i =>
        {
            var map = Obj("Map" + (i + 1), ls.mapsObject.transform, typeof(Image));
            var ms = map.AddComponent<MapSprite>();
            ms.title = Label("Map" + (i + 1) + "Title", map.transform, "Map " + (i + 1));
            ms.map = map.AddComponent<ImageArray>();
            ms.map.image = map.GetComponent<Image>();
            ms.map.sprites = Arr(4, k => Spr("MapImage" + (k + 1)));
            ms.map.index = i;   // each map shows its own image, as the scene holds it
            return map;
        });
        ls.levelsObject = Obj("Levels", career.transform);
        var lt = Add<UIDynamicTable>("LevelsTable", ls.levelsObject.transform);
        // The template the table copies for each level button.
        var lb = Obj("Level", lt.transform, typeof(Image), typeof(Button)).AddComponent<LevelButton>();
        lb.levelIndex = Label("LevelNumber", lb.transform);
        lb.completed = Obj("Completed", lb.transform, typeof(Image));
        lb.locked = Obj("Locked", lb.transform, typeof(Image));
        lb.unlockButton = Obj("UnlockVideo", lb.transform, typeof(Image));
        lt.element = lb.gameObject;
        // Eight copies, matching the 8 levels per pack built in BuildLevels.
        lt.number = 8;
        ls.levelsTable = lt;
        ls.nextMapButton = Btn("NextMap", career.transform);
        ls.previousMapButton = Btn("PreviousMap", career.transform);

        var arcade = Panel("ArcadeLevelSelect", screen.transform);
        var als = arcade.AddComponent<ArcadeLevelSelect>();
        Btn("Back", arcade.transform, () => ui.backToPanel());
        als.downTown = Btn("Downtown", arcade.transform);
        als.urban = Btn("Urban", arcade.transform);
        als.country = Btn("Country", arcade.transform);
        als.industrial = Btn("Industrial", arcade.transform);
        // Only the arcade panel is stored on UserInterface; the career panel is reached through
        // the Career button.
        ui.levelSelect = arcade;

        var settings = Panel("SettingsPanel", screen.transform);
        var st = settings.AddComponent<Settings>();
        Btn("Back", settings.transform, () => ui.backToPanel());
        st.musicToggle = Tgl("MusicToggle", settings.transform);
        st.soundToggle = Tgl("SoundToggle", settings.transform);
        st.positionToggles = new[] { Tgl("SteerLeft", settings.transform), Tgl("SteerRight", settings.transform) };
        // The two position toggles form a group: switching one on switches the other off; the one on stays on.
        for (int i = 0; i < 2; i++)
        {
            // me and other are declared inside the loop, so each listener keeps its own pair.
            // Turning SteerLeft on sets SteerRight off; SteerRight's listener then sees SteerLeft
            // on and does nothing. Turning SteerLeft off while SteerRight is already off switches
            // it back on.
            Toggle me = st.positionToggles[i], other = st.positionToggles[1 - i];
            me.onValueChanged.AddPersistentListener(v => { if (v) other.isOn = false; else if (!other.isOn) me.isOn = true; });
        }
        var slider = Obj("Sensitivity", settings.transform, typeof(Image)).AddComponent<Slider>();
        // Set before the listener is added, so this starting value does not reach
        // updateSensitivity.
        slider.value = 0.5f;
        slider.onValueChanged.AddPersistentListener(st.updateSensitivity);
        Btn("ResetProgress", settings.transform, st.resetProgress);

        // Listeners run in the order added: SetCareer first, then the career panel opens.
        Btn("Career", m, ts.SetCareer, () => ui.goToPanel(career));
        // Arcade only calls SetArcade; no panel is opened here.
        var ab = Btn("Arcade", m, ts.SetArcade).gameObject.AddComponent<ArcadeButtonScript>();
        ab.lockedStatus = Obj("ArcadeLocked", ab.transform, typeof(Image));
        ab.statusUpdate = Label("ArcadeStatus", ab.lockedStatus.transform);
        Btn("UnlockEverything", m, ts.UnlockEverything);
        Btn("Settings", m, () => ui.goToPanel(settings));
        Btn("Store", m, () => ui.goToPanel(ui.storePanel));
        var rg = Obj("RestartGame", m, typeof(Image), typeof(Button)).AddComponent<RestartGame>();
        // The restart listener is bound to the RestartGame component on the same object.
        rg.GetComponent<Button>().onClick.AddPersistentListener(rg.Restart);
        MoreGamesBtn("MoreGames", m);
        Coins("TitleCoins", m);
        return screen;
    }

    static GameObject BuildGarage(Transform c)
    {
        var screen = Obj("GarageScreen", c);
        var g = screen.AddComponent<Garage>();
        // Created inactive. Both menuPanel and panel point to this one object.
        var menu = Panel("GarageMenu", screen.transform);
        var m = menu.transform;
        // Back switches whole screens to the title, rather than stepping back a panel.
        Btn("Back", m, () => ui.changeScreen(ScreenName.Titlescreen));
        g.menuPanel = menu;
        g.panel = menu;
        g.garageObject = garageRoom;
        g.leftButton = Btn("CarLeft", m).gameObject;
        g.rightButton = Btn("CarRight", m).gameObject;
        g.leftColorButton = Btn("ColorLeft", m).gameObject;
        g.rightColorButton = Btn("ColorRight", m).gameObject;
        g.buyButton = Btn("BuyCar", m).gameObject;
        g.buyLabel = Label("CarPrice", g.buyButton.transform);
        g.buyColorButton = Btn("BuyColor", m).gameObject;
        g.buyColorLabel = Label("ColorPrice", g.buyColorButton.transform, "Buy colour");
        g.colorPriceText = Label("ColorPriceInfo", m);
        g.playButton = Btn("Play", m).gameObject;
        // Index-aligned: garageCars[i] is the preview of buses[i], whose controller stats are the
        // performance figures.
        g.carsArray = garageCars;
        g.performanceArray = buses;
        g.speedFill = Img("SpeedBar", m);
        // show lists these bars by object name, so nosFill appears as BrakeBar and handlingFill as
        // PowerBar.
        g.nosFill = Img("BrakeBar", m);
        g.handlingFill = Img("PowerBar", m);
        g.busCapacity = Label("Capacity", m);
        Obj("RotateCar", m, typeof(Image)).AddComponent<RotateCarButton1>();
        Coins("GarageCoins", m);
        return screen;
    }

    static GameObject BuildGame(Transform c)
    {
        var screen = Obj("GameScreen", c);
        var hud = screen.AddComponent<GameHud>();
        var cycles = screen.AddComponent<CameraCycles>();
        screen.AddComponent<PassengerManagement>();
        var notes = screen.AddComponent<NotificationHandler>();
        notes.redLights = new[] { 25, 25 };   // a red light costs 25 in career too
        var ctl = screen.AddComponent<GameController>();
        var s = screen.transform;
        // The camera cycler drives the controller built in BuildCity.
        cycles.cameraController = camCtrl;
        hud.garageObject = garageRoom;
        hud.gameContainer = gameContainer;
        hud.processTraffic = traffic;

        // The HUD panel starts active inside the inactive game screen.
        var hp = Panel("HudPanel", s, true);
        var h = hp.transform;
        hud.hudPanel = hp;
        // Four control sets (left/right side x steer type 0/1); GameController shows the one the settings pick.
        var sets = Arr(4, i => Obj(new[] { "LeftControls", "LeftWheelControls", "RightControls", "RightWheelControls" }[i], h));
        // Index 0 or 1 within each side picks the steer type: buttons or wheel.
        ctl.leftControls = new[] { sets[0], sets[1] };
        ctl.rightControls = new[] { sets[2], sets[3] };
        // throttleButtons[i] sits in sets[i]; the brake and steer arrays follow the same order.
        ctl.throttleButtons = Arr(4, i => Hold("Throttle", sets[i].transform));
        ctl.brakeButtons = Arr(4, i => Hold("Brake", sets[i].transform));
        ctl.leftSteerButtons = Arr(4, i => Hold("Left", sets[i].transform));
        ctl.rightSteerButtons = Arr(4, i => Hold("Right", sets[i].transform));
        // No NOS buttons are wired.
        ctl.nosButtons = new IsPressedButton[0];

        var board = Btn("Board", h, hud.BoardPassengers);
        board.gameObject.AddComponent<BoardButton>().text = Label("BoardLabel", board.transform, "Board");
        hud.boardButton = board;
        Btn("Respawn", h, hud.CarRespawn);
        Btn("ChangeCamera", h, cycles.ChangeCamera);
        // A lambda, so hud.pausePanel is read at click time. It is assigned further down, after
        // this button exists.
        Btn("Pause", h, () => ui.goToPanel(hud.pausePanel));
        var lights = Btn("Lights", h);
        // One listener per bus, so a click calls ToggleLights on all five buses, not only the
        // chosen one.
        foreach (var b in buses) lights.onClick.AddPersistentListener(b.GetComponent<BusControls>().ToggleLights);
        hud.speed = Label("Speed", h);
        hud.timeLabel = Label("Time", h);
        hud.needleIndicator = Img("Needle", h).gameObject;
        // The needle object is shared with the notification handler.
        notes.breakIndicator = hud.needleIndicator;

        var gs = Add<GameStatus>("GameStatus", h);
        hud.gameStatus = gs;
        // The HUD and the notification handler share one GameStatus.
        notes.gameStatus = gs;
        gs.radioButton = Btn("Radio", gs.transform, hud.ChangeMusic);
        gs.textObjects = new TextObjects();
        gs.textObjects.currency = Label("LevelMoney", gs.transform);
        gs.textObjects.statusReward = Label("StatusReward", gs.transform);
        gs.textObjects.passengersText = Label("Passengers", gs.transform);
        gs.textObjects.radioSprites = new[] { Spr("RadioOn"), Spr("RadioLast") };
        var mood = Add<PassegersArray>("Mood", gs.transform);
        // Mood images in order: Happy, Neutral, Mad.
        mood.images = new[] { Img("Happy", mood.transform).gameObject, Img("Neutral", mood.transform).gameObject, Img("Mad", mood.transform).gameObject };
        gs.textObjects.passengersImage = mood;

        var area = Obj("CameraArea", h, typeof(Image)).AddComponent<CameraRotateButton>();
        area.targetTransform = camTarget;
        area.cameraTransform = camCtrl.transform;
        // Vertical limits for the camera target, from 1 to 12.
        area.targetYLimit = new Vector2(1, 12);

        var mapGo = Obj("Minimap", h, typeof(RectTransform), typeof(MinimapPanel));
        mapGo.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
        var map = mapGo.AddComponent<NewMinimap>();
        // Eight map images as children of the minimap.
        map.mapBlips = Arr(8, i => Img("MapImage" + (i + 1), mapGo.transform).transform);
        // The station blip list starts empty; the two blip templates come from Blip.
        map.busStationBlips = new Transform[0];
        map.mainBlip = Blip("PlayerBlip");
        map.busStationBlip = Blip("StationBlip");

        var bar = Add<ParkingBar>("ParkingBar", h);
        bar.countDownObject = Obj("ParkingCountDown", bar.transform);
        bar.progressBar = Obj("ParkingProgress", bar.transform, typeof(Image)).AddComponent<Slider>();
        bar.timerLabel = Label("ParkingTimer", bar.transform);

        var done = Panel("CompletePanel", s);
        var cp = done.AddComponent<CompletePanel>();
        cp.reward = Label("WinReward", done.transform);
        cp.levelReward = Label("LevelReward", done.transform);
        // The win panel offers Next, Menu and Restart, all wired to the HUD.
        Btn("Next", done.transform, hud.clickContinueFromWin);
        Btn("Menu", done.transform, hud.levelClick);
        Btn("Restart", done.transform, hud.restartClick);
        hud.completePanel = done;

        var fail = Panel("FailPanel", s);
        var fp = fail.AddComponent<FailPanel>();
        fp.placeLabel = Label("FailText", fail.transform, "You lost too much money");
        // Continue on the fail panel is kept as nextLevel.
        fp.nextLevel = Btn("Continue", fail.transform, hud.clickContinueFromLose).gameObject;
        Btn("Restart", fail.transform, hud.restartClick);
        Btn("Menu", fail.transform, hud.levelClick);
        hud.failPanel = fail;

        var arc = Panel("ArcadeCompletePanel", s);
        arc.AddComponent<ArcadeCompletePanel>().status = Label("ArcadeResult", arc.transform);
        Btn("Menu", arc.transform, hud.levelClick);
        hud.arcadePanel = arc;

        var tut = Panel("TutorialPanel", s);
        var tp = tut.AddComponent<TutorialPanel>();
        Label("TutorialText", tut.transform, "Drive to the marked station, stop inside it and press Board.");
        // The tutorial's URL button is created here and handed to the tutorial panel.
        tp.moreGamesObject = MoreGamesBtn("TutorialMoreGames", tut.transform);
        Btn("OK", tut.transform, hud.endTutorial);
        hud.tutorialPanel = tut;

        var pause = Panel("PausePanel", s);
        pause.AddComponent<PausePanel>();
        Btn("Resume", pause.transform, () => ui.backToPanel());
        Btn("Restart", pause.transform, hud.restartClick);
        Btn("Menu", pause.transform, hud.levelClick);
        // Bound to the WeatherManager built in BuildWeather, which runs before BuildUi.
        Btn("Day", pause.transform, weather.Day);
        Btn("Night", pause.transform, weather.Night);
        Btn("Winter", pause.transform, weather.Winter);
        Btn("Spring", pause.transform, weather.Spring);
        Btn("Rainy", pause.transform, weather.Rainy);
        Btn("Fog", pause.transform, weather.Fog);
        hud.pausePanel = pause;
        // The same pause panel is held by both the HUD and UserInterface.
        ui.pausePanel = pause;
        return screen;
    }

    // A minimap blip prefab (kept in the inactive prefab holder, copied by NewMinimap.InitMinimap).
    static Transform Blip(string name)
    {
        // Parented to the inactive prefab holder, so the template itself never shows.
        var go = Obj(name, prefabs.transform, typeof(RectTransform), typeof(Image));
        go.AddComponent<MapBlip>();
        return go.transform;
    }
}
