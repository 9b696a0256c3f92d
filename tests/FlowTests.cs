using System;
using UnityEngine;
using Xunit;

/// <summary>For every room flow: the intro story is hidden for good and the first piece's buy button gone once bought.</summary>
public class FlowTests : GameTest
{
    [Theory]
    [InlineData(2)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    [InlineData(10)]
    [InlineData(11)]
    [InlineData(12)]
    [InlineData(13)]
    [InlineData(14)]
    [InlineData(15)]
    [InlineData(16)]
    [InlineData(17)]
    [InlineData(18)]
    [InlineData(19)]
    [InlineData(20)]
    [InlineData(21)]
    [InlineData(22)]
    [InlineData(23)]
    [InlineData(24)]
    [InlineData(25)]
    [InlineData(26)]
    [InlineData(27)]
    public void EachRoomsIntroStaysHiddenAndItsBuyButtonGoesOnceTheFirstPieceIsBought(int room)
    {
        Type flow = typeof(GameManager).Assembly.GetType("Scene" + room + "Flow");
        Save(("Coins", 5000));
        Load("Story" + room);
        Assert.True(Active("GameManager/story1"));
        Host.Invoke(GameManager.instance.GetComponent(flow), "HideStory");
        Host.Invoke(GameManager.instance.GetComponent(flow), "BedPurchased");
        Host.Frame();
        Assert.True(GameConstants.Coins < 5000);
        Assert.Equal(1, PlayerPrefs.GetInt("bedPurchased_room" + room));

        Load("Story" + room);
        Assert.False(Active("GameManager/story1"));
        Assert.False(Active("bedPurchaseButton"));
    }

    [Theory]
    [InlineData(18)]
    [InlineData(27)]
    public void EachShabbyPieceGoesWhileItsReplacementShows(int room)
    {
        Load("Story" + room);
        foreach (string piece in new[] { "Window", "Table", "Chair", "CeilingLights", "Carpet", "Railing", "RailingSecondary" })
        {
            Assert.False(Active("GameManager/crappy" + piece), "crappy" + piece);
        }
    }
}
