/*
 * Plays through rooms by saving starting PlayerPrefs, loading a Story scene and pressing the flow,
 * UI and unlock methods a player would trigger. It then checks coins, gems, saved keys, sprite
 * names and which objects are active. BuyBed and BuyAndConfirm bundle press sequences that several
 * tests share, and StopSliders ends the three-slider mini-games. Piece keys follow the pattern
 * Room2_Bed, Room2_Bed_option and Room2_Bed_canUnlock, and room rewards use keys such as
 * RewardAvailable_1_2 and LevelComplete_1_2.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Furniture and styles, stories, room intros, mini-games, the room reward.</summary>
public class RoomTests : GameTest
{
    /// <summary>
    /// The full story text: a shorter shown text means the typewriter has not finished.
    /// </summary>
    const string Story2 = "Room 2: let us make this place a home.";

    /// <summary>
    /// Returns the content of the Text component at a path, for checks where only the string
    /// matters.
    /// </summary>
    static string Text(string path)
    {
        return Get<Text>(path).text;
    }

    // room 2 with the intro story dismissed and the bed bought (its style panel open)
    void BuyBed(int coins)
    {
        // Coins are saved before the load so the room starts with that balance. 2000 affords the
        // bed and 50 does not.
        Save(("Coins", coins));
        Load("Story2");
        Press<Scene2Flow>("GameManager", "HideStory");
        Press<Scene2Flow>("GameManager", "ShowBottomUI");
        // Pressed in the order a player reaches them: the story is hidden and the bottom UI shown
        // before the bed is bought.
        Press<Scene2Flow>("GameManager", "BedPurchased");
    }

    /// <summary>
    /// Buys the piece under the named area as a tap would, popping its unlock button before
    /// unlocking, then confirms the default style.
    /// </summary>
    void BuyAndConfirm(string piece)
    {
        Press<UnlockButton>(piece + "Area/UnlockButton(Clone)", "PopInOut");
        Press<UnlockButton>(piece + "Area/UnlockButton(Clone)", "UnlockMyObject");
        Press<UIManager>("UI", "ConfirmApplyOption");
    }

    [Fact]
    public void BuyingThePieceSavesItsChosenStyleAndMakesTheNextPieceEligible()
    {
        BuyBed(2000);
        // From 2000 to 1880, so the bed costs 120 coins. Its bought flag becomes 1 and the counter
        // shows one of four pieces.
        Assert.Equal(1880, GameConstants.Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("Room2_Bed"));
        Assert.Equal("1/4", Text("objectsRemainingToUnlock"));
        Assert.True(Active("selectOptionsPanel"));

        // Option index 2 shows the sprite ending _3, so options count from zero while sprite names
        // count from one. The same shift gives chair option 1 the sprite Room2_Chair_2 in a later
        // test.
        Press<UIManager>("UI", "SelectImageForCurrentObject", 2);
        Assert.Equal("Room2_Bed_3", Get<Image>("BedSpot").sprite.name);
        Press<UIManager>("UI", "ConfirmApplyOption");
        Assert.Equal(2, PlayerPrefs.GetInt("Room2_Bed_option"));
        // Confirming saves the option and marks the wardrobe eligible, which makes its unlock
        // button appear.
        Assert.Equal(1, PlayerPrefs.GetInt("Room2_Wardrobe_canUnlock"));
        Assert.True(Active("WardrobeArea/UnlockButton(Clone)"));
        // the lamp, eligible too, stays hidden until its prerequisite, the chair, is bought
        Assert.Equal(1, PlayerPrefs.GetInt("Room2_Lamp_canUnlock"));
        Assert.False(Get<Image>("LampSpot/Lamp").enabled || Get<Button>("LampSpot/Lamp").interactable);
        Press<UnlockButton>("ChairArea/UnlockButton(Clone)", "PopInOut");
        Press<UnlockButton>("ChairArea/UnlockButton(Clone)", "UnlockMyObject");
        // The mouse press and one frame complete the chair purchase, after which the lamp is shown
        // and clickable.
        Host.PressMouse(0);
        Host.Frame();
        Assert.True(Get<Image>("LampSpot/Lamp").enabled && Get<Button>("LampSpot/Lamp").interactable);
    }

    [Fact]
    public void TheStoryTypesFinishesOnTheFirstPressThenClosesAndTheWardrobeStoryGoesOn()
    {
        BuyBed(2000);
        Press<UIManager>("UI", "ConfirmApplyOption");
        // Confirming the bed opens its story while it is still being typed. The first HideStory
        // finishes the text and the second closes the panel.
        Assert.True(Text("storyText").Length < Story2.Length);
        Press<UIManager>("UI", "HideStory");
        Assert.Equal(Story2, Text("storyText"));
        Press<UIManager>("UI", "HideStory");
        Assert.False(Active("storyPanel"));

        BuyAndConfirm("Wardrobe");
        Assert.True(Active("UI/charHappy"));
        // Two Space presses, each followed by a frame, move past the happy face to the wardrobe's
        // next story, which again starts mid-typing with the thinking face.
        Host.PressKey(KeyCode.Space);
        Host.Frame();
        Host.PressKey(KeyCode.Space);
        Host.Frame();
        Assert.True(Active("storyPanel") && Active("UI/charThinking"));
        Assert.True(Text("storyText").Length < Story2.Length);
    }

    [Fact]
    public void ChapterTwosStoryShowsNervousClementineWithHerNamePlate()
    {
        Save(("Coins", 2000), ("hideStory1Room5", 1));
        Load("Story5");
        // The bed's expression is set before buying, so the story shows that character's face and
        // name plate and none of Aaron's.
        Get<SceneObject>("Bed").charExpression = SceneObject.CharExpressions.ClementineNervous;
        Press<Scene5Flow>("GameManager", "BedPurchased");
        Press<UIManager>("UI", "ConfirmApplyOption");
        Assert.True(Active("UI/ClementineNervous") && Active("UI/ClementineNamePlate"));
        Assert.False(Active("UI/AaronSad") || Active("UI/AaronNamePlate"));
    }

    [Fact]
    public void ABoughtLampTakesTheChairsStyleAndHidesWhileTheChairIsLocked()
    {
        // the chair's Start refreshes the bought lamp before the lamp's own Start has run
        Save(("hideStory1Room2", 1), ("Room2_Chair", 1), ("Room2_Chair_option", 1), ("Room2_Lamp", 1), ("Room2_Lamp_option", 2));
        Load("Story2");
        Assert.Equal("Room2_Lamp_3", Get<Image>("Lamp").sprite.name);
        Assert.True(Get<Image>("Lamp").enabled);

        // Only the chair's bought flag is cleared. The lamp stays bought but must be hidden and
        // unclickable while the chair is locked.
        Save(("Room2_Chair", 0));
        Load("Story2");
        Assert.False(Get<Image>("Lamp").enabled || Get<Button>("Lamp").interactable);
    }

    [Fact]
    public void TheFirstRoomTutorialCleansBuysTheLetterDemolishesTheWallAndOffersTheCouch()
    {
        // Costs traced from 2000: cleaning takes 300 (to 1700), the letter 200 (to 1500) and the
        // wall 350 (to 1150). The counter moves from 0/7 to 3/7.
        Save(("Coins", 2000));
        Load("Story1");
        Assert.True(Active("GameManager/msg"));
        Assert.Equal("0/7", Text("objectsRemainingToUnlock"));
        Press<Scene1Flow>("GameManager", "CleanDirt");
        Assert.Equal(1700, GameConstants.Coins);
        Press<Scene1Flow>("GameManager", "PurchaseLetter2");
        Assert.Equal(1500, GameConstants.Coins);
        // Seven seconds pass before the second message is expected.
        Host.Wait(7);
        Assert.True(Active("GameManager/msg2"));
        Press<Scene1Flow>("GameManager", "UnlockDemolishedWall");
        Assert.Equal(1150, GameConstants.Coins);
        Assert.True(Active("GameManager/msg3"));
        Assert.Equal("3/7", Text("objectsRemainingToUnlock"));
        Press<Scene1Flow>("GameManager", "NextOnMsg3");
        Assert.True(Active("BedArea/UnlockButton(Clone)"));
    }

    static void StopSliders()
    {
        // Three rounds, one per slider: wait 2.5 seconds, press the mouse, run a frame. The
        // mini-games in this file close after the third round.
        for (int i = 0; i < 3; i++)
        {
            Host.Wait(2.5f);
            Host.PressMouse(0);
            Host.Frame();
        }
    }

    [Fact]
    public void TheUnplugMiniGameSavesItsResultClosesAndOpensTheNextPiece()
    {
        Save(("Coins", 1000));
        Load("Story3");
        // The first piece costs 330 (1000 to 670) and opens the mini-game scene on top of the
        // room.
        Press<Scene3Flow>("GameManager", "UnlockFirstObject");
        Assert.Equal(670, GameConstants.Coins);
        Assert.Contains("UnplugDevices", LoadedScenes());

        StopSliders();
        Assert.DoesNotContain("UnplugDevices", LoadedScenes());
        // On close the done flag is set and the started flag cleared, so a reload no longer
        // reopens the game.
        Assert.Equal(1, PlayerPrefs.GetInt("DevicesUnplugged"));
        Assert.Equal(0, PlayerPrefs.GetInt("StartedUnplugDevices"));
        Assert.True(Active("GameManager/story2"));
        Press<Scene3Flow>("GameManager", "MakeSecondObjectEligible");
        Assert.True(Active("WardrobeArea/UnlockButton(Clone)"));
    }

    [Fact]
    public void CompletingARoomWithTheAdPays40AndContinuesToLevelSelect()
    {
        // Saving both keys makes the room open on its completion panel.
        Save(("RewardAvailable_1_2", 1), ("LevelComplete_1_2", 1));
        Load("Story2");
        Assert.True(Active("roomCompletePanel"));
        Press<UIManager>("UI", "DoubleReward");
        // After three frames the doubled total reads 40, twice the 20 a plain claim pays, and the
        // double button can no longer be pressed.
        Host.Frames(3);
        Assert.Equal("40", Text("totalGemsReceivedText"));
        Assert.False(Get<Button>("doubleRewardButton").interactable);

        // The first ShowRewardScreen press shows the end text. The second goes on to the reward
        // panel, which is checked after 16 seconds.
        Press<UIManager>("UI", "ShowRewardScreen");
        Assert.Equal("Room 2 is finished. Well done!", Text("levelEndStoryText"));
        Press<UIManager>("UI", "ShowRewardScreen");
        Host.Wait(16);
        Assert.True(Active("rewardPanel") && Active("finalRewardScreen"));
        Press<UIManager>("UI", "ClaimReward");
        Assert.Equal(40, GameConstants.Gems);
        // Claiming credits the 40 gems and writes Rewarded_1_2.
        Assert.Equal(1, PlayerPrefs.GetInt("Rewarded_1_2"));
        Press<UIManager>("UI", "ContinueOnReward");
        Host.Frames(3);
        Assert.Contains("LevelSelect", LoadedScenes());
    }

    [Fact]
    public void TooFewCoinsKeepTheBedLockedAndABoughtBedIsNotOfferedAgain()
    {
        // With 50 coins the bed cannot be bought: the coins and the bed flag are unchanged and the
        // purchase button is still shown.
        BuyBed(50);
        Assert.True(Active("notEnoughCoinsPanel"));
        Assert.Equal(50, GameConstants.Coins);
        Assert.Equal(0, PlayerPrefs.GetInt("Room2_Bed"));
        Assert.True(Active("GameManager/bedPurchaseButton"));

        // With 2000 coins saved the purchase goes through. After reloading, neither the purchase
        // button nor a bed unlock button is shown, and the balance reads 1880.
        Save(("Coins", 2000));
        Press<Scene2Flow>("GameManager", "BedPurchased");
        Load("Story2");
        Assert.False(Active("GameManager/bedPurchaseButton"));
        Assert.Null(Program.Find("BedArea/UnlockButton(Clone)"));
        Assert.Equal("1/4", Text("objectsRemainingToUnlock"));
        Assert.Equal(1880, GameConstants.Coins);
    }

    [Fact]
    public void CancellingAStylePutsThePieceBackAndRefreshesTheLampThatFollowsIt()
    {
        Save(("hideStory1Room2", 1), ("Room2_Chair", 1), ("Room2_Chair_option", 1), ("Room2_Lamp_canUnlock", 1));
        Load("Story2");
        // The lamp's outline follows the chair's option: option 1 gives outline2, and previewing
        // option 2 gives outline3.
        Assert.Equal("Room2_Lamp_outline2", Get<Image>("Lamp").sprite.name);
        Press<SceneObject>("Chair", "SelectObject");
        Press<UIManager>("UI", "SelectImageForCurrentObject", 2);
        Assert.Equal("Room2_Lamp_outline3", Get<Image>("Lamp").sprite.name);
        // the lamp is refreshed from the chair here (an exception if the chair itself were refreshed)
        Press<UIManager>("UI", "CancelApplyOption");
        // Cancelling restores the chair's saved option 1, both its sprite and its value, and
        // closes the options panel.
        Assert.Equal("Room2_Chair_2", Get<Image>("Chair").sprite.name);
        Assert.Equal(1, PlayerPrefs.GetInt("Room2_Chair_option"));
        Assert.False(Active("selectOptionsPanel"));
    }

    [Fact]
    public void SkippingShowsTheWholeStoryAndArabicShowsItAtOnceRightAligned()
    {
        Load("Story2");
        Assert.True(Text("story1/Text").Length < Story2.Length);
        // Skip fills in the full story at once and hides its own button.
        Press<TypeWriterSkip>("story1/Skip", "Skip");
        Assert.Equal(Story2, Text("story1/Text"));
        Assert.False(Active("story1/Skip"));

        Load("Story2");
        // ForceSkip also fills in the text, and a second later the full text is still shown, so
        // typing does not resume.
        Host.Invoke(Get<UITextTypeWriter>("story1/Text"), "ForceSkip");
        Assert.Equal(Story2, Text("story1/Text"));
        Host.Wait(1);
        Assert.Equal(Story2, Text("story1/Text"));

        // With Arabic the typewriter is disabled and the text is shown whole, aligned to the
        // right.
        GameConstants.Language = "Arabic";
        Load("Story2");
        Assert.Equal(Story2, Text("story1/Text"));
        Assert.Equal(TextAnchor.MiddleRight, Get<Text>("story1/Text").alignment);
        Assert.False(Get<UITextTypeWriter>("story1/Text").enabled);
    }

    [Fact]
    public void AnUnclaimedRewardReopensOnEachLoadAndPays20OnlyOnce()
    {
        Save(("RewardAvailable_1_2", 1), ("LevelComplete_1_2", 1));
        // Loading twice without claiming still shows the panel each time.
        Load("Story2");
        Load("Story2");
        Assert.True(Active("roomCompletePanel"));
        Press<UIManager>("UI", "ClaimReward");
        Assert.Equal(20, GameConstants.Gems);
        // Claiming pays 20, disables the claim button and shows continue. The next load finds
        // RewardAvailable_1_2 at 0 and pays nothing more.
        Assert.False(Get<Button>("claimButton").interactable);
        Assert.True(Active("continueButton"));

        Load("Story2");
        Assert.False(Active("roomCompletePanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("RewardAvailable_1_2"));
        Assert.Equal(20, GameConstants.Gems);
    }

    [Fact]
    public void AReloadReopensAnUnfinishedMiniGameUntilItIsDone()
    {
        Save(("Coins", 1000));
        Load("Story3");
        Press<Scene3Flow>("GameManager", "UnlockFirstObject");
        // Reloading before the game is finished reopens it. After it is done a reload does not,
        // and no coins are charged again (still 670).
        Load("Story3");
        Assert.Contains("UnplugDevices", LoadedScenes());
        StopSliders();
        Load("Story3");
        Assert.DoesNotContain("UnplugDevices", LoadedScenes());
        Assert.Equal(670, GameConstants.Coins);

        // Marking the chair eligible in room 4 lets its unlock start the drain game. The started
        // flag alone makes the reload reopen it.
        Save(("Room4_Chair_canUnlock", 1));
        Load("Story4");
        Press<UnlockButton>("ChairArea/UnlockButton(Clone)", "UnlockMyObject");
        Assert.Equal(1, PlayerPrefs.GetInt("StartedDigADrain"));
        Load("Story4");
        Assert.Contains("DigADrain", LoadedScenes());
    }

    [Fact]
    public void ThePipeAndDrainMiniGamesSaveTheirResultsAndCloseWhenTheLastSliderStops()
    {
        Save(("Coins", 1000));
        Load("Story4");
        // The pipe and drain games each close when their last slider stops, and each sets its done
        // key.
        Press<Scene4Flow>("GameManager", "UnlockFirstObject");
        Assert.Contains("UnclogPipes", LoadedScenes());
        StopSliders();
        Assert.DoesNotContain("UnclogPipes", LoadedScenes());
        Assert.Equal(1, PlayerPrefs.GetInt("PipesUnclogged"));
        Assert.Equal(0, PlayerPrefs.GetInt("StartedUnclogPipes"));

        // Saving only the started flag is enough for the room to load with the drain game open.
        Save(("StartedDigADrain", 1));
        Load("Story4");
        StopSliders();
        Assert.DoesNotContain("DigADrain", LoadedScenes());
        Assert.Equal(1, PlayerPrefs.GetInt("DrainDug"));

        Save(("StartedDigADrainRoom7", 1));
        Load("Story7");
        Assert.Contains("DigADrainRoom7", LoadedScenes());
        StopSliders();
        Assert.DoesNotContain("DigADrainRoom7", LoadedScenes());
        Assert.Equal(1, PlayerPrefs.GetInt("DrainDugRoom7"));
        Assert.Equal(0, PlayerPrefs.GetInt("StartedDigADrainRoom7"));
    }
}
