using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Yurowm.GameCore;

/// <summary>A match-three level, lives, the tester tools.</summary>
public class Match3Tests : GameTest
{
    // the room's play button: Loading is added, then Game replaces everything
    void PlayFrom(string room)
    {
        Load(room);
        Press<UIManager>("UI", "StartGame");
        Host.Frame();
        Assert.Contains("Loading", LoadedScenes());
        Host.Frames(10);
        Assert.Equal(new[] { "Game" }, LoadedScenes());
    }

    // a level started from a room
    void StartLevel()
    {
        PlayFrom("Story2");
        Press<StartLevelButton>("StartLevelButton", "OnClick");
    }

    // time away from the app: paused, the clock moves on by minutes, focused again
    static void Away(int minutes)
    {
        Host.Pause(true);
        PlayerPrefs.SetString("sysStringlifesbuffer", DateTime.Now.AddMinutes(-minutes).ToBinary().ToString());
        Host.Focus(true);
        Host.Frame();
    }

    [Fact]
    public void WinningALevelFromARoomRaisesTheLevelPaysCoinsAndReturnsToTheRoom()
    {
        PlayFrom("Story2");
        Press<StartLevelButton>("StartLevelButton", "OnClick");
        Assert.Equal(1, SessionInfo.current.design.number);
        SessionInfo.current.rule.Complete();
        Host.Frame();
        Assert.Equal("YouWin", UIAssistant.main.currentPage);
        Assert.Equal(2, GameConstants.Level);
        Assert.InRange(GameConstants.Coins, 550, 619);
        Assert.Equal(GameConstants.Coins.ToString(), Get<Text>("Game/currentCoins_text").text);
        Press<gui_script>("Game", "ExitToRoom");
        Host.Frames(3);
        Assert.Equal(new[] { "Story2" }, LoadedScenes());
    }

    [Fact]
    public void ALifeComesEveryHalfHourAndOneMoreCanBeBoughtForNinetyGems()
    {
        Save(("lifes", 3), ("Gems", 90));
        Load("Story2");
        Host.frameTime = 0.1f;
        Host.Wait(60);
        Assert.StartsWith("29 : 0", Get<Text>("UI/livesTimer").text);
        // the next life after 30 minutes of play (a one-second tick resumes on the frame after it)
        while (GameConstants.lifes == 3 && Time.time < 2000)
        {
            Host.Frame();
        }
        Assert.InRange(Time.time, 1800, 2000);
        Assert.Equal(4, GameConstants.lifes);
        Press<UIManager>("UI", "BuyLife");
        Assert.Equal(5, GameConstants.lifes);
        Assert.Equal(0, GameConstants.Gems);
        Assert.True(Active("UI/lifeBoughtPanel"));
        Assert.True(Active("UI/fullText"));
        Press<UIManager>("UI", "BuyLife");
        Assert.Contains("Store", LoadedScenes());
        Assert.Equal(5, GameConstants.lifes);
    }

    [Fact]
    public void TesterToolsShiftTheLevelAndScoreEachLevelInItsBand()
    {
        Load("Story2");
        Press<UIManager>("UI", "ShiftLevel", 5);
        Press<UIManager>("UI", "ShiftLevel", -3);
        Assert.Equal(3, GameConstants.Level);
        Assert.Equal("3", Get<Text>("UI/levelText").text);

        Load("MainMenu");
        ScoreCalculator sc = Get<ScoreCalculator>("MainMenu/ScoreCalculator");
        Assert.False(sc.gameObject.activeSelf);
        sc.gameObject.SetActive(true);
        Host.Frame();
        Press<ScoreCalculator>("ScoreCalculator", "PrevLevel");
        Press<ScoreCalculator>("ScoreCalculator", "NextLevel");
        Press<ScoreCalculator>("ScoreCalculator", "NextLevel");
        Press<ScoreCalculator>("ScoreCalculator", "GenerateAndUpdateScore");
        Press<ScoreCalculator>("ScoreCalculator", "PrevLevel");
        Press<ScoreCalculator>("ScoreCalculator", "GenerateAndUpdateScore");
        Assert.Equal("2", sc.levelNumber.text);
        Assert.InRange(sc.scores[2], 550, 619);
        Assert.Equal("level - 3 : " + sc.scores[2], sc.scoreContainer.GetChild(2).GetComponentInChildren<Text>().text);
        Assert.Equal((sc.scores[1] + sc.scores[2]).ToString(), sc.grandTotalText.text);
    }

