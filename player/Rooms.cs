// The room and mini-game scene builders (stand-in host code, not the game's): what Unity's room scenes
// would hold. One generic room: the UI, GameManager with the room's SceneNFlow, four furniture pieces
// with three styles each (a chain: each confirmed piece makes the next eligible), the unlock-button prefab.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;
using E = SceneObject.CharExpressions;

/// <summary>
/// Builds each room and mini-game scene in code: Story and Event01 choose chapter, level and flow
/// type, Room lays out the pieces, rug, UI, unlock-button prefab and GameManager, and Flow fills
/// the flow component by reflection.
/// </summary>
public static class Rooms
{
    // piece names double as their displayName terms ("RoomN/Bed")
    static readonly string[] Names = { "Bed", "Wardrobe", "Chair", "Lamp" };
    /// <summary>
    /// First room number of chapters 1 to 6 by index; index 0 is unused and chapter 6 runs on to
    /// the last room. DontDestroy.GetCurrentRoom adds the same offsets (0, 4, 8, 12, 17, 22) to the
    /// level, so the header it returns matches the room built here.
    /// </summary>
    static readonly int[] FirstRoom = { 0, 1, 5, 9, 13, 18, 23 };
    // the two speakers of a chapter's stories (index 0: the event room)
    static readonly E[][] Speakers =
    {
        new[] { E.SarahHappy, E.WillRegular }, new[] { E.Happy, E.Thinking }, new[] { E.KimHappy, E.AaronHappy },
        new[] { E.ClementineHappy, E.Diary }, new[] { E.LiamHappy, E.MarthaHappy },
        new[] { E.BaileyHappy, E.WolfgangHappy }, new[] { E.MichaelHappy, E.RachaelHappy }
    };

    // "StoryN": chapter and level from the room number
    public static void Story(int n)
    {
        // Step ch forward while the room has reached the next chapter's first room, stopping at 6
        // so FirstRoom[ch + 1] never reads past index 6. Room 14: 14 ≥ 5, 9 and 13 lift ch to 4,
        // 14 < 18 stops it, and the level is 14 − 13 + 1 = 2; room 27 stops at chapter 6, level 5.
        int ch = 1;
        while (ch < 6 && n >= FirstRoom[ch + 1])
        {
            ch++;
        }
        // The flow type is looked up by name in the assembly that holds SceneObject, e.g.
        // Scene14Flow for room 14.
        Room("Room" + n, ch, n - FirstRoom[ch] + 1, n, typeof(SceneObject).Assembly.GetType("Scene" + n + "Flow"));
    }

    public static void Event01()
    {
        // Chapter 100 selects the event speakers at index 0 and matches GetCurrentRoom's event
        // case; room number 0 keeps costs at 100 to 400 and enters none of Room's room-specific
        // branches.
        Room("Christmas Event", 100, 1, 0, typeof(Event1Flow));
        // checkpoints over the event levels (numbered after the match-three levels), 12 as Update's keys need
        int m = GameConstants.maxNumberOfMatch3Levels;
        EventRewardSystem rs = Wire.Add<EventRewardSystem>("EventRewardSystem");
        rs.gameObject.AddComponent<Canvas>();
        rs.eventName = "Christmas";
        // The event levels run m + 1 to m + 42.
        rs.startLevelNum = m + 1;
        rs.endLevelNum = m + 42;
        rs.checkpointLevelNums = new int[12];
        rs.checkpointRewards = new int[12];
        rs.checkPops = new Animator[12];
        rs.checkMarks = new GameObject[12];
        rs.ui2Checkmarks = new GameObject[12];
        for (int i = 0; i < 12; i++)
        {
            // A checkpoint every third event level, then the last: i = 0 gives m + 3, i = 10 gives
            // m + 33, and i = 11 jumps to m + 42, the endLevelNum; the first 11 pay 10, the last
            // pays 50.
            rs.checkpointLevelNums[i] = i < 11 ? m + 3 * (i + 1) : m + 42;
            rs.checkpointRewards[i] = i < 11 ? 10 : 50;
            // Each checkpoint gets a pop Animator holding a Claim image button, plus two
            // check-mark objects, all under the reward system.
            rs.checkPops[i] = Wire.Add<Animator>("CheckPop" + i, rs.transform);
            Wire.Obj("Claim", rs.checkPops[i].transform, true, typeof(Image), typeof(Button));
            rs.checkMarks[i] = Wire.Obj("CheckMark" + i, rs.transform);
            rs.ui2Checkmarks[i] = Wire.Obj("Ui2CheckMark" + i, rs.transform);
        }
        // Fill runs after the arrays are assigned, so it leaves them as set and adds children only
        // for fields still null, which lets the two panels hidden next exist even if nothing
        // assigned them.
        Wire.Fill(rs);
        rs.mainPanel.SetActive(false);
        rs.gemsReceivedPop.SetActive(false);
        Wire.Fill(Wire.Add<EventContentChanger>("EventContentChanger"));
    }

