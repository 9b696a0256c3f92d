using System;
using UnityEngine;

/// <summary>
/// Runs the limited-time deal schedule (persistent from the main menu). When no deal runs, the next one
/// is offered (deals button shown); closing the deals screen starts it: 24 h on CountDownTimerRoom2 and
/// a 48 h gap on CountDownTimerRoom3 before the next one (event deals: 24 h on CountDownTimerRoom4, no
/// gap). A deal whose skip keys are all bought is passed over; after the last deal none is offered.
/// A deal counts as started once the timers' close count is above its number, as SpecialDeal sets it.
/// </summary>
public class SpecialDeals : MonoBehaviour
{
    public static SpecialDeals instance;

    public Deal[] allDeals = new Deal[0], eventDeals = new Deal[0];
    public bool dealEventsOn;
    public int currentDealNumber, currentEventDealNumber;

    const int dealSeconds = 86400, gapSeconds = 172800;

    /// <summary>The running deal's time left as the timers show it ("dd:hh:mm:ss"); empty when none runs.</summary>
    public string status
    {
        get
        {
            int left = PlayerPrefs.GetInt(dealEventsOn ? "specialtwofoodtimerchristmas" : "specialfoodtimer");
            if (!Started(dealEventsOn) || left <= 0)
            {
                return string.Empty;
            }
            TimeSpan span = TimeSpan.FromSeconds(left);
            return string.Format("{0:D2}:{1:D2}:{2:D2}:{3:D2}", span.Days, span.Hours, span.Minutes, span.Seconds);
        }
    }

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        currentDealNumber = GameConstants.CurrentDealNumber;
        currentEventDealNumber = PlayerPrefs.GetInt("CurrentEventDealNumber");
    }

    /// <summary>
    /// Called when the room's main panel shows: moves on to the next deal when the last one is over
    /// and shows the deals button while a deal is offered or running.
    /// </summary>
    public void ProcessDeals()
    {
        currentDealNumber = GameConstants.CurrentDealNumber;
        currentEventDealNumber = PlayerPrefs.GetInt("CurrentEventDealNumber");
        if (dealEventsOn && !Offer(true))
        {
            dealEventsOn = false;
        }
        // The deal timers run only for their own kind: Room2 while 0, Room4 while 1.
        PlayerPrefs.SetInt("showchristmasdeal", dealEventsOn ? 1 : 0);
        bool show = dealEventsOn || Offer(false);
        if (UIManager.instance != null)
        {
            UIManager.instance.dealsButton.SetActive(show);
        }
    }

    /// <summary>Called when the deals screen closes: starts the offered deal's countdown once.</summary>
    public void StartDealReal()
    {
        if (dealEventsOn)
        {
            if (currentEventDealNumber >= eventDeals.Length || Started(true))
            {
                return;
            }
            PlayerPrefs.SetInt("specialdealoffercloseoncechristmas", currentEventDealNumber + 1);
            SetTimer("specialtwofoodtimerchristmas", "sysStringspecialtwofoodchristmas", dealSeconds);
            if (CountDownTimerRoom4.instance != null)
            {
                CountDownTimerRoom4.instance.counterValue = dealSeconds;
                CountDownTimerRoom4.instance.activatetimer = true;
            }
        }
        else
        {
            if (currentDealNumber >= allDeals.Length || Started(false))
            {
                return;
            }
            PlayerPrefs.SetInt("specialdealoffercloseonce", currentDealNumber + 1);
            PlayerPrefs.SetInt("dealOnce", 0);
            GameConstants.CurrentDealNumber = currentDealNumber;
            SetTimer("specialfoodtimer", "sysStringSpecialfood", dealSeconds);
            SetTimer("specialtwofoodtimer", "sysStringspecialtwofood", gapSeconds);
            if (CountDownTimerRoom2.instance != null)
            {
                CountDownTimerRoom2.instance.counterValue = dealSeconds;
                CountDownTimerRoom2.instance.activatetimer = true;
            }
            if (CountDownTimerRoom3.instance != null)
            {
                CountDownTimerRoom3.instance.counterValue = gapSeconds;
                CountDownTimerRoom3.instance.activatetimer = true;
            }
        }
        PlayerPrefs.Save();
    }

    bool Started(bool events)
    {
        if (events)
        {
            return PlayerPrefs.GetInt("specialdealoffercloseoncechristmas") > currentEventDealNumber;
        }
        return PlayerPrefs.GetInt("specialdealoffercloseonce") > currentDealNumber;
    }

    // True while a deal of that kind is offered or running; picks the next one once the current is over.
    bool Offer(bool events)
    {
        Deal[] list = events ? eventDeals : allDeals;
        int number = events ? currentEventDealNumber : currentDealNumber;
        if (Started(events))
        {
            if (PlayerPrefs.GetInt(events ? "specialtwofoodtimerchristmas" : "specialfoodtimer") > 0)
            {
                return true;
            }
            if (!events && PlayerPrefs.GetInt("specialtwofoodtimer") > 0)
            {
                return false;
            }
            number++;
        }
        while (number < list.Length && AllBought(list[number]))
        {
            number++;
        }
        if (number >= list.Length)
        {
            return false;
        }
        if (events)
        {
            currentEventDealNumber = number;
            PlayerPrefs.SetInt("CurrentEventDealNumber", number);
        }
        else
        {
            currentDealNumber = number;
            GameConstants.CurrentDealNumber = number;
        }
        return true;
    }

    static bool AllBought(Deal deal)
    {
        if (deal.conditionForSkippingThisDeal == null || deal.conditionForSkippingThisDeal.Length == 0)
        {
            return false;
        }
        foreach (string key in deal.conditionForSkippingThisDeal)
        {
            if (PlayerPrefs.GetInt(key) != 1)
            {
                return false;
            }
        }
        return true;
    }

    static void SetTimer(string timerKey, string stampKey, int seconds)
    {
        PlayerPrefs.SetInt(timerKey, seconds);
        PlayerPrefs.SetString(stampKey, DateTime.Now.ToBinary().ToString());
    }
}

/// <summary>One deal of the schedule: the PlayerPrefs keys of its bought parts (all bought: skipped).</summary>
[Serializable]
public class Deal
{
    public string[] conditionForSkippingThisDeal = new string[0];
}

/// <summary>The panels of one deal's parts on the deals screen.</summary>
[Serializable]
public class SubDeals
{
    public GameObject[] subDeals;
}
