/*
 * Runs a second special-deal countdown, stored in specialtwofoodtimer, with no display.
 * StartCounter lowers counterValue each second and saves it with a DateTime stamp. GoToMaximize
 * runs on Awake and on regaining focus and takes the real seconds since that stamp off the saved
 * value. Once specialdealoffercloseonce is 1 or more, Update starts the coroutine. When the count
 * drops below zero, Update stops it and resets the SaveData value specialdealoffer to 0, guarded
 * by dealOnce. Each pause adds one to specialdealoffer.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CountDownTimerRoom3 : MonoBehaviour
{
    public static CountDownTimerRoom3 instance;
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
        if (PlayerPrefs.GetInt("timeronlyoncespecialtwofoodtimer") == 0)
        {
            PlayerPrefs.SetInt("specialtwofoodtimer", 0);

            PlayerPrefs.SetString("sysStringspecialtwofood", System.DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("timeronlyoncespecialtwofoodtimer", 1);
        }
        GoToMaximize();
    }

    // Use this for initialization
    void Start()
    {
        activatetimer = true;
        if (SystemInfo.systemMemorySize < 2100)
        {
            isRamLessThan2GB = true;
        }
        // UpdateNew is scheduled every 10 seconds on all devices. It is scheduled a second time on
        // devices under 2100 MB, where Update returns early.
        InvokeRepeating("UpdateNew", 0.0f, 10f);
        if (isRamLessThan2GB)
        {
            InvokeRepeating("UpdateNew", 0.0f, 10f);
        }
    }
    void UpdateNew()
    {
        if (PlayerPrefs.GetInt("specialdealoffercloseonce") >= 1)
        {
            if (counterValue < 0)
            {
                // Set to 1 so the expiry steps do not repeat on later calls; the stopped coroutine
                // leaves it there.
                counterValue = 1;
                PlayerPrefs.SetInt("specialtwofoodtimer", 0);
                // dealOnce is set to 1 right after, so this reset runs only while dealOnce is
                // still 0.
                if (PlayerPrefs.GetInt("dealOnce") == 0)
                {
                    SaveData.instance.SetInt("specialdealoffer", 0);
                    PlayerPrefs.SetInt("specialdealofferonetime", 0);
                    PlayerPrefs.SetInt("dealOnce", 1);
                }
                StopCoroutine("StartCounter");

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
        if (PlayerPrefs.GetInt("specialdealoffercloseonce") >= 1)
        {
            if (counterValue < 0)
            {
                counterValue = 1;
                PlayerPrefs.SetInt("specialtwofoodtimer", 0);
                if (PlayerPrefs.GetInt("dealOnce") == 0)
                {
                    SaveData.instance.SetInt("specialdealoffer", 0);
                    PlayerPrefs.SetInt("specialdealofferonetime", 0);
                    PlayerPrefs.SetInt("dealOnce", 1);
                }
                StopCoroutine("StartCounter");

            }
        }
        // Starts StartCounter only after specialdealoffercloseonce reaches 1. activatetimer stays
        // true until then, so the check repeats each frame.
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
        PlayerPrefs.SetInt("specialtwofoodtimer", counterValue);
        PlayerPrefs.SetString("sysStringspecialtwofood", System.DateTime.Now.ToBinary().ToString());
        StartCoroutine("StartCounter");
    }

    public void GoToMinimize()
    {
        PlayerPrefs.SetString("sysStringspecialtwofood", System.DateTime.Now.ToBinary().ToString());
        PlayerPrefs.SetInt("specialtwofoodtimer", counterValue);
        // Adds one to specialdealoffer on each pause. The expiry step sets it back to 0 the first
        // time dealOnce is found at 0.
        SaveData.instance.SetInt("specialdealoffer", SaveData.instance.GetInt("specialdealoffer", 0) + 1);
    }

    public void GoToMaximize()
    {

        currentDate = System.DateTime.Now;
        long savedStamp = System.Convert.ToInt64(PlayerPrefs.GetString("sysStringspecialtwofood"));

        oldDate = System.DateTime.FromBinary(savedStamp);

        // Saved seconds minus the real seconds away. For example, 600 saved and 900 away gives
        // -300, which the next Update or UpdateNew treats as expired.
        counterValue = PlayerPrefs.GetInt("specialtwofoodtimer") - (int)(currentDate - oldDate).TotalSeconds;
        PlayerPrefs.SetInt("specialtwofoodtimer", counterValue);
        PlayerPrefs.SetString("sysStringspecialtwofood", System.DateTime.Now.ToBinary().ToString());
    }
}
