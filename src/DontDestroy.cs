using UnityEngine;
using UnityEngine.Advertisements;
using I2.Loc;

/// <summary>
/// Persistent helper from the main menu: shared particle prefabs, translations, the current room's
/// story header and the rewarded ads (at most 3 paid ads until CountDownTimer2 resets the count).
/// </summary>
public class DontDestroy : MonoBehaviour
{
    public static DontDestroy instance;
    public GameObject particle1;
    public GameObject beforeAfterParticles;
    public GameObject cleanDirtParticles;

    public string rewardedPlacement = "rewardedVideo";
    public int gemsPerAd = 20;
    // Wait after the third ad before CountDownTimer2 resets the count.
    public int adsResetSeconds = 10800;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        // One launch counted for the rate prompt that UIManager.ShowMainPanel opens on the third.
        GameConstants.GameLaunchCounterForRate++;
    }

    public string Translate(string key)
    {
        string translation = LocalizationManager.GetTranslation(key);
        print(key + " " + translation);
        return translation;
    }

    /// <summary>
    /// The header UIManager.ShowStory* put before story keys: "Room" plus the room's number over all
    /// chapters, or "Christmas Event" for the event room.
    /// </summary>
    public string GetCurrentRoom()
    {
        if (GameManager.instance == null)
        {
            return string.Empty;
        }
        int level = GameManager.instance.thisLevelNum;
        switch (GameManager.instance.thisChapterNum)
        {
            case 1: return "Room" + level;
            case 2: return "Room" + (4 + level);
            case 3: return "Room" + (8 + level);
            case 4: return "Room" + (12 + level);
            case 5: return "Room" + (17 + level);
            case 6: return "Room" + (22 + level);
            case 100: return "Christmas Event";
        }
        return string.Empty;
    }

    /// <summary>
    /// "AdsRemainingToShow" counts the ads watched; a finished ad pays gems while fewer than 3 were
    /// watched, and the third starts CountDownTimer2's wait.
    /// </summary>
    public void showRewardedAdVideo()
    {
        if (SaveData.instance.GetInt("AdsRemainingToShow", 0) >= 3)
        {
            return;
        }
        if (!Advertisement.IsReady())
        {
            UIManager.instance.ShowNoAdsAvailable();
            return;
        }
        Advertisement.Show(rewardedPlacement, new ShowOptions { resultCallback = OnRewardedAdResult });
    }

    void OnRewardedAdResult(ShowResult result)
    {
        if (result == ShowResult.Failed && UIManager.instance != null)
        {
            UIManager.instance.ShowNoAdsAvailable();
        }
        if (result != ShowResult.Finished)
        {
            return;
        }
        GameConstants.Gems += gemsPerAd;
        int watched = SaveData.instance.GetInt("AdsRemainingToShow", 0) + 1;
        SaveData.instance.SetInt("AdsRemainingToShow", watched);
        if (watched >= 3)
        {
            PlayerPrefs.SetInt("watchadtimerbuffer", adsResetSeconds);
            PlayerPrefs.SetString("sysStringwatchadbuffer", System.DateTime.Now.ToBinary().ToString());
            if (CountDownTimer2.instance != null)
            {
                CountDownTimer2.instance.counterValue = adsResetSeconds;
                CountDownTimer2.instance.activatetimer = true;
            }
        }
        PlayerPrefs.Save();
        if (UIManager.instance != null)
        {
            UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
            UIManager.instance.ShowGemsReceived(gemsPerAd);
        }
    }

    /// <summary>
    /// A finished ad doubles the room reward: ClaimReward pays 40 while WatchedAdOnLevelEnd is 1.
    /// </summary>
    public void showRewardedAdVideoLevelComplete()
    {
        if (!Advertisement.IsReady())
        {
            UIManager.instance.ShowNoAdsAvailable();
            return;
        }
        Advertisement.Show(rewardedPlacement, new ShowOptions { resultCallback = OnLevelCompleteAdResult });
    }

    void OnLevelCompleteAdResult(ShowResult result)
    {
        if (result != ShowResult.Finished)
        {
            return;
        }
        GameConstants.WatchedAdOnLevelEnd = 1;
        if (UIManager.instance != null)
        {
            UIManager.instance.totalGemsReceivedText.text = "40";
        }
    }
}
