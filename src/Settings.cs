/*
 * Runs the settings menu. It mirrors the music and effects volumes in GameConstants as on/off
 * button pairs and shows or toggles the Play Games sign-in state through a localized status term.
 * It also opens links, the MoreGames and Language scenes, and the credits and sync panels, and
 * shares a stored image through the native share intent. Awake stores the component in the static
 * instance each time one wakes and grabs a camera found in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Prime31;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class Settings : MonoBehaviour
{
    public static event Action ScreenshotFinishedSaving;
    public static Settings instance;
    public GameObject inlinewebView;
    public GameObject sfxOnButton;
    public GameObject sfxOffButton;
    public GameObject musicOnButton;
    public GameObject musicOffButton;

    public Text signInStatus;
    public GameObject line;
    public GameObject sharePanel;
    public Camera Came;
    public GameObject syncPanel;

    public Texture2D shareImage;
    public string savedImagePath = string.Empty;
    public string shareImagePath;

    public GameObject creditsPanel;


    void Awake()
    {
        instance = this;
        // FindObjectOfType returns the first active camera it finds, so with several cameras the
        // choice isn't set here.
        Came = FindObjectOfType<Camera>();
    }

    // Use this for initialization
    void Start ()
    {
        UpdateSfxAndMusicButtons();
        if (PlayGameServices.isSignedIn())
        {
            // The Localize term, not the Text string, sets what the status label shows, so it
            // follows the current language.
            signInStatus.GetComponent<I2.Loc.Localize>().Term = "connected";
        }
        else
        {
            signInStatus.GetComponent<I2.Loc.Localize>().Term = "disconnected";
        }

        line.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void UpdateSfxAndMusicButtons()
    {
        // Volumes at or below 0.05 count as off, so a very low nonzero volume shows the off
        // button.
        if (GameConstants.MusicVolume <= 0.05f)
        {
            musicOffButton.SetActive(true);
            musicOnButton.SetActive(false);
        }
        else
        {
            musicOffButton.SetActive(false);
            musicOnButton.SetActive(true);
        }

        if (GameConstants.SFXVolume <= 0.05f)
        {
            sfxOffButton.SetActive(true);
            sfxOnButton.SetActive(false);
        }
        else
        {
            sfxOffButton.SetActive(false);
            sfxOnButton.SetActive(true);
        }
    }

    public void ToggleSFX()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Only an exact 1 is turned off; any other value, for example 0.5, becomes 1.
        if (GameConstants.SFXVolume == 1)
        {
            GameConstants.SFXVolume = 0;
        }
        else
        {
            GameConstants.SFXVolume = 1;
        }
        // AudioManager applies the new value before the buttons are redrawn from it.
        AudioManager.instance.UpdateSFXVolume();
        UpdateSfxAndMusicButtons();
    }

    public void ToggleMusic()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        if (GameConstants.MusicVolume == 1)
        {
            GameConstants.MusicVolume = 0;
        }
        else
        {
            GameConstants.MusicVolume = 1;
        }
        AudioManager.instance.UpdateMusicVolume();
        UpdateSfxAndMusicButtons();
    }

    public void feedback()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        Application.OpenURL("https://forms.example/feedback");
    }

    public void feedbackClose()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        inlinewebView.SetActive(false);
        EtceteraAndroid.inlineWebViewClose();
    }

    public void likeus()
    {
        Application.OpenURL("https://www.facebook.com/examplegamestudio/");
    }

    public void MoreGames()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Loaded additively so the current scene stays underneath.
        SceneManager.LoadScene("MoreGames", LoadSceneMode.Additive);
    }

    public void ExitSettings()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Only the canvas is disabled, so the object and its scripts stay alive and can be shown
        // again by re-enabling the canvas.
        GetComponent<Canvas>().enabled = false;
    }

    public void ShowLeaderboard()
    {
        LeaderboardManager.instance.ShowLeaderboard();
    }

    public void SignInOut()
    {
        if (PlayGameServices.isSignedIn())
        {
            PlayGameServices.signOut();
            signInStatus.GetComponent<I2.Loc.Localize>().Term = "disconnected";
        }
        else
        {
            // The label switches to connected as soon as authentication is started, before its
            // result is known.
            PlayGameServices.authenticate();
            signInStatus.GetComponent<I2.Loc.Localize>().Term = "connected";
        }
    }

    public void HideSync()
    {
        syncPanel.SetActive(false);
    }

    public void OpenShare()
    {
        shareImagePath = "Assets/PrileZo/ui/main_menu_flat.xaml_Bitmaps/share_img.png";
        sharePanel.SetActive(true);
    }

    public void Share()
    {
        // The coroutine yields before doing any work, so the share event below is logged before
        // the file is written.
        ScreenshotSaved();
        FacebookCombo.logEvent("share_button", null);
    }

    private void ScreenshotSaved()
    {
        StartCoroutine(SaveAndShare());
    }

    private IEnumerator SaveAndShare()
    {
        // Delays the write and share until the current frame has finished rendering.
        yield return new WaitForEndOfFrame();

        var bytes = shareImage.EncodeToPNG();
        string path = Application.persistentDataPath + "/MyImage.png";
        // Each share overwrites MyImage.png in persistent storage, and that path is handed to the
        // Android share intent.
        System.IO.File.WriteAllBytes(path, bytes);

        EtceteraAndroid.shareWithNativeShareIntent("Check out this Home Design Dream game! You'll love it! - http://links.example/app", "", "Share", path);
    }

    private IEnumerator SaveAndShareiOS()
    {
        yield return new WaitForEndOfFrame();
    }

    public void SelectLanguage()
    {
        // Loaded additively so settings stay underneath; SelectLanguage.Exit unloads it again.
        SceneManager.LoadScene("Language", LoadSceneMode.Additive);
    }

    public void ShoHideCredits(bool show)
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // The show flag sets the panel's active state directly, after the button sound plays.
        if (show)
        {
            creditsPanel.SetActive(true);
        }
        else
        {
            creditsPanel.SetActive(false);
        }
        
    }
}
