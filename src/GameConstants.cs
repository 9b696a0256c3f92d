/*
 * Stores the game's progress, currency, boosters, unlock flags, deal position and settings in
 * PlayerPrefs through static properties, with a few run-only flags beside them. Int values go
 * through the shared Get/Set pair, which supplies a per-key default for a missing key and saves
 * right after each write. The string and float settings call PlayerPrefs directly but also save on
 * each write. Other classes share this state through these properties: EventsManager reads lifes
 * and CurrentChristmasLevel, and SpecialDeals reads and advances CurrentDealNumber. The key
 * strings are therefore the saved data's format, and renaming one loses what was already stored.
 */
using UnityEngine;

/// <summary>
/// The saved game: each value lives in PlayerPrefs under its own name and is saved on every set.
/// The plain static fields last for one run only.
/// </summary>
public static class GameConstants
{
    // Match-three levels 1..546; event levels are numbered from 547 on (gui_script.exitLevelNumbers).
    public const int maxNumberOfMatch3Levels = 546;

    /// <summary>
    /// Set to true by EventsManager.StartEventLevel together with isPlayingEventLevel = 1; unlike
    /// that saved int, this flag is false again after a restart.
    /// </summary>
    public static bool playingEvent;
    public static bool visitingAssetBundleRoom;
    public static bool specialDealClosedJustNow;
    public static int InsideRoom;

    /// <summary>
    /// A key that was never written gives defaultValue, which is 0 unless the property passes its
    /// own default.
    /// </summary>
    static int Get(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    /// <summary>
    /// Saving on every write keeps each value on disk right away, but a run of several sets also
    /// writes the file several times.
    /// </summary>
    static void Set(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    public static int Coins { get { return Get("Coins"); } set { Set("Coins", value); } }
    public static int Gems { get { return Get("Gems"); } set { Set("Gems", value); } }
    public static int ChristmasCoins { get { return Get("ChristmasCoins"); } set { Set("ChristmasCoins", value); } }
    /// <summary>
    /// A new save starts with 5 lives; EventsManager opens its not-enough-lives panel when this is
    /// below 1.
    /// </summary>
    public static int lifes { get { return Get("lifes", 5); } set { Set("lifes", value); } }
    public static int Level { get { return Get("Level", 1); } set { Set("Level", value); } }
    /// <summary>
    /// Defaults to 547, the first event level. EventsManager.Awake marks levels 547 up to this
    /// value minus one as completed, so the default marks none and a value of 550 marks 547, 548
    /// and 549.
    /// </summary>
    public static int CurrentChristmasLevel { get { return Get("CurrentChristmasLevel", maxNumberOfMatch3Levels + 1); } set { Set("CurrentChristmasLevel", value); } }
    public static int tornado { get { return Get("tornado"); } set { Set("tornado", value); } }
    public static int glove { get { return Get("glove"); } set { Set("glove", value); } }
    public static int fireworks { get { return Get("fireworks"); } set { Set("fireworks", value); } }
    public static int HeartForeverPurchased { get { return Get("HeartForeverPurchased"); } set { Set("HeartForeverPurchased", value); } }
    public static int isPlayingEventLevel { get { return Get("isPlayingEventLevel"); } set { Set("isPlayingEventLevel", value); } }
    public static int WatchedAdOnLevelEnd { get { return Get("WatchedAdOnLevelEnd"); } set { Set("WatchedAdOnLevelEnd", value); } }
    public static int GameLaunchCounterForRate { get { return Get("GameLaunchCounterForRate"); } set { Set("GameLaunchCounterForRate", value); } }
    public static int EvaUnlocked { get { return Get("EvaUnlocked"); } set { Set("EvaUnlocked", value); } }
    public static int ThreeUnlocked { get { return Get("ThreeUnlocked"); } set { Set("ThreeUnlocked", value); } }
    public static int FourUnlocked { get { return Get("FourUnlocked"); } set { Set("FourUnlocked", value); } }
    public static int FiveUnlocked { get { return Get("FiveUnlocked"); } set { Set("FiveUnlocked", value); } }
    public static int RachelUnlocked { get { return Get("RachelUnlocked"); } set { Set("RachelUnlocked", value); } }
    public static int SevenUnlocked { get { return Get("SevenUnlocked"); } set { Set("SevenUnlocked", value); } }
    public static int ChristmasCompleted { get { return Get("ChristmasCompleted"); } set { Set("ChristmasCompleted", value); } }
    public static int ShowedChristmasStoryUnlockAnimation { get { return Get("ShowedChristmasStoryUnlockAnimation"); } set { Set("ShowedChristmasStoryUnlockAnimation", value); } }
    public static int ShowedChristmasStoryUnlockAnimationBefore { get { return Get("ShowedChristmasStoryUnlockAnimationBefore"); } set { Set("ShowedChristmasStoryUnlockAnimationBefore", value); } }
    /// <summary>
    /// SpecialDeals copies this in Awake and ProcessDeals, and writes it when it moves to a later
    /// deal or starts one.
    /// </summary>
    public static int CurrentDealNumber { get { return Get("CurrentDealNumber"); } set { Set("CurrentDealNumber", value); } }
    public static int isChristmasEventOn { get { return Get("isChristmasEventOn"); } set { Set("isChristmasEventOn", value); } }
    public static int MiddleOfGame { get { return Get("MiddleOfGame"); } set { Set("MiddleOfGame", value); } }

    public static string Language
    {
        // This key is separate from the one the localization manager keeps, and nothing shown
        // copies one into the other.
        get { return PlayerPrefs.GetString("Language", "English"); }
        set { PlayerPrefs.SetString("Language", value); PlayerPrefs.Save(); }
    }

    public static string levelToStart
    {
        // GameManager.Awake writes the room's scene name here; before any room has loaded, this
        // reads as empty.
        get { return PlayerPrefs.GetString("levelToStart", string.Empty); }
        set { PlayerPrefs.SetString("levelToStart", value); PlayerPrefs.Save(); }
    }

    public static float SFXVolume
    {
        // The stored key contains a space, unlike the property name; a missing key gives full
        // volume, 1.
        get { return PlayerPrefs.GetFloat("SFX Volume", 1); }
        set { PlayerPrefs.SetFloat("SFX Volume", value); PlayerPrefs.Save(); }
    }

    public static float MusicVolume
    {
        get { return PlayerPrefs.GetFloat("Music Volume", 1); }
        set { PlayerPrefs.SetFloat("Music Volume", value); PlayerPrefs.Save(); }
    }

    /// <summary>
    /// Under 2100 MB of memory, as the timers count it.
    /// </summary>
    public static bool isLowEndDevice()
    {
        // systemMemorySize is in megabytes, so a 2048 MB device counts as low-end and a 3072 MB
        // one does not.
        return SystemInfo.systemMemorySize < 2100;
    }
}