    static void Room(string header, int ch, int level, int n, Type flowType)
    {
        // the room's sprites by name (SecondarySceneObject reads them from here)
        ImagesLibrary library = Wire.Add<ImagesLibrary>("ImagesLibrary");
        // Every name passed through Sprite() is loaded into this list; it becomes the library's
        // array only at the end of Room, after pieces, lamp outlines, rug and cushions have all
        // added theirs.
        List<Sprite> sprites = new List<Sprite>();
        Transform room = Wire.Obj("Room").transform;
        // the room's backgrounds and wall sets, fitted to the screen
        Wire.Fill(room.gameObject.AddComponent<ScreenResolutionHelper>());
        room.gameObject.AddComponent<ScreenResolutionAdjust>();
        // Hidden here and handed to GameManager.newRoom further down.
        Image newRoom = Wire.Add<Image>("NewRoom", room);
        newRoom.enabled = false;
        Wire.Add<ToHideForScreenshot>("Hint", room);

        // Spaces are dropped so object and sprite names stay one word: "Christmas Event" gives
        // ChristmasEvent_Bed, room 14 gives Room14_Bed.
        string prefix = header.Replace(" ", "");
        // Chapter 100 maps to the event pair at index 0; chapters 1 to 6 index directly.
        E[] speaker = Speakers[ch == 100 ? 0 : ch];
        SceneObject[] p = new SceneObject[4];
        // Start runs in build order: the bed's before the wardrobe's (which refreshes the rug that takes
        // the bed's style), the chair's before the lamp's (the chair's Start places the lamp)
        for (int i = 0; i < 4; i++)
        {
            // Cost rises by 100 per piece and by 10 per room number: room 14 gives 240, 340, 440
            // and 540 for bed, wardrobe, chair and lamp; the event room (n = 0) gives 100 to 400.
            // Every piece opens with the first speaker's expression.
            p[i] = Piece(room, prefix, Names[i], 100 * (i + 1) + 10 * n, speaker[0], sprites);
        }
        for (int i = 0; i < 3; i++)
        {
            // Each piece depends on the next (bed, wardrobe, chair, lamp); the lamp keeps the
            // empty array Piece gave it.
            p[i].dependencies = new[] { p[i + 1].gameObject };
        }
        // the wardrobe's story goes on with the chapter's second speaker
        p[1].story2 = "Story";
        p[1].story2Expression = speaker[1];
        // the lamp follows the chair's style (outline while locked, its own style after)
        SceneObject lamp = p[3];
        lamp.posDependencyObject = p[2].transform;
        p[2].dependentObject = lamp.transform;
        // The outline names go through Sprite() too, so the library holds them; the three outline
        // positions step 20 apart in x.
        lamp.dependencyOutlineName1 = Sprite(sprites, lamp.objectName + "_outline1");
        lamp.dependencyOutlineName2 = Sprite(sprites, lamp.objectName + "_outline2");
        lamp.dependencyOutlineName3 = Sprite(sprites, lamp.objectName + "_outline3");
        lamp.dependencyOutlinePos1 = new Vector2(300, 50);
        lamp.dependencyOutlinePos2 = new Vector2(320, 50);
        lamp.dependencyOutlinePos3 = new Vector2(340, 50);
        // Chained assignment makes image1 to image3 the very array in optionsImages and pos1 to
        // pos3 the positions array, replacing the empty ones Piece set, so each style slot sees
        // the same three names and places.
        lamp.image1 = lamp.image2 = lamp.image3 = lamp.optionsImages;
        lamp.pos1 = lamp.pos2 = lamp.pos3 = lamp.positions;
        if (n == 2)
        {
            // room 2's lamp stays hidden until its prerequisite, the chair, is bought
            lamp.preRequisites = new[] { p[2] };
        }
        // a rug in the bed's style (SecondarySceneObject), refreshed when the wardrobe is chosen
        GameObject rugSpot = Wire.Obj("RugSpot", p[0].transform.parent.parent, true, typeof(Image));
        SecondarySceneObject rug = Wire.Obj("Rug", rugSpot.transform, true, typeof(Image), typeof(SecondarySceneObject)).GetComponent<SecondarySceneObject>();
        rug.mainSceneObject = p[0];
        rug.objName = new string[3];
        rug.objPos = new Vector2[3];
        // Rug styles line up with the bed's three: names prefix_Rug_1 to _3 at x −200, 0 and 200,
        // on y −50, 150 below the pieces' row at y 100.
        for (int i = 0; i < 3; i++)
        {
            rug.objName[i] = Sprite(sprites, prefix + "_Rug_" + (i + 1));
            rug.objPos[i] = new Vector2(-200 + 200 * i, -50);
        }
        p[1].secondaryObj = rug;

        // The count GameManager waits for: four pieces by default, three when the first piece is
        // not sold, seven in room 1.
        int total = 4;
        // Only rooms 4 and 7 get a mini-game, set on the chair; the names match the DigADrain and
        // DigADrainRoom7 scenes that Scenes registers.
        string miniGame = n == 4 ? "DigADrain" : n == 7 ? "DigADrainRoom7" : null;
        if (miniGame != null)
        {
            p[2].startMiniGame = true;
            p[2].miniGameName = miniGame;
        }
        // Room 4 enters both this and the mini-game branch, so its chair opens DigADrain and its
        // count is still 3.
        if (n == 3 || n == 4)
        {
            // the flow pays for the first piece and starts its mini-game; the piece itself is not sold
            p[0].dontCreateUnlockButton = true;
            p[0].dontCountObj = true;
            total = 3;
        }
        p[0].dummy = Wire.Obj("Dummy", p[0].transform.parent.parent, false, typeof(Image));
        // None of the branches above applies to room 1, so its count is set outright here.
        if (n == 1)
        {
            total = 7;  // Scene1Flow also counts the dirt, the letter and the wall
            Cushions(room, prefix, p[0], sprites);
        }
        // Assigned last so the library also gets the cushion sprites that Cushions loads through
        // Piece.
        library.sprites = sprites.ToArray();

        UI(header);
        // Built before GameManager so gm.unlockButton can take it.
        GameObject prefab = UnlockButtonPrefab();

        // GameManager and the room's flow share this object; the flow is added only after every
        // GameManager field is set.
        GameObject gmo = Wire.Obj("GameManager");
        GameManager gm = gmo.AddComponent<GameManager>();
        gm.thisChapterNum = ch;
        gm.thisLevelNum = level;
        gm.totalNumOfObjectsToBeUnlocked = total;
        gm.unlockButton = prefab;
        gm.newRoom = newRoom;
        // Both end stories use the header's End term, the same term the final reward screen's text
        // localizes in UI.
        gm.levelEndStory = header + "/End";
        gm.levelEndRewardStory = header + "/End";
        gm.levelEndRewardGems = 20;
        gm.levelEndRewardMagicBall = 1;
        gm.levelEndRewardHammer = 1;
        gm.levelEndRewardBlower = 1;
        Flow(gmo.AddComponent(flowType), p, header);
    }

