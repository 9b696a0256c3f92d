// The player's builders for the menu scenes (stand-in host code): the objects and inspector values Unity's
// scene files would hold for the main menu, level selects, match-three, loading, store, settings, deals,
// language, rate, more-games and events scenes. Rooms and mini-games are in Rooms.cs.
using System;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Yurowm.GameCore;
using static Wire;

public static class Menus
{
    // where AssetBundleGUI downloads the room bundles from (the player's --bundles)
    public static string bundlesUrl = System.IO.Path.Combine(AppContext.BaseDirectory, "bundles");

    static readonly string[] bundledRooms = Enumerable.Range(5, 18).Select(n => "Story" + n).Append("Event01").ToArray();

    // the rooms of each chapter (1 = rooms 1-4 ... 6 = rooms 23-27)
    static readonly int[] firstRoom = { 0, 1, 5, 9, 13, 18, 23, 28 };

    static GameObject Canvas(string name)
    {
        return Obj(name, null, true, typeof(Canvas));
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (GameObject go in objects)
        {
            go.SetActive(false);
        }
    }

    static T On<T>(GameObject go) where T : Component
    {
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    static GameObject Label(GameObject go, string text)
    {
        go.GetComponent<Text>().text = text;
        return go;
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        return Host.AsPrefab(Obj(name, null, true, components));
    }

    // build index 0: the main menu, and on first load the persistent boot objects
    public static void MainMenu()
    {
        if (DontDestroy.instance == null)
        {
            Boot();
        }
        global::MainMenu menu = Fill(Add<global::MainMenu>("MainMenu"));
        On<Canvas>(menu.gameObject);
        Hide(menu.completeCooperFirstForChristmasEventPanel);
        EventSelectButton ev = Obj("EventSelectButton", menu.levelSelectSlider, true, typeof(Image), typeof(Button), typeof(EventSelectButton)).GetComponent<EventSelectButton>();
        ev.eventName = "Christmas";
        ev.mainImage = ev.GetComponent<Image>();
        Fill(ev);
        ev.unlockAnime.enabled = false;
        // the testers' score panel; it hides itself in Awake until a tester's button shows it
        Fill(Obj("ScoreCalculator", menu.transform, true, typeof(Canvas), typeof(ScoreCalculator)).GetComponent<ScoreCalculator>());
    }

    static void Boot()
    {
        DontDestroy dd = Add<DontDestroy>("DontDestroy");
        // the particle effects carry the effect scripts of their package
        dd.particle1 = Prefab("particle1", typeof(Light), typeof(EpicToonFX.ETFXLightFade), typeof(EpicToonFX.ETFXRotation), typeof(AudioSource), typeof(EpicToonFX.ETFXPitchRandomizer));
        dd.particle1.GetComponent<EpicToonFX.ETFXRotation>().rotateVector = new Vector3(0, 0, 90);
        dd.beforeAfterParticles = Prefab("beforeAfterParticles", typeof(Animator));
        dd.cleanDirtParticles = Prefab("cleanDirtParticles");
        // the timers persist with it
        foreach (Type t in new[] { typeof(CountDownTimer1), typeof(CountDownTimer2), typeof(CountDownTimerRoom2), typeof(CountDownTimerRoom3), typeof(CountDownTimerRoom4) })
        {
            Obj(t.Name, dd.transform, true, t);
        }
        Fill(Add<AudioManager>("AudioManager"));
        SpecialDeals deals = Add<SpecialDeals>("SpecialDeals");
        // deals 1-6 all year, 7-10 for the event; each has two parts "deal1_N" and "deal2_N"
        deals.allDeals = Enumerable.Range(1, 6).Select(Deal).ToArray();
        deals.eventDeals = Enumerable.Range(7, 4).Select(Deal).ToArray();
        // the event deals are on while the save's event switch is 1
        deals.dealEventsOn = GameConstants.isChristmasEventOn == 1;
        Add<ScreenshotNow>("ScreenshotNow");
        Add<LeaderboardManager>("LeaderboardManager");
        AssetBundleGUI gui = Add<AssetBundleGUI>("AssetBundleGUI");
        gui.baseUrl = bundlesUrl;
        gui.assetBundles = bundledRooms.Select((n, i) => new AssetBundleInfo { name = n, version = 1, sizsToDownloadInMB = 20 + i % 7 }).ToList();
        Add<AssetBundleManager>("AssetBundleManager");
    }

    static Deal Deal(int n)
    {
        return new Deal { conditionForSkippingThisDeal = new[] { "deal1_" + n, "deal2_" + n } };
    }

    // LevelSelect (chapter 1), LevelSelect2..6: the marker and a download row for each bundled room
    public static void LevelSelect(int chapter)
    {
        GameObject canvas = Obj("LevelSelect", null, true, typeof(Canvas), typeof(global::LevelSelect));
        for (int room = firstRoom[chapter]; room < firstRoom[chapter + 1]; room++)
        {
            if (bundledRooms.Contains("Story" + room))
            {
                DownloadRow("Story" + room, canvas.transform);
            }
        }
    }

    static void DownloadRow(string bundle, Transform parent)
    {
        // the row's own Text is its button label (download / update)
        DownloadPrefab row = Obj("Download" + bundle, parent, true, typeof(Image), typeof(Text), typeof(DownloadPrefab)).GetComponent<DownloadPrefab>();
        row.bundleToLoad = bundle;
        // the visit button sits beside the row, which hides or moves away once its bundle is cached
        row.visitButton = Obj("Visit" + bundle, parent, true, typeof(Image), typeof(Text), typeof(Button));
        Fill(row);
    }

    // the event's level list: EventsManager and one EventButton per event level (547..589)
    public static void LevelSelectChristmas()
    {
        EventsManager events = Obj("LevelSelectChristmas", null, true, typeof(Canvas), typeof(EventsManager)).GetComponent<EventsManager>();
        events.eventName = "Christmas";
        Fill(events);
        Hide(events.notEnoughLivesPanel);
        for (int n = 1; n <= 589 - GameConstants.maxNumberOfMatch3Levels; n++)
        {
            EventButton b = Obj("Level" + n, events.transform, true, typeof(Image), typeof(Button), typeof(EventButton)).GetComponent<EventButton>();
            b.levelNum = n;
            b.unlockedByDefault = n == 1;
            Fill(b);
        }
        DownloadRow("Event01", events.transform);
    }

    // the match-three scene: gui_script, the framework's assistants (pages wired to the win / lose
    // handlers), the start button and the three booster buttons on the "Field" page
    public static void Game()
    {
        GameObject m3 = Obj("MatchThree", null, true, typeof(ProfileAssistant), typeof(LevelAssistant), typeof(SessionAssistant),
            typeof(UIAssistant), typeof(AudioAssistant), typeof(LocalizationAssistant));
        gui_script gui = Fill(Obj("Game", null, true, typeof(Canvas), typeof(gui_script)).GetComponent<gui_script>());
        gui.minCoinReward = 550;
        gui.maxCoinsReward = 620;
        gui.extraMovesBonus_int = 5;
        Hide(gui.livesPanel, gui.skipButton, gui.notificationPanel, gui.quitConfirmation, gui.quitConfirmationHeartForever, gui.pausePanel,
            gui.notEnoughLivesPanel, gui.notificationPermissionPanel, gui.endMoreGames, gui.pauseOverlayButton, gui.newLevelComingSoon);
        MoreGamesPanel(gui.endMoreGames);
        // the lives bar holds the five life icons that UpdateLives shows as it is enabled
        gui.livesBar.AddComponent<UpdateLives>().lives = Enumerable.Range(1, 5)
            .Select(i => Obj("Life" + i, gui.livesBar.transform, true, typeof(Image), typeof(Animator))).ToArray();
        UIAssistant ui = m3.GetComponent<UIAssistant>();
        ui.pageHandlers["YouWin"] = gui.ActiveEndScreen_func;
        ui.pageHandlers["YouLose"] = gui.ActivateLoseScreen;
        // the level the framework plays: the event level or the next match-three level
        LevelAssistant.SelectDesign(GameConstants.isPlayingEventLevel == 1 ? GameConstants.CurrentChristmasLevel : GameConstants.Level);
        Obj("StartLevelButton", gui.transform, true, typeof(Image), typeof(Button), typeof(StartLevelButton));
        // the page a started level shows (StartSession shows "Field"; the win / lose pages hide it)
        GameObject field = Obj("Field", gui.transform, false);
        ui.pages.Add(field);
        foreach (ItemID id in new[] { ItemID.tornado, ItemID.glove, ItemID.firework })
        {
            IBooster booster = Host.AsPrefab(new GameObject(id.ToString(), typeof(IBooster))).GetComponent<IBooster>();
            booster.itemID = id;
            booster.title = id.ToString();
            BoosterButton b = Fill(Obj("Booster_" + id, field.transform, true, typeof(Image), typeof(Button), typeof(BoosterButton)).GetComponent<BoosterButton>());
            b.SetPrefab(booster);
        }
    }

    static void MoreGamesPanel(GameObject go)
    {
        EndMoreGames more = Fill(On<EndMoreGames>(go));
        more.allGamesInfo = Enumerable.Range(1, 3).Select(i => new MoreGamesInfo
        {
            gameIcon = Resources.Load<Sprite>("moreGames" + i),
            gameUrlAndroid = "https://play.example/store/apps/game" + i,
            gameUrliOS = "https://apps.example/app/game" + i,
            gameUrlAmazon = "https://amazon.example/apps/game" + i
        }).ToArray();
    }

    public static void Loading()
    {
        Fill(Obj("Loading", null, true, typeof(Canvas), typeof(global::Loading)).GetComponent<global::Loading>());
    }

    public static void Store()
    {
        global::Store store = Fill(Obj("Store", null, true, typeof(Canvas), typeof(global::Store)).GetComponent<global::Store>());
        Hide(store.storewaitPopUp, store.youReceivedGemsPopup, store.youPurchasedNoAdsPopup);
    }

    public static void Settings()
    {
        global::Settings s = Fill(Obj("Settings", null, true, typeof(Canvas), typeof(global::Settings)).GetComponent<global::Settings>());
        s.signInStatus.gameObject.AddComponent<Localize>();
        s.shareImage = new Texture2D(512, 512) { name = "share_img" };
        Hide(s.inlinewebView, s.sharePanel, s.syncPanel, s.creditsPanel);
    }

    // SpecialDeal (the deals pop-up) and SpecialDealsUI (the deals and their two parts each)
    public static void SpecialDeal()
    {
        global::SpecialDeal deal = Fill(Obj("SpecialDeal", null, true, typeof(Canvas), typeof(global::SpecialDeal)).GetComponent<global::SpecialDeal>());
        foreach (var f in typeof(global::SpecialDeal).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "storePanel"))
        {
            Hide((GameObject)f.GetValue(deal));
        }
        SpecialDealsUI ui = Fill(Obj("SpecialDealsUI", null, true, typeof(Canvas), typeof(SpecialDealsUI)).GetComponent<SpecialDealsUI>());
        Hide(ui.confirmationPanel, ui.storeWaitPopup);
        ui.deals = Enumerable.Range(1, 6).Select(n => DealPanel(n, ui.mainPanel.transform)).ToArray();
        ui.eventDeals = Enumerable.Range(7, 4).Select(n => DealPanel(n, ui.mainPanel.transform)).ToArray();
        ui.subDeals = ui.deals.Select(Parts).ToArray();
        ui.subEventDeals = ui.eventDeals.Select(Parts).ToArray();
    }

