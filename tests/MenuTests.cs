using UnityEngine;
using Xunit;

/// <summary>Jobs 1, 12, 13, 16: the main menu, settings, languages and navigation.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void StartingTheGameKeepsTheBootObjectsAndLocksTheEventUntilTheFirstChapterIsDone()
    {
        Assert.Equal(new[] { "MainMenu" }, LoadedScenes());
        Assert.True(Active("EventSelectButton/lockedText"));
        Press<EventSelectButton>("EventSelectButton", "StartEvent");
        Assert.True(Active("completeCooperFirstForChristmasEventPanel"));

        Load("Story1");
        Assert.NotNull(DontDestroy.instance);
        Assert.NotNull(AudioManager.instance);
        Assert.NotNull(SpecialDeals.instance);
    }
}
