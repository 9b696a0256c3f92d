/*
 * Runs a cooldown stored in watchadtimerbuffer and shows it on UIManager's watch-ad panel while
 * the AdsRemainingToShow preference is 3 or more. StartCounter lowers counterValue each second and
 * saves it with a DateTime stamp. GoToMaximize runs on Awake and on regaining focus and takes the
 * real seconds since that stamp off the saved value. When the count drops below zero, Update stops
 * the coroutine and, if a countdown has run, sets AdsRemainingToShow back to 0. Devices under 2100
 * MB do this in UpdateNew every 10 seconds instead.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class CountDownTimer2 : MonoBehaviour
{
    public static CountDownTimer2 instance;
    public int counterValue = 20;
    private DateTime currentDate;
    private DateTime oldDate;
    private int value;
    public bool activatetimer;
    private bool isRamLessThan2GB;
    void Awake()
    {
        instance = this;
        // First-run seeding, so the GoToMaximize call below has a stored stamp to parse.
        if (PlayerPrefs.GetInt("timeronlyoncewatchadtimerbuffer") == 0)
        {
            PlayerPrefs.SetInt("watchadtimerbuffer", 0);

            PlayerPrefs.SetString("sysStringwatchadbuffer", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetString("sysStringwatchadbuffer", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("timeronlyoncewatchadtimerbuffer", 1);
        }
        GoToMaximize();
    }


    // Use this for initialization
    void Start()
    {
        if (SystemInfo.systemMemorySize < 2100)
        {
            isRamLessThan2GB = true;
        }
        // Lets the first Update or UpdateNew start StartCounter; nothing in this class sets it
        // again.
        activatetimer = true;
        if (isRamLessThan2GB)
        {
            InvokeRepeating("UpdateNew", 0.0f, 10f);
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isRamLessThan2GB)
            return;
        if (counterValue < 0)
        {
            StopCoroutine("StartCounter");
            PlayerPrefs.SetInt("watchadtimerbuffer", 0);
            // Every StartCounter tick sets watchadtimerbufferonly, so the reset below happens only
            // after a countdown has actually run.
            if (PlayerPrefs.GetInt("watchadtimerbufferonly") == 1)
            {
                if (PlayerPrefs.GetInt("AdsRemainingToShow") >= 3)
                {
                    PlayerPrefs.SetInt("AdsRemainingToShow", 0);
                    PlayerPrefs.SetInt("watchadtimerbufferonly", 0);
                }
            }
            // Held at -1 so later frames stay in this branch.
            counterValue = -1;

        }
        else
        {
            // Whole days are not shown. For example, 3725 seconds is shown as "01 H : 02 M : 05
            // S".
            TimeSpan span = TimeSpan.FromSeconds(counterValue);

            string result = string.Format("{0:D2} H : {1:D2} M : {2:D2} S",
                                          span.Hours,
                                           span.Minutes,
                                           span.Seconds);
            if (UIManager.instance != null)
            {
                if (PlayerPrefs.GetInt("AdsRemainingToShow") >= 3)
                {
                    UIManager.instance.watchAdPanelText.text = result;
                }
            }
        }
        if (activatetimer)
        {
            StopCoroutine("StartCounter");
            StartCoroutine("StartCounter");
            activatetimer = false;
        }
    }

    /// <summary>
    /// Does the same steps as Update on the 10-second schedule used by low-memory devices, which
    /// skip Update.
    /// </summary>
    void UpdateNew()
    {
        if (counterValue < 0)
        {
            StopCoroutine("StartCounter");
            PlayerPrefs.SetInt("watchadtimerbuffer", 0);
            if (PlayerPrefs.GetInt("watchadtimerbufferonly") == 1)
            {
                if (PlayerPrefs.GetInt("AdsRemainingToShow") >= 3)
                {
                    PlayerPrefs.SetInt("AdsRemainingToShow", 0);
                    PlayerPrefs.SetInt("watchadtimerbufferonly", 0);
                }
            }
            counterValue = -1;

        }
        else
        {
            TimeSpan span = TimeSpan.FromSeconds(counterValue);

            string result = string.Format("{0:D2} H : {1:D2} M : {2:D2} S",
                                          span.Hours,
                                           span.Minutes,
                                           span.Seconds);
            if (UIManager.instance != null)
            {
                if (PlayerPrefs.GetInt("AdsRemainingToShow") >= 3)
                {
                    UIManager.instance.watchAdPanelText.text = result;
                }
            }
        }
        if (activatetimer)
        {
            StopCoroutine("StartCounter");
            StartCoroutine("StartCounter");
            activatetimer = false;
        }
    }

    /// <summary>
    /// Stamps the pause time so that GoToMaximize measures the time away from it.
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

    IEnumerator StartCounter()
    {
        yield return new WaitForSeconds(1);
        counterValue--;
        // Marks that a countdown has run. The expiry branch in Update and UpdateNew reads this
        // mark.
        PlayerPrefs.SetInt("watchadtimerbufferonly", 1);
        PlayerPrefs.SetInt("watchadtimerbuffer", counterValue);
        PlayerPrefs.SetString("sysStringwatchadbuffer", System.DateTime.Now.ToBinary().ToString());
        // Starts the next one-second step by name, so StopCoroutine("StartCounter") in Update ends
        // the chain.
        StartCoroutine("StartCounter");
    }

    public void GoToMinimize()
    {
        PlayerPrefs.SetString("sysStringwatchadbuffer", System.DateTime.Now.ToBinary().ToString());
    }

    public void GoToMaximize()
    {

        currentDate = System.DateTime.Now;
        long savedStamp = System.Convert.ToInt64(PlayerPrefs.GetString("sysStringwatchadbuffer"));

        oldDate = System.DateTime.FromBinary(savedStamp);

        // Example: 3600 saved and 1000 seconds away leaves 2600. If more time has passed than was
        // saved, the result is negative, and the next Update treats the cooldown as over.
        counterValue = PlayerPrefs.GetInt("watchadtimerbuffer") - (int)(currentDate - oldDate).TotalSeconds;
        PlayerPrefs.SetInt("watchadtimerbuffer", counterValue);
        // A fresh stamp, so this time away is not taken off twice.
        PlayerPrefs.SetString("sysStringwatchadbuffer", System.DateTime.Now.ToBinary().ToString());
    }
}
