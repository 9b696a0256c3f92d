/*
 * Runs the special-deal countdown stored in specialfoodtimer and shows it in UIManager's
 * dealsTimerText as days:hours:minutes:seconds. Counting starts only once the
 * specialdealoffercloseonce preference is 1 or more. The display and expiry steps run only while
 * showchristmasdeal is 0. StartCounter lowers counterValue each second and saves it with a
 * DateTime stamp. GoToMaximize runs on Awake and on regaining focus and takes off the real seconds
 * since that stamp. On expiry the deals button is hidden and the coroutine stops. Each pause also
 * adds one to the SaveData value specialdealoffer.
 */
using UnityEngine.UI;
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class CountDownTimerRoom2 : MonoBehaviour
{
    public static CountDownTimerRoom2 instance;
    public int counterValue = 20;
    private DateTime currentDate;
    private DateTime oldDate;
    private int value;
    public bool activatetimer;
    private GameManager gm;
    private bool isRamLessThan2GB;

    void Awake()
    {
        instance = this;
        // First-run seeding, so the GoToMaximize call below has a stored stamp to parse.
        if (PlayerPrefs.GetInt("timeronlyoncespecialfoodtimer") == 0)
        {
            PlayerPrefs.SetInt("specialfoodtimer", 0);

            PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("timeronlyoncespecialfoodtimer", 1);
        }
        GoToMaximize();
    }



    void Start()
    {
        // systemMemorySize is in megabytes. Below 2100, Update returns early and UpdateNew runs
        // instead.
        if (SystemInfo.systemMemorySize < 2100)
        {
            isRamLessThan2GB = true;
        }
        // Stays true until specialdealoffercloseonce reaches 1, so the start is tried again on
        // each update until then.
        activatetimer = true;
        gm = FindObjectOfType(typeof(GameManager)) as GameManager;
        if (isRamLessThan2GB)
        {
            // Runs every 10 seconds on low-memory devices, which skip Update.
            InvokeRepeating("UpdateNew", 0.0f, 10f);
        }
    }
    /// <summary>
    /// Does the same steps as Update on the slower low-memory schedule.
    /// </summary>
    void UpdateNew()
    {
        if (PlayerPrefs.GetInt("specialdealoffercloseonce") >= 1)
        {
            if (PlayerPrefs.GetInt("showchristmasdeal") == 0)
            {
                if (counterValue < 0)
                {
                    // Set to 1 rather than left negative, so later calls take the display branch
                    // instead of repeating this expiry handling. With the coroutine stopped, it
                    // stays at 1.
                    counterValue = 1;

                    // dealpopupclose is cleared right after use, so this branch acts once each
                    // time the flag is set.
                    if (PlayerPrefs.GetInt("dealpopupclose") == 1)
                    {
                        if (UIManager.instance != null)
                        {
                            UIManager.instance.dealsButton.SetActive(false);
                        }
                        PlayerPrefs.SetInt("dealpopupclose", 0);
                    }

                    PlayerPrefs.SetInt("specialfoodtimer", 0);
                    if (PlayerPrefs.GetInt("specialfoodtimer") >= 0)
                    {
                        if (UIManager.instance != null)
                        {
                            UIManager.instance.dealsButton.SetActive(false);
                        }
                    }
                    if (UIManager.instance != null)
                    {
                        UIManager.instance.dealsButton.SetActive(false);
                    }
                    StopCoroutine("StartCounter");

                }
                else
                {
                    TimeSpan span = TimeSpan.FromSeconds(counterValue);

                    // Example: 90061 seconds is shown as "01:01:01:01".
                    string result = string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}",
                        span.Days,
                                                  span.Hours,
                                                  span.Minutes,
                                               span.Seconds);
                    if (UIManager.instance != null)
                    {
                        UIManager.instance.dealsTimerText.text = result;
                    }
                }
            }
        }
        if (activatetimer)
        {
            if (PlayerPrefs.GetInt("specialdealoffercloseonce") >= 1)
            {
                StopCoroutine("StartCounter");
                StartCoroutine("StartCounter");
                activatetimer = false;
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isRamLessThan2GB)
            return;
        // Both preferences are read every frame. While either gate fails, the count is neither
        // shown nor checked for expiry, though a coroutine that has already started keeps ticking.
        if (PlayerPrefs.GetInt("specialdealoffercloseonce") >= 1)
        {
            if (PlayerPrefs.GetInt("showchristmasdeal") == 0)
            {
                if (counterValue < 0)
                {
                    counterValue = 1;

                    if (PlayerPrefs.GetInt("dealpopupclose") == 1)
                    {
                        if (UIManager.instance != null)
                        {
                            UIManager.instance.dealsButton.SetActive(false);
                        }
                        PlayerPrefs.SetInt("dealpopupclose", 0);
                    }

                    PlayerPrefs.SetInt("specialfoodtimer", 0);
                    if (PlayerPrefs.GetInt("specialfoodtimer") >= 0)
                    {
                        if (UIManager.instance != null)
                        {
                            UIManager.instance.dealsButton.SetActive(false);
                        }
                    }
                    StopCoroutine("StartCounter");

                }
                else
                {
                    TimeSpan span = TimeSpan.FromSeconds(counterValue);

                    string result = string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}",
                        span.Days,
                                                  span.Hours,
                                                  span.Minutes,
                                               span.Seconds);
                    if (UIManager.instance != null)
                    {
                        UIManager.instance.dealsTimerText.text = result;
                    }
                }
            }
        }
        // Starts the once-a-second coroutine only after specialdealoffercloseonce reaches 1. Until
        // then activatetimer stays true and this check repeats each frame.
        if (activatetimer)
        {
            if (PlayerPrefs.GetInt("specialdealoffercloseonce") >= 1)
            {
                StopCoroutine("StartCounter");
                StartCoroutine("StartCounter");
                activatetimer = false;
            }

        }
    }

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

    IEnumerator StartCounter()
    {
        yield return new WaitForSeconds(1);
        counterValue--;
        PlayerPrefs.SetInt("specialfoodtimer", counterValue);
        PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
        StartCoroutine("StartCounter");
    }

    /// <summary>
    /// Saves the stamp and the current count on pause, then adds one to the SaveData
    /// specialdealoffer value, so every pause raises it by one.
    /// </summary>
    public void GoToMinimize()
    {
        PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
        PlayerPrefs.SetInt("specialfoodtimer", counterValue);
        SaveData.instance.SetInt("specialdealoffer", SaveData.instance.GetInt("specialdealoffer", 0) + 1);
    }

    public void GoToMaximize()
    {

        currentDate = System.DateTime.Now;
        long savedStamp = System.Convert.ToInt64(PlayerPrefs.GetString("sysStringSpecialfood"));

        oldDate = System.DateTime.FromBinary(savedStamp);

        // Example: 5000 saved and 1200 seconds away leaves 3800. A negative result is handled as
        // expiry on the next update.
        counterValue = PlayerPrefs.GetInt("specialfoodtimer") - (int)(currentDate - oldDate).TotalSeconds;
        PlayerPrefs.SetInt("specialfoodtimer", counterValue);
        // A fresh stamp, so this time away is not taken off twice.
        PlayerPrefs.SetString("sysStringSpecialfood", System.DateTime.Now.ToBinary().ToString());
    }
}
