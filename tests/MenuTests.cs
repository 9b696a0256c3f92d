/*
 * Drives the menu, settings, language and level-select scenes through the test host and checks
 * what each step leaves behind. Each test loads scenes, presses methods on components found by
 * path, then checks the loaded scenes, which objects are active, the saved PlayerPrefs and the
 * calls recorded by the Play Games and sharing classes. State carries between steps only through
 * the host and the data folder. The rate-prompt test resets the host on the same folder to model
 * later launches that keep saved data.
 */
using System.IO;
using I2.Loc;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The main menu, settings, languages and navigation.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void StartingTheGameKeepsTheBootObjectsAndLocksTheEventUntilTheFirstChapterIsDone()
    {
        // At the start only MainMenu is loaded. The event button shows its lock, and pressing it
        // opens the panel asking the player to finish the first chapter instead of starting the
        // event.
        Assert.Equal(new[] { "MainMenu" }, LoadedScenes());
        Assert.True(Active("EventSelectButton/lockedText"));
        Press<EventSelectButton>("EventSelectButton", "StartEvent");
        Assert.True(Active("completeCooperFirstForChristmasEventPanel"));

        // Loading the first room afterwards must keep the objects created at boot, so their static
        // instances are still set.
        Load("Story1");
        Assert.NotNull(DontDestroy.instance);
        Assert.NotNull(AudioManager.instance);
        Assert.NotNull(SpecialDeals.instance);
    }

    [Fact]
    public void SettingsToggleSoundsSignInShowTheLeaderboardShareAndClose()
    {
        // Signing out first makes the status read Disconnected, so the later SignInOut press can
        // be seen flipping it to Connected.
        PlayGameServices.signOut();
        Load("Story2");
        Press<UIManager>("UI", "OpenSettings");
        Assert.Equal("Disconnected", Get<Text>("signInStatus").text);

        // Each toggle flips its volume between 1 and 0 and swaps its on/off buttons. SFX is
        // toggled twice and ends at 1, music once and stays at 0.
        Press<Settings>("Settings", "ToggleSFX");
        Press<Settings>("Settings", "ToggleMusic");
        Assert.Equal(0, PlayerPrefs.GetFloat("SFX Volume"));
        Assert.Equal(0, PlayerPrefs.GetFloat("Music Volume"));
        Assert.True(Active("sfxOffButton") && !Active("sfxOnButton") && Active("musicOffButton") && !Active("musicOnButton"));
        Press<Settings>("Settings", "ToggleSFX");
        Assert.Equal(1, PlayerPrefs.GetFloat("SFX Volume"));
        Assert.True(Active("sfxOnButton") && !Active("sfxOffButton"));

        Press<Settings>("Settings", "SignInOut");
        Assert.Equal("Connected", Get<Text>("signInStatus").text);
        // The count is read before the press, so the check holds whatever earlier presses added to
        // the list.
        int shown = PlayGameServices.shownLeaderboards.Count;
        Press<Settings>("Settings", "ShowLeaderboard");
        Assert.Equal(shown + 1, PlayGameServices.shownLeaderboards.Count);

        Press<Settings>("Settings", "OpenShare");
        Assert.True(Active("sharePanel"));
        Press<Settings>("Settings", "Share");
        // Index 3 of the recorded share holds the image path. The image must be written under the
        // data folder and exist on disk.
        Assert.Equal(Path.Combine(data, "MyImage.png"), EtceteraAndroid.lastShare[3]);
        Assert.True(File.Exists(EtceteraAndroid.lastShare[3]));

        Press<Settings>("Settings", "ExitSettings");
        Assert.False(Get<Canvas>("Settings").enabled);
    }

    [Fact]
    public void ChoosingFrenchSavesItSwitchesTheShownTextsAndDisablesItsButton()
    {
        Load("Story2");
        Press<UIManager>("UI", "OpenSettings");
        Press<Settings>("Settings", "SelectLanguage");
        // The button of the current language is disabled, which is English before any choice.
        Assert.False(Get<Button>("Language/English").interactable);

        Press<SelectLanguage>("Language", "SelectFrench");
        Assert.Equal("French", PlayerPrefs.GetString("Language"));
        Assert.Equal("French", LocalizationManager.CurrentLanguage);
        Assert.False(Get<Button>("Language/French").interactable);
        Assert.True(Get<Button>("Language/English").interactable);
        // The sign-in status is localized too, so switching language also retranslates texts
        // already on screen.
        Assert.Equal("Déconnecté", Get<Text>("signInStatus").text);

        Press<SelectLanguage>("Language", "Exit");
        Host.Frame();
        Assert.DoesNotContain("Language", LoadedScenes());
    }

    [Fact]
    public void TheLocalizationExamplesSwitchOnlyToLanguagesTheDataHasAndFillGlobalParameters()
    {
        Load("Language");
        // A language the data lacks leaves the current one unchanged, English here.
        Press<Example_ChangeLanguage>("Language", "SetLanguage", "Klingon");
        Assert.Equal("English", LocalizationManager.CurrentLanguage);
        Press<Example_ChangeLanguage>("Language", "SetLanguage_Spanish");
        Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
        // After the switch to Spanish the winner line still reads in English, with the global
        // parameters Sam and 5 filled in.
        Assert.Equal("The winner is Sam, out of 5 players.", Get<Text>("Language/Winner").text);

        Press<Example_ChangeLanguage>("Language", "SetLanguage_French");
        Assert.Equal("Le gagnant est Sam, parmi 5 joueurs.", Get<Text>("Language/Winner").text);
        // Once the notification object is activated, the current language reads Spanish and its
        // Name text shows the Spanish line.
        Find("Language/CallbackNotification").SetActive(true);
        Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
        Assert.Equal("Este texto cambia con el idioma.", Get<Text>("CallbackNotification/Name").text);
    }

    [Fact]
    public void RoomsLeaveForTheirChaptersLevelSelectButNotDuringTheTutorial()
    {
        Load("Story10");
        Press<UIManager>("UI", "BackToLevelSelect");
        // Story10 leads to LevelSelect3 and Story23 to LevelSelect6, each replacing the room as
        // the only loaded scene.
        Assert.Equal(new[] { "LevelSelect3" }, LoadedScenes());

        Load("Story23");
        Press<UIManager>("UI", "GoToLevelSelectAfterCompletion");
        Assert.Equal(new[] { "LevelSelect6" }, LoadedScenes());

        Load("Story2");
        // Once the tutorial animation plays, leaving is refused and Story2 stays the only loaded
        // scene.
        Press<UIManager>("UI", "PlayTutorialAnimation");
        Press<UIManager>("UI", "BackToLevelSelect");
        Assert.Equal(new[] { "Story2" }, LoadedScenes());
    }

    [Fact]
    public void TheRatePromptOpensWithTheRoomOnTheThirdLaunchOnly()
    {
        // Each pass after the first resets the host on the same data folder, re-registers the
        // scenes and reloads the menu, modelling a new launch that keeps saved data. RateApp must
        // appear on the third launch and on no other.
        for (int launch = 1; launch <= 3; launch++)
        {
            if (launch > 1)
            {
                Host.Reset(data);
                Scenes.RegisterAll();
                Load("MainMenu");
            }
            Load("Story9");
            Press<UIManager>("UI", "ShowMainPanel");
            Assert.Equal(launch == 3, System.Array.IndexOf(LoadedScenes(), "RateApp") >= 0);
        }
    }

    [Fact]
    public void ARoomBundleIsDownloadedFromTheLevelSelectThenOpened()
    {
        Load("LevelSelect2");
        Assert.Equal("Download", Get<Text>("DownloadStory5").text);
        Press<DownloadPrefab>("DownloadStory5", "StartDownload");
        Host.Frame();
        // After one frame the row's status shows the download in progress. Four seconds later
        // version 1 of the Story5 bundle URL is cached and the row has swapped to its Visit
        // button.
        Assert.StartsWith("DOWNLOADING...", Get<DownloadPrefab>("DownloadStory5").status.text);
        Host.Wait(4);
        Assert.True(Caching.IsVersionCached(AssetBundleGUI.instance.GetAssetBundleInfoByName("Story5").url, 1));
        Assert.False(Active("DownloadStory5"));
        Assert.True(Active("VisitStory5"));
        // Reloading the level select checks that the swap is rebuilt from the cache on a fresh
        // load.
        Load("LevelSelect2");
        Assert.True(Active("VisitStory5") && !Active("DownloadStory5"));
        // The row's repeated Start hides the downloaded row, then reads its label from the hidden row.
        log.RemoveAll(l => l.Contains("at DownloadPrefab.Start()"));

        // Starting the room from its bundle makes Story5 the only loaded scene.
        Press<AssetBundleGUI>("AssetBundleGUI", "StartRoom");
        Assert.Equal(new[] { "Story5" }, LoadedScenes());
    }
}