    // the room's SceneNFlow: its pieces by field name, its intro story, its panels hidden
    static void Flow(Component flow, SceneObject[] p, string header)
    {
        // Public instance fields only; both passes below walk this same array.
        FieldInfo[] fields = flow.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        foreach (FieldInfo f in fields)
        {
            string k = f.Name.ToLowerInvariant();
            if (f.FieldType == typeof(SceneObject))
            {
                // The checks run in this order, so an earlier word wins: "wardrobe" or "second"
                // gives the wardrobe p[1], "first" or "couch" the bed p[0], "third", "toilet" or
                // "digdrain" the lamp p[3], and any other name the chair p[2].
                f.SetValue(flow, k.Contains("wardrobe") || k.Contains("second") ? p[1]
                    : k.Contains("first") || k.Contains("couch") ? p[0]
                    : k.Contains("third") || k.Contains("toilet") || k.Contains("digdrain") ? p[3] : p[2]);
            }
            else if (f.Name == "bed")
            {
                // Reached only for a field named bed that is not a SceneObject; it gets the bed's
                // GameObject.
                f.SetValue(flow, p[0].gameObject);
            }
            else if (f.Name == "couchButton")
            {
                // The bed's Button, which Piece added.
                f.SetValue(flow, p[0].GetComponent<Button>());
            }
            else if (f.FieldType == typeof(RectTransform[]))
            {
                // A non-null, empty array; Fill skips non-null fields and has no branch that
                // builds arrays.
                f.SetValue(flow, new RectTransform[0]);
            }
            else if (f.Name == "story1")
            {
                // the intro story: its text typed from the room's story term, with a skip button
                GameObject story = Wire.Obj("story1", flow.transform, true, typeof(Image));
                // The Text carries Localize and the typewriter; its term is header/Story, e.g.
                // Room14/Story.
                Text text = Wire.Obj("Text", story.transform, true, typeof(Text), typeof(Localize), typeof(UITextTypeWriter)).GetComponent<Text>();
                text.GetComponent<Localize>().mTerm = header + "/Story";
                Wire.Add<TypeWriterSkip>("Skip", story.transform).writer = text.GetComponent<UITextTypeWriter>();
                // Assigned before Fill so Fill does not replace it with a bare placeholder.
                f.SetValue(flow, story);
            }
        }
        // Between the passes: the first sets what needs real pieces, Fill creates a child for each
        // GameObject or component field still null and turns null strings into "", so the second
        // pass can read every GameObject field as non-null.
        Wire.Fill(flow);
        foreach (FieldInfo f in fields)
        {
            string k = f.Name.ToLowerInvariant();
            // Hides the story, message, pop, permission-letter, buy, tutorial and event-stats
            // objects but not story1, so the intro story stays visible while the other stories
            // start hidden.
            if (f.FieldType == typeof(GameObject) && f.Name != "story1" && (k.StartsWith("story") || k.StartsWith("msg")
                || k.EndsWith("pop") || k.StartsWith("permissionletter") || k == "bedpurchasebutton" || k == "playtutorial" || k == "eventstats"))
            {
                ((GameObject)f.GetValue(flow)).SetActive(false);
            }
            // Runs after the hide in the same iteration, so the Pop child is created under an
            // already inactive button.
            if (f.Name == "bedPurchaseButton")
            {
                // the buy pop ShowHideButtonPop opens (closed: scale 0)
                Wire.Obj("Pop", ((GameObject)f.GetValue(flow)).transform, true, typeof(Image), typeof(Button), typeof(Animator)).transform.localScale = Vector3.zero;
            }
        }
    }

