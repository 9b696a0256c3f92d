using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The event room: snowflake purchases, checkpoint rewards, the balance shown.</summary>
public class EventRoomTests : GameTest
{
    [Fact]
    public void APassedCheckpointPaysItsGemsAndTheBalanceShowsSnowflakes()
    {
        Save(("ChristmasCoins", 1000), ("CurrentChristmasLevel", 550));
        Load("Event01");
        Assert.Equal("1000", Get<Text>("EventContentChanger/coinsValueText").text);
        Assert.Equal("4", Get<Text>("EventContentChanger/levelNum").text);
        Assert.Equal("3", Get<Text>("winsCountText").text);
        Assert.Equal("10", Get<Text>("gemsReceivedText").text);
        Assert.Equal(10, GameConstants.Gems);
        Assert.Equal(1, PlayerPrefs.GetInt("CollectedEventReward549"));

        Press<Event1Flow>("GameManager", "BedPurchased");
        Assert.Equal(900, GameConstants.ChristmasCoins);
        Assert.Equal(1, PlayerPrefs.GetInt("ChristmasEvent_Bed"));
        Assert.Equal("900", Get<Text>("EventContentChanger/coinsValueText").text);
        Press<UIManager>("UI", "StartGame");
        Assert.True(Active("EventRewardSystem/mainPanel"));

        // one more event level won: the checkpoint pops again but is not paid twice
        GameConstants.CurrentChristmasLevel = 551;
        Load("Event01");
        Press<EventRewardSystem>("EventRewardSystem", "PopLastCompletedLevel");
        Press<EventRewardSystem>("EventRewardSystem", "PopLastCompletedLevel");
        Assert.True(Active("EventRewardSystem/CheckPop0"));
        Assert.Equal(10, GameConstants.Gems);

        Press<EventRewardSystem>("EventRewardSystem", "StartGame");
        Host.Frames(10);
        Assert.Contains("Game", LoadedScenes());
    }

    [Fact]
    public void ACheckpointPassedWithoutAVisitIsPaidOnceWhenItPops()
    {
        Save(("CurrentChristmasLevel", 551));
        Load("Event01");
        Assert.Equal(0, GameConstants.Gems);
        Press<EventRewardSystem>("EventRewardSystem", "PopLastCompletedLevel");
        Assert.Equal(10, GameConstants.Gems);
        Assert.Equal(1, PlayerPrefs.GetInt("CollectedEventReward549"));
        Press<EventRewardSystem>("EventRewardSystem", "PopLastCompletedLevel");
        Assert.Equal(10, GameConstants.Gems);
    }

    [Fact]
    public void TooFewSnowflakesLeaveTheBedLockedWithTheSnowNotice()
    {
        Save(("ChristmasCoins", 10));
        Load("Event01");
        Press<Event1Flow>("GameManager", "BedPurchased");
        Assert.True(Active("notEnoughCoinsPanel"));
        Assert.Equal("Not enough snowflakes!", Get<Text>("notEnoughMemoryPoints").text);
        Assert.Equal(10, GameConstants.ChristmasCoins);
        Assert.Equal(0, PlayerPrefs.GetInt("ChristmasEvent_Bed"));
    }
}
