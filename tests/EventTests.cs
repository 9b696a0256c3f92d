using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Christmas event, from the main menu to an event level won.</summary>
public class EventTests : GameTest
{
    void OpenEvent()
    {
        Save(("EvaUnlocked", 1), ("isChristmasEventOn", 1));
        Load("MainMenu");
        Press<EventSelectButton>("EventSelectButton", "StartEvent");
        Host.Frames(3);
    }

    static string Status(int button)
    {
        return Get<EventButton>("Level" + button).levelStatus.text;
    }

    [Fact]
    public void WinningAnEventLevelPaysChristmasCoinsAndOpensTheNextLevel()
    {
        OpenEvent();
        Assert.Contains("LevelSelectChristmas", LoadedScenes());
        Assert.Equal("Play", Status(1));
        Assert.Equal("Locked", Status(2));

        Press<EventButton>("Level1", "StartLevel");
        Host.Frames(20);
        Assert.Contains("Game", LoadedScenes());
        Assert.Equal(547, GameConstants.CurrentChristmasLevel);
        Press<StartLevelButton>("StartLevelButton", "OnClick");
        Yurowm.GameCore.SessionInfo.current.rule.Complete();
        Host.Frame();
        Assert.Equal(548, GameConstants.CurrentChristmasLevel);
        Assert.InRange(GameConstants.ChristmasCoins, 500, 569);
        Assert.Equal(1, GameConstants.Level);

        Press<gui_script>("Game", "ExitToRoom");
        Host.Frames(10);
        OpenEvent();
        Assert.Equal("Complete!", Status(1));
        Assert.Equal("Play", Status(2));
    }

    [Fact]
    public void TheEventStaysShutWhenItIsOffOrWithoutLives()
    {
        Save(("EvaUnlocked", 1));
        Load("MainMenu");
        Press<EventSelectButton>("EventSelectButton", "StartEvent");
        Assert.DoesNotContain("LevelSelectChristmas", LoadedScenes());

        OpenEvent();
        Save(("lifes", 0));
        Press<EventButton>("Level1", "StartLevel");
        Host.Frames(5);
        Assert.True(Active("notEnoughLivesPanel"));
        Assert.DoesNotContain("Game", LoadedScenes());
    }
}