    static GameObject DealPanel(int n, Transform parent)
    {
        GameObject panel = Obj("Deal" + n, parent, false, typeof(Image));
        Obj("Deal1_" + n, panel.transform, true, typeof(Image), typeof(Text), typeof(Button));
        Obj("Deal2_" + n, panel.transform, true, typeof(Image), typeof(Text), typeof(Button));
        return panel;
    }

    static SubDeals Parts(GameObject panel)
    {
        return new SubDeals { subDeals = new[] { panel.transform.GetChild(0).gameObject, panel.transform.GetChild(1).gameObject } };
    }

    // SelectLanguage with its twelve buttons in the order its indices use
    public static void Language()
    {
        // with the localization package's example language buttons and global parameters
        SelectLanguage s = Obj("Language", null, true, typeof(Canvas), typeof(SelectLanguage), typeof(I2.Loc.Example_ChangeLanguage), typeof(I2.Loc.GlobalParametersExample)).GetComponent<SelectLanguage>();
        s.allButtons = new[] { "English", "French", "Portuguese", "German", "Spanish", "Indonesian", "Italian", "Russian", "Japanese", "Arabic", "ChineseTraditional", "Chinese" }
            .Select(n => Label(Obj(n, s.transform, true, typeof(Image), typeof(Text), typeof(Button)), n).GetComponent<Button>()).ToArray();
        // a text box that shows typed Arabic right to left
        Obj("ArabicInput", s.transform, true, typeof(InputField), typeof(Arabic_UGUI_InputField));
        // the package's third example, hidden until shown (as it wakes it switches to Spanish and fills its name
        // text), and a text with the global parameters
        CallbackNotification note = Obj("CallbackNotification", s.transform, false, typeof(CallbackNotification)).GetComponent<CallbackNotification>();
        note.name = Obj("Name", note.transform, true, typeof(Text)).GetComponent<Text>();
        Obj("Winner", s.transform, true, typeof(Text), typeof(Localize)).GetComponent<Localize>().mTerm = "Winner";
    }

    public static void RateApp()
    {
        Canvas("RateApp");
    }

    public static void MoreGames()
    {
        MoreGamesPanel(Canvas("MoreGames"));
    }

    public static void Events()
    {
        Obj("Events", null, true, typeof(Canvas), typeof(EventsUI));
    }
}
