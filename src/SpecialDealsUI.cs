/*
 * Shows the single offer panel that SpecialDeals has chosen, either the event panel or the regular
 * one, and runs the store purchases for its buttons. ShowDeals runs on Start: it hides every
 * panel, activates the current one and calls ProcessSubDeals. ProcessSubDeals reads PlayerPrefs
 * skip keys to hide one or both of that panel's two sub-offers and move the other. Each BuyDeal
 * method shows a wait popup, calls IAP.purchaseNonconsumableProduct, and in the callback grants
 * gems, lives or boosters once per SaveData guard key, records PlayerPrefs and SaveData flags and
 * swaps mainPanel for confirmationPanel. State is shared through static instances (SpecialDeals,
 * UIManager, SaveData, GameConstants, CurrentUser) rather than passed in.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SpecialDealsUI : MonoBehaviour
{
    /// <summary>
    /// Static handle to the most recently awakened SpecialDealsUI; Awake overwrites it, so if two
    /// exist the later one wins.
    /// </summary>
    public static SpecialDealsUI instance;

    /// <summary>
    /// Offer panels indexed by SpecialDeals.currentDealNumber and currentEventDealNumber
    /// respectively; ShowDeals needs the active index to be in range, or activating the panel
    /// throws IndexOutOfRangeException.
    /// </summary>
    public GameObject[] deals, eventDeals;

    /// <summary>
    /// Parallel to deals and eventDeals: entry i holds the sub-offer objects inside panel i, and
    /// ProcessSubDeals uses its subDeals slots 0 and 1.
    /// </summary>
    public SubDeals[] subDeals, subEventDeals;

    /// <summary>
    /// A first-time successful purchase hides mainPanel and shows confirmationPanel, and
    /// confirmationText ends with the pack message.
    /// </summary>
    public GameObject mainPanel, confirmationPanel;
    public Text confirmationText;
    /// <summary>
    /// Shown when a purchase starts and hidden again only from inside the store callback, on both
    /// success and failure, so it stays up until the store reports back.
    /// </summary>
    public GameObject storeWaitPopup;



    private void Awake()
    {
        // Assigned in Awake, which Unity runs before any Start, so code that reads instance from
        // its own Start finds it set.
        instance = this;
    }
    // Use this for initialization
    void Start()
    {
        // SpecialDeals.instance must already exist here, because ShowDeals reads it with no null
        // check.
        ShowDeals();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Hides every offer panel, then activates exactly one: eventDeals at currentEventDealNumber
    /// when dealEventsOn is true, otherwise deals at currentDealNumber. For example, with
    /// dealEventsOn false and currentDealNumber 2, only deals[2] ends active and every event panel
    /// is off. Hiding everything first means a repeat call after the indices change does not leave
    /// the previous panel visible next to the new one.
    /// </summary>
    public void ShowDeals()
    {
        print("calling show deals");
        for (int i = 0; i < deals.Length; i++)
        {
            deals[i].SetActive(false);
        }

        for (int i = 0; i < eventDeals.Length; i++)
        {
            eventDeals[i].SetActive(false);
        }

        if (SpecialDeals.instance.dealEventsOn)
            eventDeals[SpecialDeals.instance.currentEventDealNumber].SetActive(true);
        else
            deals[SpecialDeals.instance.currentDealNumber].SetActive(true);


        // Sub-offer layout runs after the panel is active and uses the same flag and index, so it
        // always works on the panel just shown.
        ProcessSubDeals();
    }

    /// <summary>
    /// Hides sub-offers the player should no longer see. The current deal's
    /// conditionForSkippingThisDeal holds PlayerPrefs keys. A key whose int value is 1 hides the
    /// sub-offer in the same slot and moves the other sub-offer to anchoredPosition (0,0).
    /// PlayerPrefs.GetInt returns 0 for a missing key, so nothing is hidden until a key has been
    /// written as 1. The event and regular branches do the same work on different arrays and
    /// indices.
    /// </summary>
    public void ProcessSubDeals()
    {
        if (SpecialDeals.instance.dealEventsOn)
        {
            // An empty skip list only prints a note and leaves both sub-offers as authored; once
            // the list is non-empty, both its first and second key are read.
            if (SpecialDeals.instance.eventDeals[SpecialDeals.instance.currentEventDealNumber].conditionForSkippingThisDeal.Length > 0)
            {
                // Example: key 0 holds 1 and key 1 holds 0, so sub-offer 0 is hidden and sub-offer
                // 1 moves to (0,0). If both hold 1, the next block also hides sub-offer 1, and
                // neither stays visible.
                if (PlayerPrefs.GetInt(SpecialDeals.instance.eventDeals[SpecialDeals.instance.currentEventDealNumber].conditionForSkippingThisDeal[0]) == 1)
                {
                    subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[0].SetActive(false);
                    // A zero anchoredPosition puts the remaining element exactly on its anchor
                    // point, whatever offset it had in the layout.
                    subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                    print("should move " + subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[1].gameObject.name);
                }
                if (PlayerPrefs.GetInt(SpecialDeals.instance.eventDeals[SpecialDeals.instance.currentEventDealNumber].conditionForSkippingThisDeal[1]) == 1)
                {
                    subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[1].SetActive(false);
                    subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                    print("should move " + subEventDeals[SpecialDeals.instance.currentEventDealNumber].subDeals[0].gameObject.name);
                }
            }
            else
                print(" not applicable");
        }
        else
        {
            // Regular-deal twin of the event block above, driven by allDeals[currentDealNumber]
            // and the subDeals array instead.
            if (SpecialDeals.instance.allDeals[SpecialDeals.instance.currentDealNumber].conditionForSkippingThisDeal.Length > 0)
            {
                if (PlayerPrefs.GetInt(SpecialDeals.instance.allDeals[SpecialDeals.instance.currentDealNumber].conditionForSkippingThisDeal[0]) == 1)
                {
                    subDeals[SpecialDeals.instance.currentDealNumber].subDeals[0].SetActive(false);
                    subDeals[SpecialDeals.instance.currentDealNumber].subDeals[1].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                    print("should move " + subDeals[SpecialDeals.instance.currentDealNumber].subDeals[1].gameObject.name);
                }
                if (PlayerPrefs.GetInt(SpecialDeals.instance.allDeals[SpecialDeals.instance.currentDealNumber].conditionForSkippingThisDeal[1]) == 1)
                {
                    subDeals[SpecialDeals.instance.currentDealNumber].subDeals[1].SetActive(false);
                    subDeals[SpecialDeals.instance.currentDealNumber].subDeals[0].GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
                    print("should move " + subDeals[SpecialDeals.instance.currentDealNumber].subDeals[0].gameObject.name);
                }
            }
            else
                print(" not applicable");
        }
    }

    /// <summary>
    /// Leaves the offer screen: it re-enables UIManager's deals button, calls
    /// SpecialDeals.StartDealReal, then unloads the scene this object belongs to. UnloadSceneAsync
    /// is asynchronous, so this object and its panels go away in a later frame, not on return.
    /// </summary>
    public void Exit()
    {
        UIManager.instance.dealsButton.SetActive(true);
        SpecialDeals.instance.StartDealReal();
        SceneManager.UnloadSceneAsync(gameObject.scene);
    }

    /// <summary>
    /// Buys the starter pack. On success, the 550-gem grant runs only while SaveData's
    /// starterpackClick is 0, and that key is then set to 1. A second success callback for the same
    /// product therefore adds no gems, but it still refreshes the gem label and rewrites
    /// purchasednoads and starterpackBrought below.
    /// </summary>
    public void BuyDeal1_1()
    {
        storeWaitPopup.SetActive(true);

        string productId = "starterpackhomedesigndreams";
        // The lambda captures productId for its log line and runs whenever the store reports a
        // result, which can be after this method has returned.
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                if (SaveData.instance.GetInt("starterpackClick", 0) == 0)
                { 
                    // Worked example: with 100 gems the total becomes 650, and the same 650 is
                    // then copied into CurrentUser.main under ItemID.coin, so both counters hold
                    // the same value.
                    GameConstants.Gems += 550;
                    confirmationText.text = "550";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Starter Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    // Flags the deal as bought under a dealN_M key with value 1, the value
                    // ProcessSubDeals tests its skip keys against; PlayerPrefs.Save further down
                    // writes it to disk.
                    PlayerPrefs.SetInt("deal1_1", 1);
                    ShowConfirmation("deal 1_1 purchased!");
                    // CurrentUser.main may be null; the mirror and the ItemCounter refresh are
                    // then skipped, and only GameConstants holds the new total.
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("starterpackClick", 1);
                    PlayerPrefs.Save();
                }
                // This sits outside the guard, so the gem label is refreshed even on a callback
                // that added nothing.
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }

                // Both SaveData flags are written on every successful callback, whether it was the
                // first one or not.
                SaveData.instance.SetInt("purchasednoads", 1);
                SaveData.instance.SetInt("starterpackBrought",1);

                storeWaitPopup.SetActive(false);
            }
            // On a failed purchase nothing is granted or flagged; the store's error is logged and
            // the wait popup is hidden.
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Same flow as BuyDeal1_1 for the best deal pack: 2400 gems behind guard key
    /// bestdealpackClick, then bestdealBrought and purchasednoads set afterwards.
    /// </summary>
    public void BuyDeal2_1()
    {
        storeWaitPopup.SetActive(true);

        string productId = "bestdealpackhomedesigndreams";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                if (SaveData.instance.GetInt("bestdealpackClick", 0) == 0)
                {
                    // Example: 300 gems become 2700, and CurrentUser.main's coin entry is set to
                    // 2700.
                    GameConstants.Gems += 2400;
                    confirmationText.text = "2400";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Best Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal2_1", 1);
                    ShowConfirmation("deal 2_1 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("bestdealpackClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                SaveData.instance.SetInt("bestdealBrought", 1);
                storeWaitPopup.SetActive(false);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Second starter-pack product with its own guard key, starterpack50offClick, so its grant does
    /// not depend on BuyDeal1_1's guard. Both handlers set the same starterpackBrought flag
    /// afterwards.
    /// </summary>
    public void BuyDeal1_2()
    {
        storeWaitPopup.SetActive(true);

        string productId = "starterpack50offhomedesigndreams";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                if (SaveData.instance.GetInt("starterpack50offClick", 0) == 0)
                {
                    GameConstants.Gems += 550;
                    confirmationText.text = "550";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Starter Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal1_2", 1);
                    ShowConfirmation("deal 1_2 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("starterpack50offClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                SaveData.instance.SetInt("starterpackBrought",1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Counterpart of BuyDeal2_1 with guard key bestdeal50offClick. It grants the same 2400 gems
    /// and writes the same bestdealBrought flag, so that flag reads 1 after either purchase.
    /// </summary>
    public void BuyDeal2_2()
    {
        storeWaitPopup.SetActive(true);

        string productId = "bestdeal50offhomedesigndreams";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                // Example: 1000 gems become 3400.
                if (SaveData.instance.GetInt("bestdeal50offClick", 0) == 0)
                {
                    GameConstants.Gems += 2400;
                    confirmationText.text = "2400";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Best Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal2_2", 1);
                    ShowConfirmation("deal 2_2 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("bestdeal50offClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                SaveData.instance.SetInt("bestdealBrought", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Grants 1100 gems behind guard key gooddealClick, which BuyDeal1_5 also checks and sets, so
    /// whichever of the two succeeds first makes the other skip its grant. Apart from
    /// purchasednoads, no bought flag is written.
    /// </summary>
    public void BuyDeal1_3()
    {
        storeWaitPopup.SetActive(true);

        string productId = "gooddealhomedesigndreams";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                if (SaveData.instance.GetInt("gooddealClick", 0) == 0)
                {
                    // Example: 50 gems become 1150 before being copied to CurrentUser.main.
                    GameConstants.Gems += 1100;
                    confirmationText.text = "1100";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Good Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal1_3", 1);
                    ShowConfirmation("deal 1_3 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("gooddealClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Grants 6000 gems behind guard key specialdealClick, which BuyDeal2_5 shares, so only the
    /// first of the two to succeed adds gems.
    /// </summary>
    public void BuyDeal2_3()
    {
        storeWaitPopup.SetActive(true);

        string productId = "specialdealhomedesigndreams";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                // Example: 150 gems become 6150.
                if (SaveData.instance.GetInt("specialdealClick", 0) == 0)
                {
                    GameConstants.Gems += 6000;
                    confirmationText.text = "6000";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Special Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal2_3", 1);
                    ShowConfirmation("deal 2_3 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("specialdealClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Grants 200 gems behind awesomedealClick, the guard key it shares with BuyDeal1_6.
    /// </summary>
    public void BuyDeal1_4()
    {
        storeWaitPopup.SetActive(true);

        string productId = "awesomedealhomedesigndreams";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                if (SaveData.instance.GetInt("awesomedealClick", 0) == 0)
                {
                    // Example: 1000 gems become 1200.
                    GameConstants.Gems += 200;
                    confirmationText.text = "200";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Awesome Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal1_4", 1);
                    ShowConfirmation("deal 1_4 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("awesomedealClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }
    /// <summary>
    /// Grants no gems. It sets GameConstants.HeartForeverPurchased to 1, sets lifes to 5 and shows
    /// UIManager's goldenLifeButton. Its guard key heartforever is also used by BuyDeal2_6, while
    /// BuyDeal2_8 has its own. Neither CurrentUser.main nor the gem label is touched.
    /// </summary>
    public void BuyDeal2_4()
    {
        storeWaitPopup.SetActive(true);

        string productId = "heartforever";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                if (SaveData.instance.GetInt("heartforever", 0) == 0)
                {
                    // lifes is assigned rather than incremented, so it ends at 5 whatever the
                    // previous count was; for example, 2 lives become 5.
                    GameConstants.HeartForeverPurchased = 1;
                    GameConstants.lifes = 5;
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Heart Forever Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal2_4", 1);
                    ShowConfirmation("deal 2_4 purchased!");
                    // The null check lets the purchase complete when no UIManager exists; the
                    // button then keeps its current state.
                    if (UIManager.instance != null)
                    {
                        UIManager.instance.goldenLifeButton.SetActive(true);
                    }
                    SaveData.instance.SetInt("heartforever", 1);
                    PlayerPrefs.Save();
                }

                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Second product for the 1100-gem pack. It checks and sets gooddealClick like BuyDeal1_3, so
    /// it adds gems only if neither handler has granted yet. The deal1_5 PlayerPrefs flag is also
    /// written inside that guard, so buying this after BuyDeal1_3 leaves deal1_5 unwritten.
    /// </summary>
    public void BuyDeal1_5()
    {
        storeWaitPopup.SetActive(true);

        string productId = "gooddeal50offhomedesigndreams";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                // With gooddealClick already 1, this whole block is skipped and only the label
                // refresh and the purchasednoads flag below run.
                if (SaveData.instance.GetInt("gooddealClick", 0) == 0)
                {
                    GameConstants.Gems += 1100;
                    confirmationText.text = "1100";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Good Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal1_5", 1);
                    ShowConfirmation("deal 1_5 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("gooddealClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Second product for the 6000-gem pack, sharing specialdealClick with BuyDeal2_3; deal2_5 is
    /// written only when this call is the one that grants.
    /// </summary>
    public void BuyDeal2_5()
    {
        storeWaitPopup.SetActive(true);

        string productId = "specialdeal60offhomedesigndreams";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                if (SaveData.instance.GetInt("specialdealClick", 0) == 0)
                {
                    // Example: 400 gems become 6400.
                    GameConstants.Gems += 6000;
                    confirmationText.text = "6000";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Special Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal2_5", 1);
                    ShowConfirmation("deal 2_5 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("specialdealClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }
    /// <summary>
    /// Second product for the 200-gem pack, guarded by awesomedealClick together with BuyDeal1_4,
    /// so gems are added once across the two.
    /// </summary>
    public void BuyDeal1_6()
    {
        storeWaitPopup.SetActive(true);

        string productId = "awesomedeal75offhomedesigndreams";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                if (SaveData.instance.GetInt("awesomedealClick", 0) == 0)
                {
                    GameConstants.Gems += 200;
                    confirmationText.text = "200";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Awesome Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal1_6", 1);
                    ShowConfirmation("deal 1_6 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("awesomedealClick", 1);
                    PlayerPrefs.Save();
                }
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }
    /// <summary>
    /// Second product for the lives pack, using the same heartforever guard as BuyDeal2_4. Lives
    /// are set to 5 only by whichever of the two succeeds first, while purchasednoads is set either
    /// way.
    /// </summary>
    public void BuyDeal2_6()
    {
        storeWaitPopup.SetActive(true);

        string productId = "heartforever50offhomedesigndreams";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                if (SaveData.instance.GetInt("heartforever", 0) == 0)
                {
                    GameConstants.HeartForeverPurchased = 1;
                    GameConstants.lifes = 5;
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Heart Forever Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal2_6", 1);
                    ShowConfirmation("deal 2_6 purchased!");
                    if (UIManager.instance != null)
                    {
                        UIManager.instance.goldenLifeButton.SetActive(true);
                    }
                    SaveData.instance.SetInt("heartforever", 1);
                    PlayerPrefs.Save();
                }

                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }
    /// <summary>
    /// Grants 3500 gems behind its own guard key, bestgemsdeal. There is no direct write to
    /// UIManager's gem label here; the only UI refresh is ItemCounter.RefreshAll, and it runs only
    /// when CurrentUser.main is set.
    /// </summary>
    public void BuyDeal1_7()
    {
        storeWaitPopup.SetActive(true);

        string productId = "bestgemsdeal";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                if (SaveData.instance.GetInt("bestgemsdeal", 0) == 0)
                {
                    // Example: 500 gems become 4000.
                    GameConstants.Gems += 3500;
                    confirmationText.text = "3500";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Best Gems Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal1_7", 1);
                    ShowConfirmation("deal 1_7 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("bestgemsdeal", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }


        });
    }
    /// <summary>
    /// Combines the gem and lives grants behind guard key gemsunlimitedheart: 6000 gems,
    /// HeartForeverPurchased set to 1, lifes set to 5 and the golden life button shown.
    /// </summary>
    public void BuyDeal2_7()
    {
        storeWaitPopup.SetActive(true);

        string productId = "gemsunlimitedheart";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                if (SaveData.instance.GetInt("gemsunlimitedheart", 0) == 0)
                {
                    // Example: 0 gems and 1 life become 6000 gems and 5 lives.
                    GameConstants.Gems += 6000;
                    confirmationText.text = "6000";
                    GameConstants.HeartForeverPurchased = 1;
                    GameConstants.lifes = 5;
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Gems Unlimited Lives Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal2_7", 1);
                    ShowConfirmation("deal 2_7 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    if (UIManager.instance != null)
                    {
                        UIManager.instance.goldenLifeButton.SetActive(true);
                    }
                    SaveData.instance.SetInt("gemsunlimitedheart", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }
    /// <summary>
    /// Grants one of each booster instead of gems, behind guard key boostersampling50off.
    /// </summary>
    public void BuyDeal1_8()
    {
        storeWaitPopup.SetActive(true);

        string productId = "boostersampling50off";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                if (SaveData.instance.GetInt("boostersampling50off", 0) == 0)
                {
                    // Each counter rises by exactly one; for example, tornado 2, glove 0 and
                    // fireworks 1 become 3, 1 and 2.
                    GameConstants.tornado++;
                    GameConstants.glove++;
                    GameConstants.fireworks++;
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Booster Sampling Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal1_8", 1);
                    ShowConfirmation("deal 1_8 purchased!");
                    if (CurrentUser.main != null)
                    {
                        // The coin entry is rewritten with the unchanged gem total, and the three
                        // booster entries take the new counts.
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        CurrentUser.main[ItemID.tornado] = GameConstants.tornado;
                        CurrentUser.main[ItemID.glove] = GameConstants.glove;
                        CurrentUser.main[ItemID.firework] = GameConstants.fireworks;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("boostersampling50off", 1);
                    PlayerPrefs.Save();
                }

                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Lives pack like BuyDeal2_4, but its guard key heartforever50off is separate, so it can still
    /// run its grant block after BuyDeal2_4 or BuyDeal2_6 has set heartforever.
    /// </summary>
    public void BuyDeal2_8()
    {
        storeWaitPopup.SetActive(true);

        string productId = "heartforever50off";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                if (SaveData.instance.GetInt("heartforever50off", 0) == 0)
                {
                    GameConstants.HeartForeverPurchased = 1;
                    GameConstants.lifes = 5;
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Heart Forever Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal2_8", 1);
                    ShowConfirmation("deal 2_8 purchased!");
                    if (UIManager.instance != null)
                    {
                        UIManager.instance.goldenLifeButton.SetActive(true);
                    }
                    SaveData.instance.SetInt("heartforever50off", 1);
                    PlayerPrefs.Save();
                }

                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Grants 1100 gems behind guard key evedeal50off; on success it updates only CurrentUser.main
    /// and ItemCounter, not UIManager's gem label.
    /// </summary>
    public void BuyDeal1_9()
    {
        storeWaitPopup.SetActive(true);

        string productId = "evedeal50off";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                if (SaveData.instance.GetInt("evedeal50off", 0) == 0)
                {
                    // Example: 900 gems become 2000.
                    GameConstants.Gems += 1100;
                    confirmationText.text = "1100";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Eve Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal1_9", 1);
                    ShowConfirmation("deal 1_9 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("evedeal50off", 1);
                    PlayerPrefs.Save();
                }

                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Grants 12500 gems behind guard key premiumchristmasdeal50off, following the same path as
    /// BuyDeal1_9.
    /// </summary>
    public void BuyDeal2_9()
    {
        storeWaitPopup.SetActive(true);

        string productId = "premiumchristmasdeal50off";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {

                if (SaveData.instance.GetInt("premiumchristmasdeal50off", 0) == 0)
                {
                    // Example: 2500 gems become 15000.
                    GameConstants.Gems += 12500;
                    confirmationText.text = "12500";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Eve Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt("deal2_9", 1);
                    ShowConfirmation("deal 2_9 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("premiumchristmasdeal50off", 1);
                    PlayerPrefs.Save();
                }

                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }
    /// <summary>
    /// Grants the same 3500 gems as BuyDeal1_7 but under a separate guard key, bestgemsdeal50off,
    /// so buying both products adds gems twice.
    /// </summary>
    public void BuyDeal1_10()
    {
        // The PlayerPrefs key is kept in a local that the callback captures; the stored key is
        // still deal1_10.
        string dealKey = "deal1_10";
        storeWaitPopup.SetActive(true);

        string productId = "bestgemsdeal50off";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                if (SaveData.instance.GetInt("bestgemsdeal50off", 0) == 0)
                {
                    GameConstants.Gems += 3500;
                    confirmationText.text = "3500";
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Best Gems Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt(dealKey, 1);
                    ShowConfirmation("deal 1_10 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    SaveData.instance.SetInt("bestgemsdeal50off", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }


        });
    }

    /// <summary>
    /// Same grant as BuyDeal2_7, gems plus lives, under its own guard key gemsunlimitedheart50off,
    /// so it is tracked separately from that handler.
    /// </summary>
    public void BuyDeal2_10()
    {
        string dealKey = "deal2_10";
        storeWaitPopup.SetActive(true);

        string productId = "gemsunlimitedheart50off";
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                if (SaveData.instance.GetInt("gemsunlimitedheart50off", 0) == 0)
                {
                    // Example: 1200 gems and 3 lives become 7200 gems and 5 lives.
                    GameConstants.Gems += 6000;
                    confirmationText.text = "6000";
                    GameConstants.HeartForeverPurchased = 1;
                    GameConstants.lifes = 5;
                    confirmationPanel.SetActive(true);
                    confirmationText.text = "You have purchased Gems Unlimited Lives Deal Pack!";
                    mainPanel.SetActive(false);
                    storeWaitPopup.SetActive(false);
                    PlayerPrefs.SetInt(dealKey, 1);
                    ShowConfirmation("deal 2_10 purchased!");
                    if (CurrentUser.main != null)
                    {
                        CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                        ItemCounter.RefreshAll();
                    }
                    if (UIManager.instance != null)
                    {
                        UIManager.instance.goldenLifeButton.SetActive(true);
                    }
                    SaveData.instance.SetInt("gemsunlimitedheart50off", 1);
                    PlayerPrefs.Save();
                }
                SaveData.instance.SetInt("purchasednoads", 1);
                storeWaitPopup.SetActive(false);

                SaveData.instance.SetInt("purchasednoads", 1);
            }
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storeWaitPopup.SetActive(false);
            }

        });
    }

    /// <summary>
    /// Switches the view from mainPanel to confirmationPanel; both steps are plain SetActive calls,
    /// so repeating the switch changes nothing further.
    /// </summary>
    public void ShowConfirmation(string text)
    {
        mainPanel.SetActive(false);
        confirmationPanel.SetActive(true);
    }
}
