/*
 * Covers gem purchases, the special deals and the ads that pay gems. Timers are tested by
 * rewriting saved time stamps with MoveStampBack, then regaining focus and running a frame before
 * reading the counters. Counter keys such as specialfoodtimer hold seconds left, and the sysString
 * keys hold the stamps. Some tests reset the host on the same data folder to model a new launch.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The store, the special deals and the ads that pay gems.</summary>
public class ShopTests : GameTest
{
    /// <summary>
    /// Writes the key as the text of DateTime.ToBinary for a moment that many seconds ago, so code
    /// reading that stamp sees that much more elapsed time.
    /// </summary>
    static void MoveStampBack(string key, int seconds)
    {
        PlayerPrefs.SetString(key, DateTime.Now.AddSeconds(-seconds).ToBinary().ToString());
    }

    [Fact]
    public void StoreOpensFromARoomAndAnUnpaidGemPackCreditsNothing()
    {
        // With no test purchase result set, pressing the 550 pack leaves the 50 gems and shows
        // neither popup.
        Save(("Gems", 50));
        Load("Story2");
        Press<UIManager>("UI", "LoadStore");
        Assert.Contains("Store", LoadedScenes());

        Press<Store>("Store", "homedesigndreams550gems");
        Assert.Equal(50, GameConstants.Gems);
        Assert.False(Active("Store/storewaitPopUp"));
        Assert.False(Active("Store/youReceivedGemsPopup"));

        // Exit disables the store canvas, and LoadStore enables it again.
        Press<Store>("Store", "ExitStore");
        Assert.False(Get<Canvas>("Store").enabled);
        Press<UIManager>("UI", "LoadStore");
        Assert.True(Get<Canvas>("Store").enabled);
    }

    [Fact]
    public void ClosingTheDealsStartsTheDealWhoseCountdownRunsUntilItEnds()
    {
        Load("Story2");
        Press<UIManager>("UI", "ShowDeals");
        Assert.Contains("SpecialDeal", LoadedScenes());
        Assert.True(Active("SpecialDealsUI/mainPanel/Deal1"));

        Press<SpecialDealsUI>("SpecialDealsUI", "Exit");
        Host.Frames(2);
        Assert.DoesNotContain("SpecialDeal", LoadedScenes());
        Assert.True(UIManager.instance.dealsButton.activeSelf);
        Host.Wait(3);
        // A 24-hour deal read after three seconds shows 23:59:5x, and the deals status matches the
        // button's timer text.
        Assert.StartsWith("00:23:59:5", UIManager.instance.dealsTimerText.text);
        Assert.Equal(UIManager.instance.dealsTimerText.text, SpecialDeals.instance.status);

        // Moving the stamp back two days, past the 86400-second deal, hides the deals button and
        // empties the status.
        MoveStampBack("sysStringSpecialfood", 2 * 86400);
        Host.Focus(true);
        Host.Frame();
        Assert.False(UIManager.instance.dealsButton.activeSelf);
        Assert.Equal("", SpecialDeals.instance.status);

        // a launch with the event on offers the event deals, counted down by their own timer
        Save(("isChristmasEventOn", 1));
        Host.Reset(data);
        Scenes.RegisterAll();
        Load("MainMenu");
        Load("Story2");
        Press<UIManager>("UI", "ShowDeals");
        Assert.True(Active("SpecialDealsUI/mainPanel/Deal7"));
        Press<SpecialDealsUI>("SpecialDealsUI", "Exit");
        Host.Wait(3);
        Assert.StartsWith("00:23:59:5", UIManager.instance.dealsTimerText.text);
        // 86400 seconds less the three waited must land in 86390–86399.
        Assert.InRange(PlayerPrefs.GetInt("specialtwofoodtimerchristmas"), 86390, 86399);
    }

    [Fact]
    public void EachWatchedAdPaysGemsUntilThreeThenThePanelGreysUntilTheWaitEnds()
    {
        Load("Story2");
        // The panel opens at 3 / 3. Each watched ad pays 20, so three pay 60, after which the
        // panel greys and shows a three-hour wait.
        Press<UIManager>("UI", "ShowWatchAdPanel", true);
        Assert.Equal("3 / 3", UIManager.instance.watchAdPanelText.text);
        Press<UIManager>("UI", "WatchAd");
        Assert.Equal(20, GameConstants.Gems);
        Assert.True(UIManager.instance.gemsReceivedPanel.activeSelf);
        Assert.False(UIManager.instance.watchAdPanel.activeSelf);

        Press<UIManager>("UI", "WatchAd");
        Press<UIManager>("UI", "WatchAd");
        Press<UIManager>("UI", "ShowWatchAdPanel", true);
        Assert.Equal(60, GameConstants.Gems);
        Assert.True(UIManager.instance.watchAdPanelGary.activeSelf);
        Assert.False(UIManager.instance.watchAdPanelNormal.activeSelf);
        Assert.Equal("03 H : 00 M : 00 S", UIManager.instance.watchAdPanelText.text);

        Host.Wait(2);
        // Moving the buffer stamp back three hours ends the wait, so the panel returns to normal
        // at 3 / 3.
        MoveStampBack("sysStringwatchadbuffer", 3 * 3600);
        Host.Focus(true);
        Host.Frame();
        Press<UIManager>("UI", "ShowWatchAdPanel", true);
        Assert.Equal("3 / 3", UIManager.instance.watchAdPanelText.text);
        Assert.True(UIManager.instance.watchAdPanelNormal.activeSelf);
    }

    [Fact]
    public void FocusRegainedWithoutAPauseTakesNoRunningTimeOffAnyTimer()
    {
        // a launch with every countdown running: a life to come, ads held back, the deal timers
        (string counter, string stamp, int value)[] timers =
        {
            ("lifestimerbuffer", "sysStringlifesbuffer", 1800), ("watchadtimerbuffer", "sysStringwatchadbuffer", 10800),
            ("specialfoodtimer", "sysStringSpecialfood", 86400), ("specialtwofoodtimer", "sysStringspecialtwofood", 86400),
            ("specialtwofoodtimerchristmas", "sysStringspecialtwofoodchristmas", 86400),
        };
        Save(timers.Select(t => (t.counter, t.value)).Concat(new[] { ("lifes", 3), ("AdsRemainingToShow", 3),
            ("specialdealoffercloseonce", 1), ("specialdealoffercloseoncechristmas", 1) }).ToArray());
        Host.Reset(data);
        Scenes.RegisterAll();
        Load("MainMenu");
        // ten minutes of play since the last stamp, then an overlay takes the focus and gives it back
        foreach (var t in timers)
        {
            // Each stamp moves back 600 seconds, yet after focus returns each counter may have
            // dropped by at most 10, so the ten minutes are not taken off.
            MoveStampBack(t.stamp, 600);
        }
        Host.Wait(3);
        Host.Focus(true);
        Host.Frame();
        foreach (var t in timers)
        {
            Assert.InRange(PlayerPrefs.GetInt(t.counter), t.value - 10, t.value);
        }
    }

    [Fact]
    public void APaidGemPackCreditsItsGemsAndTurnsAdsOff()
    {
        Save(("Gems", 50));
        Load("Story2");
        Press<UIManager>("UI", "LoadStore");
        // A successful test purchase of the 1100 pack takes 50 to 1150 gems, updates the shown
        // balance, opens the received popup and sets purchasednoads.
        IAP.SetTestPurchaseResult("1100gemshomedesigndreams", true);
        Press<Store>("Store", "homedesigndreams1100gems");
        Assert.Equal(1150, GameConstants.Gems);
        Assert.Equal("1150", UIManager.instance.gemsValueText.text);
        Assert.Equal("1100", Get<Text>("Store/receivedCoinsText").text);
        Assert.True(Active("Store/youReceivedGemsPopup"));
        Assert.False(Active("Store/storePanel"));
        Assert.False(Active("Store/storewaitPopUp"));
        Assert.Equal(1, PlayerPrefs.GetInt("purchasednoads"));
    }

    [Fact]
    public void ARestoreWithNothingBoughtWritesNoFlags()
    {
        Load("Store");
        Press<Store>("Store", "Restoreclick");
        Assert.False(Active("Store/storewaitPopUp"));
        // The sum is 0 only if all four flags are unset.
        Assert.Equal(0, PlayerPrefs.GetInt("purchasednoads") + PlayerPrefs.GetInt("deal1_1") + PlayerPrefs.GetInt("deal2_1") + PlayerPrefs.GetInt("heartforever"));
    }

    [Fact]
    public void ADealWhosePartsAreAllBoughtIsSkippedAndABoughtPartIsHidden()
    {
        // Both parts of deal 1 and the first part of deal 2 are bought. Deal 1 is skipped, and
        // deal 2 is shown without its bought part.
        Save(("hideStory1Room2", 1), ("deal1_1", 1), ("deal2_1", 1), ("deal1_2", 1));
        Load("Story2");
        Host.Wait(1.5f);
        Assert.True(UIManager.instance.dealsButton.activeSelf);
        Assert.Equal(1, GameConstants.CurrentDealNumber);
        Press<UIManager>("UI", "ShowDeals");
        Assert.False(Active("SpecialDealsUI/mainPanel/Deal1"));
        Assert.True(Active("SpecialDealsUI/mainPanel/Deal2"));
        Assert.False(Active("Deal2/Deal1_2"));
        Assert.True(Active("Deal2/Deal2_2"));

        // With both parts of deals 1 to 6 bought there is no deal left to offer, so refreshing the
        // main panel hides the deals button.
        Save(Enumerable.Range(1, 6).SelectMany(n => new[] { ("deal1_" + n, 1), ("deal2_" + n, 1) }).ToArray());
        UIManager.instance.ShowMainPanel();
        Assert.False(UIManager.instance.dealsButton.activeSelf);
    }

    [Fact]
    public void NoAdReadyShowsTheNoAdsPanelAndAFourthAdPaysNothing()
    {
        Load("Story2");
        // With no ad ready the no-ads panel opens, nothing is paid and AdsRemainingToShow reads 0.
        Advertisement.adsReady = false;
        Press<UIManager>("UI", "WatchAd");
        Assert.True(UIManager.instance.noAdsAvailablePanel.activeSelf);
        Assert.Equal(0, GameConstants.Gems);
        Assert.Equal(0, PlayerPrefs.GetInt("AdsRemainingToShow"));

        Advertisement.adsReady = true;
        // Even with 3 saved and ads ready again, this WatchAd pays nothing and shows no gems
        // panel.
        Save(("AdsRemainingToShow", 3));
        Press<UIManager>("UI", "WatchAd");
        Assert.Equal(0, GameConstants.Gems);
        Assert.False(UIManager.instance.gemsReceivedPanel.activeSelf);
    }
}