    // a piece: Area / Spot (the shown image and position) / piece (SceneObject) / ButtonSpot (where its button goes)
    static SceneObject Piece(Transform room, string prefix, string name, int cost, E expression, List<Sprite> sprites)
    {
        Transform area = Wire.Obj(name + "Area", room).transform;
        GameObject spot = Wire.Obj(name + "Spot", area, true, typeof(Image));
        GameObject go = Wire.Obj(name, spot.transform, true, typeof(Image), typeof(Button), typeof(SceneObject));
        // The unlock button's anchor, 80 units above the piece.
        Wire.Obj("ButtonSpot", go.transform).GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 80);
        go.GetComponent<Image>().enabled = false;  // SceneObject.ShowOutLine shows it once eligible
        SceneObject s = go.GetComponent<SceneObject>();
        // objectName is prefix_name, e.g. Room14_Bed, and eventName prepends unlock_, giving
        // unlock_Room14_Bed.
        s.objectName = prefix + "_" + name;
        s.displayName = name;
        s.eventName = "unlock_" + s.objectName;
        s.costToUnlock = cost;
        s.charExpression = expression;
        s.story = "Story";
        s.story2 = s.story3 = s.story4 = string.Empty;
        s.optionsImages = new string[3];
        s.positions = new Vector2[3];
        for (int i = 0; i < 3; i++)
        {
            // Three styles per piece: sprites Room14_Bed_1 to _3, at x −200, 0 and 200 on y 100.
            s.optionsImages[i] = Sprite(sprites, s.objectName + "_" + (i + 1));
            s.positions[i] = new Vector2(-200 + 200 * i, 100);
        }
        // Every other array and string starts empty rather than null; Room then overwrites the
        // ones the lamp needs.
        s.iPhoneXoptionsImages = s.image1 = s.image2 = s.image3 = new string[0];
        s.iphoneXPos = s.pos1 = s.pos2 = s.pos3 = new Vector2[0];
        s.dependencyOutlineName1 = s.dependencyOutlineName2 = s.dependencyOutlineName3 = s.miniGameName = string.Empty;
        s.dependencies = new GameObject[0];
        s.preRequisites = new SceneObject[0];
        // Particles spawn at the piece's Spot.
        s.particleSpawnPoints = new[] { spot.transform };
        return s;
    }

    static string Sprite(List<Sprite> sprites, string name)
    {
        // Returns the name it loaded so a caller registers the sprite and stores its name in one
        // expression.
        sprites.Add(Resources.Load<Sprite>(name));
        return name;
    }

    // room 1: two side cushions that follow the couch (DependencyManagerRoom1), chosen but not sold
    static void Cushions(Transform room, string prefix, SceneObject couch, List<Sprite> sprites)
    {
        DependencyManagerRoom1 dm = Wire.Add<DependencyManagerRoom1>("Cushions", room);
        dm.mainPillow = couch;
        // Built with Piece like the furniture (cost 0, its own Area under the room, sprites added
        // to the list), then flagged below as unlocked from the start, uncounted and without an
        // unlock button.
        dm.left = Piece(room, prefix, "LeftCushion", 0, E.Happy, sprites);
        dm.right = Piece(room, prefix, "RightCushion", 0, E.Happy, sprites);
        foreach (SceneObject s in new[] { dm.left, dm.right })
        {
            s.displayName = "Cushion";
            s.isUnlockedByDefault = s.dontCountObj = s.dontCreateUnlockButton = true;
        }
        dm.leftPillow = dm.left.GetComponent<Image>();
        dm.rightPillow = dm.right.GetComponent<Image>();
        // GetFields() with no flags returns public fields; each string[] field gets three names
        // from its own field name, e.g. a field x gives Room1_x_1 to _3, and each Vector2[] field
        // the same three positions stepping 20 in x.
        foreach (FieldInfo f in typeof(DependencyManagerRoom1).GetFields())
        {
            if (f.FieldType == typeof(string[]))
            {
                string[] names = { prefix + "_" + f.Name + "_1", prefix + "_" + f.Name + "_2", prefix + "_" + f.Name + "_3" };
                f.SetValue(dm, names);
            }
            else if (f.FieldType == typeof(Vector2[]))
            {
                f.SetValue(dm, new[] { new Vector2(-300, 0), new Vector2(-280, 0), new Vector2(-260, 0) });
            }
        }
    }

    // the unlock button SceneObject clones for each locked piece (UnlockButton: price, name, buy pop with its Image)
    static GameObject UnlockButtonPrefab()
    {
        // Built at the scene root with the Buy pop inactive, then passed to Host.AsPrefab, whose
        // result GameManager.unlockButton receives.
        GameObject b = Wire.Obj("UnlockButton", null, true, typeof(Image), typeof(Button), typeof(UnlockButton));
        UnlockButton u = b.GetComponent<UnlockButton>();
        u.unlockValueText = Wire.Add<Text>("Value", b.transform);
        u.displayName = Wire.Add<Text>("Name", b.transform);
        u.buyButtonAnim = Wire.Obj("Buy", b.transform, false, typeof(Image), typeof(Button), typeof(Animator)).GetComponent<Animator>();
        Wire.Obj("Image", u.buyButtonAnim.transform, true, typeof(Image));
        u.unlockable = Color.white;
        u.notUnlockable = Color.grey;
        return Host.AsPrefab(b);
    }

    // UIManager with its panels, hidden as the scene holds them
    static UIManager UI(string header)
    {
        UIManager ui = Wire.Add<UIManager>("UI");
        Transform t = ui.transform;
        // story texts sit two levels down (UITextTypeWriter.Start names its grandparent)
        ui.storyPanel = Wire.Obj("storyPanel", t, true, typeof(Image));
        ui.storyText = Typed("storyText", ui.storyPanel.transform);
        // Only the first story text gets a DynamicText, with an empty key.
        DynamicText dyn = ui.storyText.gameObject.AddComponent<DynamicText>();
        dyn.name = ui.storyText;
        dyn.keyId = string.Empty;
        ui.story2 = Wire.Obj("story2", t, true, typeof(Image));
        ui.storyText2 = Typed("storyText2", ui.story2.transform);
        ui.story3 = Wire.Obj("story3", t, true, typeof(Image));
        ui.storyText3 = Typed("storyText3", ui.story3.transform);
        ui.story4 = Wire.Obj("story4", t, true, typeof(Image));
        ui.storyText4 = Typed("storyText4", ui.story4.transform);
        ui.story5 = Wire.Obj("story5", t, true, typeof(Image));
        ui.storyText5 = Typed("storyText5", ui.story5.transform);
        ui.story6 = Wire.Obj("story6", t, true, typeof(Image));
        ui.storyText6 = Typed("storyText6", ui.story6.transform);
        ui.storyEvent = Wire.Obj("storyEvent", t, true, typeof(Image));
        ui.storyTextEvent = Typed("storyTextEvent", ui.storyEvent.transform);

        ui.roomCompletePanel = Wire.Obj("roomCompletePanel", t, true, typeof(Image));
        Transform rc = ui.roomCompletePanel.transform;
        // The end-story text is typed and localized; the reward and header texts are localized
        // only.
        ui.levelEndStoryText = Typed("levelEndStoryText", rc);
        ui.levelEndStoryText.gameObject.AddComponent<Localize>();
        ui.levelEndRewardStoryText = Wire.Obj("levelEndRewardStoryText", rc, true, typeof(Text), typeof(Localize)).GetComponent<Text>();
        ui.roomCompleteHeaderText = Wire.Obj("roomCompleteHeaderText", rc, true, typeof(Text), typeof(Localize)).GetComponent<Text>();
        ui.finalRewardScreen = Wire.Obj("finalRewardScreen", t, true, typeof(Image));
        Text final = Typed("finalStoryText", ui.finalRewardScreen.transform);
        // Its term, header/End, is the one GameManager's end stories use.
        final.gameObject.AddComponent<Localize>().mTerm = header + "/End";
        ui.finalStoryText = final.GetComponent<UITextTypeWriter>();

        ui.notEnoughCoinsPanel = Wire.Obj("notEnoughCoinsPanel", t, true, typeof(Image));
        ui.notEnoughMemoryPoints = Localized("notEnoughMemoryPoints", ui.notEnoughCoinsPanel.transform);
        ui.playMoreForMemoryPoints = Localized("playMoreForMemoryPoints", ui.notEnoughCoinsPanel.transform);
        ui.memoryPointsTip = Localized("memoryPointsTip", ui.notEnoughCoinsPanel.transform);
        ui.selectOptionsPanel = Wire.Obj("selectOptionsPanel", t, true, typeof(Image));
        ui.bgButtonHighlights = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Three option highlights, all inactive.
            ui.bgButtonHighlights[i] = Wire.Obj("highlight" + (i + 1), ui.selectOptionsPanel.transform, false, typeof(Image));
        }
        ui.infoPopupButtons = new[] { Wire.Obj("infoPopupButton", t, true, typeof(Image), typeof(Button)) };
        ui.allOutlineSceneObjects = new List<SceneObject>();
        // Fill runs after the explicit panels, so it only adds what is still null; specialDeal and
        // oldSelectedOption are then set back to null whatever Fill gave them.
        Wire.Fill(ui);
        ui.specialDeal = null;
        ui.oldSelectedOption = null;
        // Every non-null GameObject field of UIManager is hidden except the deals, play and
        // golden-life buttons, which stay visible.
        foreach (FieldInfo f in typeof(UIManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (f.FieldType == typeof(GameObject) && f.GetValue(ui) != null
                && f.Name != "dealsButton" && f.Name != "playButton" && f.Name != "goldenLifeButton")
            {
                ((GameObject)f.GetValue(ui)).SetActive(false);
            }
        }
        ui.mainPanel.SetActive(false);
        ui.continueButton.gameObject.SetActive(false);
        // The tutorial animator and settings pop-out are disabled as components, not deactivated.
        ui.tutorialAnimator.enabled = false;
        ui.settingsPopout.enabled = false;
        return ui;
    }

    static Text Typed(string name, Transform parent)
    {
        return Wire.Obj(name, parent, true, typeof(Text), typeof(UITextTypeWriter)).GetComponent<Text>();
    }

    static Localize Localized(string name, Transform parent)
    {
        // Returns the Localize rather than the Text, as the UIManager fields these go into hold
        // Localize.
        return Wire.Obj(name, parent, true, typeof(Text), typeof(Localize)).GetComponent<Localize>();
    }

    // the mini-games: three sliders (AutoSliders) to stop in the green zone, one after the other
    public static void UnplugDevices()
    {
        // Each mini-game names its parts field (wires for unplugging, pipes for the others) and
        // the save key passed on as variableToSave.
        MiniGame(Wire.Add<UnplugAll>("UnplugAll"), "wires", "DevicesUnplugged");
    }

    public static void UnclogPipes()
    {
        MiniGame(Wire.Add<UnclogPipes>("UnclogPipes"), "pipes", "PipesUnclogged");
    }

    public static void DigADrain()
    {
        MiniGame(Wire.Add<DigADrain>("DigADrain"), "pipes", "DrainDug");
    }

    public static void DigADrainRoom7()
    {
        MiniGame(Wire.Add<DigADrainRoom7>("DigADrainRoom7"), "pipes", "DrainDugRoom7");
    }

    static void MiniGame(MonoBehaviour game, string partsField, string saveKey)
    {
        Type type = game.GetType();
        Transform t = game.transform;
        // wires show until unplugged; pipes show once laid, their crosses until then
        bool wires = partsField == "wires";
        GameObject[] parts = new GameObject[3], cross = new GameObject[3];
        AutoSliders[] sliders = new AutoSliders[3];
        for (int i = 0; i < 3; i++)
        {
            parts[i] = Wire.Obj(partsField + (i + 1), t, wires, typeof(Image));
            cross[i] = Wire.Obj("cross" + (i + 1), t, true, typeof(Image));
            // Only the first slider starts active and with canRegisterScore set; the other two
            // start inactive and unable to score.
            Slider s = Wire.Add<Slider>("slider" + (i + 1), t, i == 0);
            s.minValue = 0;
            s.maxValue = 1;
            sliders[i] = s.gameObject.AddComponent<AutoSliders>();
            // Each slider: duration 5 on a 0 to 1 range, green 0.4 to 0.6 inside orange 0.25 to
            // 0.75 inside red over the whole range.
            sliders[i].duration = 5;
            sliders[i].greenZoneLimits = new Vector2(0.4f, 0.6f);
            sliders[i].orangeZoneLimits = new Vector2(0.25f, 0.75f);
            sliders[i].redZoneLimits = new Vector2(0, 1);
            sliders[i].canRegisterScore = i == 0;
        }
        // Fields are set by name on the concrete game type, so every game passed here needs public
        // fields variableToSave, autoSliders, tutorialMsg and one named after partsField; cross is
        // set only where the type declares it, as GetField returns null otherwise.
        type.GetField("variableToSave").SetValue(game, saveKey);
        type.GetField(partsField).SetValue(game, parts);
        type.GetField("autoSliders").SetValue(game, sliders);
        if (type.GetField("cross") != null)
        {
            type.GetField("cross").SetValue(game, cross);
        }
        type.GetField("tutorialMsg").SetValue(game, Wire.Obj("tutorialMsg", t, true, typeof(Text)));
    }
}