    [Fact]
    public void StartGameRefusesWithoutLivesAndWhenEveryLevelIsDone()
    {
        Save(("lifes", 0));
        Load("Story2");
        Press<UIManager>("UI", "StartGame");
        Assert.True(Active("UI/notEnoughLivesPanel"));
        Assert.False(Active("UI/allLevelCompletePanel"));
        Save(("Level", GameConstants.maxNumberOfMatch3Levels + 1));
        Press<UIManager>("UI", "StartGame");
        Assert.True(Active("UI/allLevelCompletePanel"));
        Host.Frames(10);
        Assert.Equal(new[] { "Story2" }, LoadedScenes());
    }

    [Fact]
    public void AWinPaysFromTheBandOfTheNextLevelOnEachSideOfEveryBandEdge()
    {
        // the bands start at these next levels; each floor is 5 above the last, all 70 wide
        int[] edges = { 22, 47, 82, 105, 141, 174, 210, 240, 273, 300, 333 };
        int? offset = null;
        PlayFrom("Story2");
        for (int i = 0; i < edges.Length; i++)
        {
            for (int side = 0; side < 2; side++)
            {
                // the win screen's next-level button, with the level the player reached
                Save(("Level", edges[i] - 2 + side), ("Coins", 0));
                Press<gui_script>("Game", "StartLevelNext");
                Host.Frames(10);
                Press<StartLevelButton>("StartLevelButton", "OnClick");
                // the same draw must land the same distance above each band's floor
                UnityEngine.Random.InitState(7);
                SessionInfo.current.rule.Complete();
                int paid = GameConstants.Coins - (550 + 5 * (i + side));
                Assert.InRange(paid, 0, 69);
                Assert.Equal(offset ?? paid, paid);
                offset = paid;
            }
        }
    }

    [Fact]
    public void LosingSpendsALifeAndRestartReplaysOnlyWhileLivesRemain()
    {
        StartLevel();
        SessionInfo.current.rule.Fail();
        Assert.Equal("YouLose", UIAssistant.main.currentPage);
        Assert.Equal(4, GameConstants.lifes);
        Assert.True(Active("Game/loseRestartButton"));
        gui_script first = gui_script.ins;
        Press<gui_script>("Game", "RestartLevel");
        Host.Frames(10);
        Assert.True(first == null);
        Assert.Equal(new[] { "Game" }, LoadedScenes());

        Save(("lifes", 1));
        Press<StartLevelButton>("StartLevelButton", "OnClick");
        SessionInfo.current.rule.Fail();
        Assert.Equal(0, GameConstants.lifes);
        Assert.False(Active("Game/loseRestartButton"));
        Assert.Equal(0, Get<RectTransform>("Game/loseExitButton").anchoredPosition.x);
        Press<gui_script>("Game", "RestartLevel");
        Host.Frames(10);
        Assert.True(Active("Game/notEnoughLivesPanel"));
        Assert.Equal(new[] { "Game" }, LoadedScenes());

        Load("Story2");
        Press<UIManager>("UI", "StartGame");
        Assert.True(Active("UI/notEnoughLivesPanel"));
        Away(31);
        Assert.Equal(1, GameConstants.lifes);
    }

    [Fact]
    public void HeartsForeverLoseNoLife()
    {
        Save(("HeartForeverPurchased", 1), ("lifes", 1));
        StartLevel();
        // quitting fails the level through the hearts-forever confirmation, which then closes
        Press<gui_script>("Game", "ShowQuitConfirmation");
        Assert.True(Active("Game/quitConfirmationHeartForever"));
        Press<gui_script>("Game", "YesOnQuit");
        Assert.False(Active("Game/quitConfirmationHeartForever"));
        Assert.Equal("YouLose", UIAssistant.main.currentPage);
        Assert.Equal(1, GameConstants.lifes);
        Assert.True(Active("Game/loseRestartButton"));
    }

