using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The event's level list ("LevelSelectChristmas"). Event levels are numbered after the match-three
/// levels; those below CurrentChristmasLevel are the completed ones.
/// </summary>
public class EventsManager : MonoBehaviour
{
    public static EventsManager instance;
    public string eventName;
    public GameObject notEnoughLivesPanel;

    void Awake()
    {
        instance = this;
        // EventButton reads eventName + level == 1 as completed; written here before the buttons start.
        for (int level = GameConstants.maxNumberOfMatch3Levels + 1; level < GameConstants.CurrentChristmasLevel; level++)
        {
            PlayerPrefs.SetInt(eventName + level, 1);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Starts the event level's match-three game as UIManager.StartGame does for a room: without
    /// lives the panel opens, otherwise Loading then Game.
    /// </summary>
    public void StartEventLevel(int level)
    {
        if (AudioManager.instance != null)
        {
            AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        }
        if (GameConstants.lifes < 1)
        {
            notEnoughLivesPanel.SetActive(true);
            return;
        }
        GameConstants.CurrentChristmasLevel = level;
        GameConstants.isPlayingEventLevel = 1;
        GameConstants.playingEvent = true;
        // The picture behind the match-three board, as a room takes it.
        if (ScreenshotNow.inst != null)
        {
            ScreenshotNow.inst.CallTakeScreenShot_func();
        }
        StartCoroutine(LoadScene());
    }

    IEnumerator LoadScene()
    {
        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
        yield return null;
        AsyncOperation async = SceneManager.LoadSceneAsync("Game");
        async.allowSceneActivation = false;
        while (!async.isDone)
        {
            Loading.instance.UpdateLoading(async.progress);
            if (async.progress >= 0.9f)
            {
                async.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
