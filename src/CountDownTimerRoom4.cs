/*
 * Runs the seasonal deal countdown stored in specialtwofoodtimerchristmas. While showchristmasdeal
 * is 1, it is shown in UIManager's dealsTimerText as days:hours:minutes:seconds. Counting starts
 * once specialdealoffercloseoncechristmas is 1 or more. StartCounter lowers counterValue each
 * second and saves it with a DateTime stamp, and GoToMaximize, run on Awake and on regaining
 * focus, takes off the real seconds since that stamp. On expiry it may unload the SpecialDeal
 * scene and sets the specialdealoffer preference once. It also hides the deals button, and it
 * switches showchristmasdeal off when specialdealoffercloseoncechristmas is 6 or more. Update has
 * no memory check.
 */
using UnityEngine.SceneManagement;

using UnityEngine.UI;
using System;
using UnityEngine;
using System.Collections;

public class CountDownTimerRoom4 : MonoBehaviour
{
    public static CountDownTimerRoom4 instance;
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
        if (PlayerPrefs.GetInt("timeronlyoncespecialfoodtimerchristmas") == 0)
        {
            PlayerPrefs.SetInt("specialtwofoodtimerchristmas", 0);

            PlayerPrefs.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("timeronlyoncespecialfoodtimerchristmas", 1);
        }
        GoToMaximize();
    }



    void Start()
    {
        if (SystemInfo.systemMemorySize < 2100)
        {
            isRamLessThan2GB = true;
        }
        activatetimer = true;
        gm = FindObjectOfType(typeof(GameManager)) as GameManager;

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerPrefs.GetInt("specialdealoffercloseoncechristmas") >= 1)
        {
            if (PlayerPrefs.GetInt("showchristmasdeal") == 1)
            {
                if (counterValue < 0)
                {
                    print("close special deal -------- ------ " + PlayerPrefs.GetInt("dealpopupclosechristmas"));
                    // Set to 1 so later frames take the display branch rather than repeat these
                    // expiry steps.
                    counterValue = 1;

                    if (PlayerPrefs.GetInt("dealpopupclosechristmas") == 1)
                    {
                        // The SpecialDeal scene is unloaded, and
                        // GameConstants.specialDealClosedJustNow marked, only while a SpecialDeal
                        // instance exists. The flag is cleared either way.
                        if (SpecialDeal.instance != null)
                        {
                            SceneManager.UnloadSceneAsync("SpecialDeal");
                            GameConstants.specialDealClosedJustNow = true;
                        }
                        PlayerPrefs.SetInt("dealpopupclosechristmas", 0);
                    }

                    PlayerPrefs.SetInt("specialtwofoodtimerchristmas", 0);
                    // Guarded by dealOncechristmas, so specialdealoffer is set to 1 only once.
                    // This writes PlayerPrefs directly, as GoToMinimize does.
                    if (PlayerPrefs.GetInt("dealOncechristmas") == 0)
                    {
                        PlayerPrefs.SetInt("specialdealoffer", 1);
                        PlayerPrefs.SetInt("specialdealofferonetimechristmas", 0);
                        PlayerPrefs.SetInt("dealOncechristmas", 1);
                    }
                    if (PlayerPrefs.GetInt("specialtwofoodtimerchristmas") >= 0)
                    {
                        if (UIManager.instance != null)
                        {
                            UIManager.instance.dealsButton.SetActive(false);
                        }
                    }
                    // At 6 or more the seasonal deal is switched off, so the showchristmasdeal
                    // check above keeps this block from running on later frames.
                    if (PlayerPrefs.GetInt("specialdealoffercloseoncechristmas") >= 6)
                    {
                        PlayerPrefs.SetInt("showchristmasdeal", 0);
                    }
                    StopCoroutine("StartCounter");

                }
                else
                {
                    TimeSpan span = TimeSpan.FromSeconds(counterValue);

                    // Example: 172800 seconds is shown as "02:00:00:00".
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
            // Starts StartCounter only once specialdealoffercloseoncechristmas reaches 1.
            // activatetimer stays true until then, so the check repeats each frame.
            if (PlayerPrefs.GetInt("specialdealoffercloseoncechristmas") >= 1)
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
        PlayerPrefs.SetInt("specialtwofoodtimerchristmas", counterValue);
        PlayerPrefs.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
        StartCoroutine("StartCounter");
    }

    /// <summary>
    /// Stamps the pause time and saves the current count, so GoToMaximize resumes from both.
    /// </summary>
    public void GoToMinimize()
    {
        PlayerPrefs.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
        PlayerPrefs.SetInt("specialtwofoodtimerchristmas", counterValue);
        // Each pause adds one to the specialdealoffer preference.
        PlayerPrefs.SetInt("specialdealoffer", PlayerPrefs.GetInt("specialdealoffer") + 1);
    }

    public void GoToMaximize()
    {

        currentDate = System.DateTime.Now;
        long savedStamp = System.Convert.ToInt64(PlayerPrefs.GetString("sysStringspecialtwofoodchristmas"));

        oldDate = System.DateTime.FromBinary(savedStamp);

        // Example: 7200 saved and 3000 seconds away leaves 4200. A negative result is handled as
        // expiry in the next Update.
        counterValue = PlayerPrefs.GetInt("specialtwofoodtimerchristmas") - (int)(currentDate - oldDate).TotalSeconds;
        PlayerPrefs.SetInt("specialtwofoodtimerchristmas", counterValue);
        // A fresh stamp, so this time away is not taken off twice.
        PlayerPrefs.SetString("sysStringspecialtwofoodchristmas", System.DateTime.Now.ToBinary().ToString());
    }

}