    [Fact]
    public void ADynamiteLosesALayerAMoveAndItsExplosionFailsTheLevelWhenTheBoardWaits()
    {
        StartLevel();
        Dynamite dynamite = Wire.Add<Dynamite>("Dynamite");
        dynamite.layer = 2;
        Host.PressKey(KeyCode.Alpha3);
        Host.Frame();
        Assert.Equal(1, dynamite.shownLayer);
        Host.Frame();
        Assert.Equal("Field", UIAssistant.main.currentPage);
        Host.PressKey(KeyCode.Alpha3);
        Host.Frame();
        Assert.True(dynamite == null);
        Assert.Null(SessionInfo.current.outcome);
        Host.Frame();
        Assert.Equal("Failed", SessionInfo.current.outcome);
        Assert.Equal("YouLose", UIAssistant.main.currentPage);

        // the explosion's fail is spent: a plain move in the restarted level fails nothing
        Press<gui_script>("Game", "RestartLevel");
        Host.Frames(10);
        Press<StartLevelButton>("StartLevelButton", "OnClick");
        Host.PressKey(KeyCode.Alpha3);
        Host.Frames(2);
        Assert.Null(SessionInfo.current.outcome);
        Assert.Equal(4, GameConstants.lifes);
    }

    [Fact]
    public void BoostersAreBoughtWithGemsAndTooFewOpenTheStore()
    {
        Save(("Gems", 100));
        PlayFrom("Story2");
        // the boosters sit on the page a started level shows
        Assert.False(Active("Field/Booster_glove"));
        Press<StartLevelButton>("StartLevelButton", "OnClick");
        // the page hidden and shown again: the counter still follows a purchase
        Find("Field").SetActive(false);
        Find("Field").SetActive(true);
        Press<BoosterButton>("Field/Booster_glove", "ShowBuyPanel");
        Assert.Equal("90", Get<BoosterButton>("Field/Booster_glove").buyValue.text);
        Press<BoosterButton>("Field/Booster_glove", "BuyBooster");
        Assert.Equal(1, CurrentUser.main[ItemID.glove]);
        Assert.Equal("1", Get<Text>("Field/Booster_glove/counter").text);
        Assert.Equal(10, GameConstants.Gems);
        Get<Button>("Field/Booster_glove").onClick.Invoke();
        Assert.True(SessionInfo.current.boosterSelected);

        Press<BoosterButton>("Field/Booster_glove", "BuyBooster");
        Host.Wait(0.5f);
        Assert.Contains("Store", LoadedScenes());
        Assert.False(Get<BoosterButton>("Field/Booster_glove").buyPanel.activeSelf);
        Assert.Equal(1, CurrentUser.main[ItemID.glove]);
    }

    [Fact]
    public void MovesAndLivesInTheLevelChangeGemsAndTooFewForALifeOpenTheStore()
    {
        Save(("Gems", 90), ("lifes", 4));
        StartLevel();
        // the lives bar with four lives: all five icons, the fifth alone animating
        Assert.True(Active("livesBar/Life5") && Get<Animator>("livesBar/Life5").enabled && !Get<Animator>("livesBar/Life4").enabled);
        int moves = SessionInfo.current.GetMovesCount();
        Press<gui_script>("Game", "AddMoves", 1);
        Assert.Equal(moves + 1, SessionInfo.current.GetMovesCount());
        Assert.Equal(190, GameConstants.Gems);
        Press<gui_script>("Game", "AddMoves", -1);
        Assert.Equal(moves, SessionInfo.current.GetMovesCount());
        Assert.Equal(90, CurrentUser.main[ItemID.coin]);

        Press<gui_script>("Game", "BuyExtraLives");
        Assert.Equal(5, GameConstants.lifes);
        Assert.Equal(0, GameConstants.Gems);
        Assert.False(Active("Game/notEnoughLivesPanel"));
        Press<gui_script>("Game", "BuyExtraLives");
        Assert.Contains("Store", LoadedScenes());
        Assert.Equal(5, GameConstants.lifes);
    }

    [Fact]
    public void LivesRegainedAfterTimeAwayStopAtFive()
    {
        Save(("lifes", 1));
        Away(50);
        Assert.Equal(2, GameConstants.lifes);
        Away(125);
        Assert.Equal(5, GameConstants.lifes);
        Save(("lifes", 0));
        Away(180);
        Assert.Equal(5, GameConstants.lifes);
    }
}
