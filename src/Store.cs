/*
 * Runs the in-app store. Each public method is a button handler that shows the wait popup, asks
 * Prime31's IAP layer to buy one product, and in the callback grants the reward and swaps popups.
 * Gem packs are bought as consumables and add a fixed amount to GameConstants.Gems. The new total
 * is then copied into CurrentUser.main and the UIManager gem label when those exist. Remove-ads is
 * bought as a non-consumable, and Restoreclick maps restored product ids to saved flags. The
 * static instance set in Awake lets other scripts reach the store, and ExitStore hides it by
 * disabling the Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : MonoBehaviour
{
    /// <summary>
    /// Holds the Store that ran Awake most recently; it is null until some Store has run Awake.
    /// </summary>
    public static Store instance;

    /// <summary>
    /// Blocking popup shown while a purchase or restore is pending; both outcomes of each purchase
    /// callback hide it again.
    /// </summary>
    public GameObject storewaitPopUp;
    public GameObject youReceivedGemsPopup;
    public GameObject youPurchasedNoAdsPopup;
    /// <summary>
    /// Shows the amount just bought, not the new balance; for example, "325" after the 325 pack.
    /// </summary>
    public Text receivedCoinsText;
    /// <summary>
    /// Hidden after a successful purchase so the result popup stands alone; ExitStore shows it
    /// again for the next visit.
    /// </summary>
    public GameObject storePanel;

    void Awake()
    {
        // Assigned in Awake, which Unity runs before Start, so scripts in the same scene can use
        // it from their Start.
        instance = this;
    }

    /// <summary>
    /// Buys the 100-gem pack; the other gem methods below repeat this flow with only the product id
    /// and amount changed.
    /// </summary>
    public void homedesigndreams100gems()
    {
        storewaitPopUp.SetActive(true);
        // The callback captures this id, so the log names the product whose purchase finished.
        string productId = "100gemshomedesigndreams";
        // The reward is granted only inside this callback; the method itself never hides the wait
        // popup, so it stays up until the store reports a result.
        Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                // Adds to the running total: with 50 gems before, this leaves 150.
                GameConstants.Gems += 100;
                receivedCoinsText.text = "100";
                youReceivedGemsPopup.SetActive(true);
                storePanel.SetActive(false);
                storewaitPopUp.SetActive(false);
                // The gem total is copied into the current user's coin slot only when a user is
                // loaded, and the item counters are then redrawn from it.
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }
                
                // The label shows the new total, not the bought amount: 150 in the example above.
                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }
                
                storewaitPopUp.SetActive(false);
				// Gem purchases also store purchasednoads as 1, the same flag that removeAdsClick
				// sets.
				SaveData.instance.SetInt("purchasednoads", 1);
            }

            // On failure the callback only logs the error and hides the wait popup; no gems are
            // added and the store panel stays visible.
            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Same flow for 325 gems: with 50 gems before, the label shows 375 and the popup shows "325".
    /// </summary>
    public void homedesigndreams325gems()
    {
        storewaitPopUp.SetActive(true);
        string productId = "325gemshomedesigndreams";

        Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error) =>
        {

            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                GameConstants.Gems += 325;
                receivedCoinsText.text = "325";
                youReceivedGemsPopup.SetActive(true);
                storePanel.SetActive(false);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }

                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }

                storewaitPopUp.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
            }

            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });

    }

    /// <summary>
    /// Same flow for 550 gems.
    /// </summary>
    public void homedesigndreams550gems()
    {
        storewaitPopUp.SetActive(true);
        string productId = "550gemshomedesigndreams";

        Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error) =>
        {

            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                GameConstants.Gems += 550;
                receivedCoinsText.text = "550";
                youReceivedGemsPopup.SetActive(true);
                storePanel.SetActive(false);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }

                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }

                storewaitPopUp.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
            }

            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Same flow for 1100 gems.
    /// </summary>
    public void homedesigndreams1100gems()
    {
        storewaitPopUp.SetActive(true);
        string productId = "1100gemshomedesigndreams";

        Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                GameConstants.Gems += 1100;
                receivedCoinsText.text = "1100";
                youReceivedGemsPopup.SetActive(true);
                storePanel.SetActive(false);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }

                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }

                storewaitPopUp.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
            }

            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Same flow for 2400 gems.
    /// </summary>
    public void homedesigndreams2400gems()
    {
        storewaitPopUp.SetActive(true);
        string productId = "2400gemshomedesigndreams";

        Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error) =>
        {

            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                GameConstants.Gems += 2400;
                receivedCoinsText.text = "2400";
                youReceivedGemsPopup.SetActive(true);
                storePanel.SetActive(false);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }

                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }

                storewaitPopUp.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
            }

            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Same flow for 6000 gems.
    /// </summary>
    public void homedesigndreams6000gems()
    {
        storewaitPopUp.SetActive(true);
        string productId = "6000gemshomedesigndreams";

        Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error) =>
        {

            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                GameConstants.Gems += 6000;
                receivedCoinsText.text = "6000";
                youReceivedGemsPopup.SetActive(true);
                storePanel.SetActive(false);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }

                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }

                storewaitPopUp.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
            }

            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Same flow for 12500 gems.
    /// </summary>
    public void homedesigndreams12500gems()
    {
        storewaitPopUp.SetActive(true);
        string productId = "12500gemshomedesigndreams";

        Prime31.IAP.purchaseConsumableProduct(productId, (didSucceed, error) =>
        {

            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
                GameConstants.Gems += 12500;
                receivedCoinsText.text = "12500";
                youReceivedGemsPopup.SetActive(true);
                storePanel.SetActive(false);
                storewaitPopUp.SetActive(false);
                if (CurrentUser.main != null)
                {
                    CurrentUser.main[ItemID.coin] = GameConstants.Gems;
                    ItemCounter.RefreshAll();
                }

                if (UIManager.instance != null)
                {
                    UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();
                }

                storewaitPopUp.SetActive(false);
				SaveData.instance.SetInt("purchasednoads", 1);
            }

            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Buys remove-ads as a non-consumable product; Restoreclick checks for the same id first.
    /// </summary>
    public void removeAdsClick()
    {
        storewaitPopUp.SetActive(true);
        string productId = "removeadshomedesigndreams";

        Prime31.IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {

            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (didSucceed)
            {
				// Only the no-ads flag is saved; no gems or user data are touched on this path.
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
                youPurchasedNoAdsPopup.SetActive(true);
                storePanel.SetActive(false);
                storewaitPopUp.SetActive(false);
            }

            if (!didSucceed)
            {
                Debug.Log("purchase error: " + error);
                storewaitPopUp.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Registers a callback that receives restored product ids, then queries Google Play inventory
    /// for the listed skus.
    /// </summary>
    public void Restoreclick()
    {
        storewaitPopUp.SetActive(true);
        Prime31.IAP.restoreCompletedTransactions((productId) =>
        {
            Debug.Log("restored purchased product: " + productId);
            // Matching uses Contains, so an id with extra text around a key still matches. Each
            // check is a separate if, so one id can run several blocks.
            if (productId.Contains("removeadshomedesigndreams"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
			
			if (productId.Contains("awesomedealhomedesigndreams"))
            {
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
			
			if (productId.Contains("bestdeal50offhomedesigndreams"))
            {
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
			// Besides the no-ads flag, some deals also set a key such as deal2_1; these keys are
			// written straight to PlayerPrefs, not through SaveData.
			if (productId.Contains("bestdealpackhomedesigndreams"))
            {
				
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
				string deal2_1 = "deal2_1";
                PlayerPrefs.SetInt(deal2_1, 1);
            }
			
			
			if (productId.Contains("specialdealhomedesigndreams"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
			
			
			// starterpack50offhomedesigndreams does not contain this text, so that id reaches only
			// its own block below.
			if (productId.Contains("starterpackhomedesigndreams"))
            {
				
               				
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
				string deal1_1 = "deal1_1";
                PlayerPrefs.SetInt(deal1_1, 1);
            }
			
			if (productId.Contains("starterpack50offhomedesigndreams"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
            }
			
			// heartforever50off also contains this text, so restoring it runs this block too and
			// sets heartforever and deal2_5 as well as its own key.
			if (productId.Contains("heartforever"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
				// GameConstants is updated directly alongside the saved keys, not only through
				// PlayerPrefs.
				GameConstants.HeartForeverPurchased = 1;
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("heartforever", 1);
				string heartforever = "deal2_5";
                PlayerPrefs.SetInt(heartforever, 1);
            }
			
			// gemsunlimitedheart50off also contains this text, so restoring it also sets
			// gemsunlimitedheart and deal2_7.
			if (productId.Contains("gemsunlimitedheart"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
				GameConstants.HeartForeverPurchased = 1;
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("gemsunlimitedheart", 1);
				string gemsunlimitedheart = "deal2_7";
                PlayerPrefs.SetInt(gemsunlimitedheart, 1);
            }
			
			if (productId.Contains("heartforever50off"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
				GameConstants.HeartForeverPurchased = 1;
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("heartforever50off", 1);
            }
			
			if (productId.Contains("gemsunlimitedheart50off"))
            {
                SaveData.instance.SetInt("purchasednoads", 1);
				GameConstants.HeartForeverPurchased = 1;
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("gemsunlimitedheart50off", 1);
            }
			
			// boostersampling50off matches here too, so restoring it also sets deal1_5.
			if (productId.Contains("boostersampling"))
            {
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("boostersampling", 1);
				string boostersampling = "deal1_5";
                PlayerPrefs.SetInt(boostersampling, 1);
            }
			
			
			// evedeal50off matches here too, so restoring it also sets deal1_6.
			if (productId.Contains("evedeal"))
            {
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("evedeal", 1);
				string evedeal = "deal1_6";
                PlayerPrefs.SetInt(evedeal, 1);
            }
			
			if (productId.Contains("premiumchristmasdeal"))
            {
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("premiumchristmasdeal", 1);
				string premiumchristmasdeal = "deal2_6";
                PlayerPrefs.SetInt(premiumchristmasdeal, 1);
            }
			
			if (productId.Contains("bestgemsdeal"))
            {
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("bestgemsdeal", 1);
				string bestgemsdeal = "deal1_7";
                PlayerPrefs.SetInt(bestgemsdeal, 1);
            }
			
			// Like the other 50off ids, this one already matched its base key above, so one
			// restored 50off id writes both keys plus the base deal's dealX_Y flag.
			if (productId.Contains("boostersampling50off"))
            {
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("boostersampling50off", 1);
            }
			
			
			if (productId.Contains("evedeal50off"))
            {
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("evedeal50off", 1);
            }
			
			if (productId.Contains("premiumchristmasdeal50off"))
            {
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("premiumchristmasdeal50off", 1);
            }
			
			if (productId.Contains("bestgemsdeal50off"))
            {
				SaveData.instance.SetInt("purchasednoads", 1);
                storewaitPopUp.SetActive(false);
				PlayerPrefs.SetInt("bestgemsdeal50off", 1);
            }
			
			
        });
        // These are the skus passed to the inventory query; the list also holds the awesomedeal
        // and specialdeal ids that the callback handles.
        var skus = new string[] {"removeadshomedesigndreams","awesomedealhomedesigndreams","bestdeal50offhomedesigndreams","bestdealpackhomedesigndreams","specialdealhomedesigndreams","starterpackhomedesigndreams","starterpack50offhomedesigndreams","boostersampling","heartforever","evedeal","premiumchristmasdeal","bestgemsdeal","gemsunlimitedheart","boostersampling50off","heartforever50off","evedeal50off","premiumchristmasdeal50off","bestgemsdeal50off","gemsunlimitedheart50off"};
        Prime31.GoogleIAB.queryInventory(skus);
        // Hides the wait popup as soon as queryInventory returns, whether or not the callback has
        // run, so a restore that matches no id still clears it.
        storewaitPopUp.SetActive(false);
    }

    /// <summary>
    /// Closes the store: plays the button sound and resets the panel and popups to their opening
    /// state. It then disables this object's Canvas instead of deactivating the GameObject, so the
    /// script keeps running.
    /// </summary>
    public void ExitStore()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        storePanel.SetActive(true);
        youReceivedGemsPopup.SetActive(false);
        youPurchasedNoAdsPopup.SetActive(false);
        // Needs a Canvas on this same GameObject; if there is none, GetComponent returns null and
        // this line throws.
        GetComponent<Canvas>().enabled = false;
    }
}
