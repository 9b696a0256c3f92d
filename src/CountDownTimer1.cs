/*
 * Runs the life-refill countdown. While GameConstants.lifes is below 5, an 1800-second period
 * runs, and each expiry adds one life, up to 5. The StartCounter coroutine lowers counterValue
 * once a second and saves it to lifestimerbuffer, with a DateTime stamp in sysStringlifesbuffer.
 * Update shows the time, grants the life when the count drops below zero and starts the next
 * period; devices reporting under 2100 MB of memory use UpdateNew every 2 seconds instead.
 * GoToMaximize runs on Awake and on regaining focus; it takes off the real time spent away and
 * grants whole periods at once, so the timer keeps advancing while the app is closed.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class CountDownTimer1 : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the component that woke most recently.
    /// </summary>
    public static CountDownTimer1 instance;
    /// <summary>
    /// Seconds left in the current period. Below zero means the period has ended, and the next
    /// Update or UpdateNew grants a life.
    /// </summary>
    public int counterValue = 20;
    private DateTime currentDate;
    private DateTime oldDate;
    private int value;
    /// <summary>
    /// When true, the next Update or UpdateNew restarts StartCounter and clears the flag. Start
    /// sets it so the first frame begins ticking.
    /// </summary>
    public bool activatetimer;
    private bool isRamLessThan2GB;
    /// <summary>
    /// Seconds by which the last period overran while the app was away, as worked out by
    /// GoToMaximize. They are taken off the next 1800-second period so that the time is not lost.
    /// </summary>
    private int remainingCounterValue;
    void Awake()
    {
        instance = this;
        // First-run seeding writes a zero buffer and a current stamp once, so the GoToMaximize
        // call below has a stored stamp to parse.
        if (PlayerPrefs.GetInt("timeronlyoncelifestimerbuffer") == 0)
        {
            PlayerPrefs.SetInt("lifestimerbuffer", 0);

            PlayerPrefs.SetString("sysStringlifesbuffer", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetString("sysStringlifesbuffer", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("timeronlyoncelifestimerbuffer", 1);
        }
        // Catches up on the time since the stamp was last written, before Start or the first frame
        // runs.
        GoToMaximize();
    }


    // Use this for initialization
    void Start()
    {
        // systemMemorySize is in megabytes. Below 2100, Update returns early and UpdateNew is
        // scheduled instead.
        if (SystemInfo.systemMemorySize < 2100)
        {
            isRamLessThan2GB = true;
        }
        activatetimer = true;
        if (isRamLessThan2GB)
        {
            // Runs at once and then every 2 seconds. The coroutine still ticks each second, so
            // only the display and the checks become coarser.
            InvokeRepeating("UpdateNew", 0.0f, 2f);
        }
    }
    /// <summary>
    /// Does the same steps as Update on the slower schedule used by low-memory devices.
    /// </summary>
    void UpdateNew()
    {
        if (counterValue < 0)
        {
            StopCoroutine("StartCounter");
            PlayerPrefs.SetInt("lifestimerbuffer", 0);
            if (GameConstants.lifes < 5)
            {
                // lifeonlyonce is 1 only while a period is running, so one expired period grants
                // at most one life before the flag is cleared.
                if (PlayerPrefs.GetInt("lifeonlyonce") == 1)
                {
                    GameConstants.lifes++;
                    if (GameConstants.lifes >= 5)
                    {
                        if (UIManager.instance != null)
                            UIManager.instance.UpdateLives("0");
                    }

                    PlayerPrefs.SetInt("lifeonlyonce", 0);
                }
            }

            counterValue = -1;

        }
        else
        {
            // Hours are not shown, only minutes and seconds. For example, 1700 seconds is shown as
            // "28 : 20".
            TimeSpan span = TimeSpan.FromSeconds(counterValue);

            string result = string.Format("{0:D2} : {1:D2}",
                                          span.Minutes,
                                           span.Seconds);
            if (UIManager.instance != null)
            {
                UIManager.instance.UpdateLives(result);
            }
        }
        if (activatetimer)
        {
            StopCoroutine("StartCounter");
            StartCoroutine("StartCounter");
            activatetimer = false;
        }
        // Starts a new period when lives are short and none is running. Its length is 1800 seconds
        // less any carried overrun, so an overrun of 100 gives 1700. lifeonlyonce is set so that
        // its expiry grants a life.
        if (GameConstants.lifes < 5)
        {
            if (PlayerPrefs.GetInt("lifestimerbuffer") <= 0)
                if (PlayerPrefs.GetInt("lifeonlyonce") == 0)
                {
                    counterValue = 1800 - remainingCounterValue;

                    activatetimer = true;
                    // Saved at once with a fresh stamp, so a pause before the first tick still
                    // resumes from this value.
                    PlayerPrefs.SetInt("lifestimerbuffer", (1800 - remainingCounterValue));
                    remainingCounterValue = 0;
                    PlayerPrefs.SetString("sysStringlifesbuffer", System.DateTime.Now.ToBinary().ToString());
                    PlayerPrefs.SetInt("lifeonlyonce", 1);
                }
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isRamLessThan2GB)
            return;
        // Runs before the restart check below, so in a single frame an expired period can grant
        // its life and the next period can begin.
        if (counterValue < 0)
        {
            StopCoroutine("StartCounter");
            PlayerPrefs.SetInt("lifestimerbuffer", 0);
            if (GameConstants.lifes < 5)
            {
                if (PlayerPrefs.GetInt("lifeonlyonce") == 1)
                {
                    Debug.Log("GameConstants.lifes++ " + GameConstants.lifes);

                    GameConstants.lifes++;
                    if (GameConstants.lifes >= 5)
                    {
                        if (UIManager.instance != null)
                        {
                            UIManager.instance.UpdateLives("0");
                        }
                        // At full lives no period follows, so any carried overrun is dropped.
                        remainingCounterValue = 0;
                    }

                    PlayerPrefs.SetInt("lifeonlyonce", 0);
                }
            }


            // Held at -1 so later frames stay in this branch until a new period starts.
            counterValue = -1;

        }
        else
        {
            TimeSpan span = TimeSpan.FromSeconds(counterValue);

            string result = string.Format("{0:D2} : {1:D2}",
                                          span.Minutes,
                                           span.Seconds);
            if (UIManager.instance != null)
            {
                UIManager.instance.UpdateLives(result);
            }
        }
        if (activatetimer)
        {
            StopCoroutine("StartCounter");
            StartCoroutine("StartCounter");
            activatetimer = false;
        }
        if (GameConstants.lifes < 5)
        {
            if (PlayerPrefs.GetInt("lifestimerbuffer") <= 0)
                if (PlayerPrefs.GetInt("lifeonlyonce") == 0)
                {

                    counterValue = 1800 - remainingCounterValue;

                    activatetimer = true;
                    PlayerPrefs.SetInt("lifestimerbuffer", (1800 - remainingCounterValue));
                    Debug.Log("remaining time : " + remainingCounterValue);
                    remainingCounterValue = 0;
                    PlayerPrefs.SetString("sysStringlifesbuffer", System.DateTime.Now.ToBinary().ToString());

                    PlayerPrefs.SetString("sysStringlifesbuffer", System.DateTime.Now.ToBinary().ToString());
                    PlayerPrefs.SetInt("lifeonlyonce", 1);
                }
        }
    }

    /// <summary>
    /// Stamps the pause time so that GoToMaximize measures the time away from this moment.
    /// </summary>
    void OnApplicationPause(bool isGamePause)
    {
        if (isGamePause)
        {
            this.GoToMinimize();
        }
    }

    void OnApplicationFocus(bool isGameFocus)
    {
        if (isGameFocus)
        {
            this.GoToMaximize();
        }
    }

    /// <summary>
    /// Ticks one second, saves the remaining value with its time stamp, then restarts itself;
    /// StopCoroutine by name elsewhere is what ends the chain.
    /// </summary>
    IEnumerator StartCounter()
    {
        yield return new WaitForSeconds(1);
        counterValue--;
        PlayerPrefs.SetInt("lifestimerbuffer", counterValue);
        PlayerPrefs.SetString("sysStringlifesbuffer", System.DateTime.Now.ToBinary().ToString());
        StartCoroutine("StartCounter");
    }

    public void GoToMinimize()
    {
        PlayerPrefs.SetString("sysStringlifesbuffer", System.DateTime.Now.ToBinary().ToString());
    }

    public void GoToMaximize()
    {

        currentDate = System.DateTime.Now;
        long savedStamp = System.Convert.ToInt64(PlayerPrefs.GetString("sysStringlifesbuffer"));

        oldDate = System.DateTime.FromBinary(savedStamp);

        // Example: 4000 seconds away gives 2 whole periods. With 2 lives that becomes 4, and 4000
        // - 3600 = 400 seconds are left to take off the running period.
        int elapsedSeconds = (int)(currentDate - oldDate).TotalSeconds;
        int wholePeriods = elapsedSeconds / 1800;
        if (wholePeriods > 0)
        {
            // Five or more periods fill all lives whatever the current count is, and clear the
            // running period.
            if (wholePeriods >= 5)
            {
                GameConstants.lifes = 5;
                PlayerPrefs.SetInt("lifestimerbuffer", 0);
                PlayerPrefs.SetInt("lifeonlyonce", 0);
                Debug.Log(" GameConstants.lifes  1" + GameConstants.lifes);
            }
            else
            {
                if (GameConstants.lifes < 5)
                {
                    GameConstants.lifes = GameConstants.lifes + wholePeriods;
                    if (GameConstants.lifes >= 5)
                    {
                        GameConstants.lifes = 5;
                        PlayerPrefs.SetInt("lifestimerbuffer", 0);
                        PlayerPrefs.SetInt("lifeonlyonce", 0);
                        Debug.Log(" GameConstants.lifes  2" + GameConstants.lifes);
                    }
                }
                else
                {
                    GameConstants.lifes = 5;
                    PlayerPrefs.SetInt("lifestimerbuffer", 0);
                    PlayerPrefs.SetInt("lifeonlyonce", 0);
                    Debug.Log(" GameConstants.lifes  3" + GameConstants.lifes);
                }
            }
        }
        // Takes the leftover seconds off the saved time. With 1000 saved, 1000 - 400 leaves 600.
        // With 300 saved, the result is -100, meaning the period ended while away, and 100 seconds
        // carry into the next period.
        counterValue = elapsedSeconds - (wholePeriods * (1800));
        counterValue = PlayerPrefs.GetInt("lifestimerbuffer") - counterValue;
        if (counterValue < 0)
        {
            remainingCounterValue = Mathf.Abs(counterValue);
        }
        PlayerPrefs.SetInt("lifestimerbuffer", counterValue);
        // Full lives start no new period, so no overrun is kept.
        if (GameConstants.lifes >= 5)
            remainingCounterValue = 0;
        wholePeriods = 0;
        // A fresh stamp, so the next call does not count the same time away again.
        PlayerPrefs.SetString("sysStringlifesbuffer", System.DateTime.Now.ToBinary().ToString());
    }
}
