/*
 * Runs one room scene keyed by "Room24" and "room24" save flags. Start adjusts character height on
 * 4:3 screens, sets the story panel and bed purchase button from the flags, and schedules by name
 * a nine-sprite swap into UIManager and, if the story is hidden, the main panel. Update checks the
 * window and table Images each frame and hides each one's placeholder once that Image is enabled.
 * BedPurchased unlocks the bed and writes both flags when coins cover its cost; HideStory writes
 * the story flag and saves PlayerPrefs.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class Scene24Flow : MonoBehaviour
{
    public GameObject story1;
    public GameObject bed;
    public GameObject bedPurchaseButton;
    public GameObject crappyBed;
    public SceneObject wardrobe;
    public Image window;
    public GameObject crappyWindow;
    public Image table;
    public GameObject crappyTable;
    public Image chair;
    public GameObject crappyChair;
    public Image ceilingLights;
    public GameObject crappyCeilingLights;
    public Image carpet;
    public GameObject crappyCarpet;
    public Image railing;
    public GameObject crappyRailing;
    public GameObject crappyRailingSecondary;
    /// <summary>
    /// Repositioned only when the screen is 4:3.
    /// </summary>
    public RectTransform[] characters;
    public Sprite michael_concerned, michael_general, michael_happy, michael_annoyed;
    public Sprite rachael_concerned, rachael_general, rachael_happy, rachael_annoyed, rachael_sad;

    void Start()
    {
        // 1024x768 gives 1.333 and passes; 2436x1125 gives about 2.17 and skips. Only y is set, to
        // 470.
        if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470);
            }
        }
        // A missing key reads as 0 and shows the story panel.
        if (SaveData.instance.GetInt("hideStory1Room24", 0) == 1)
        {
            story1.SetActive(false);
        }
        else
        {
            story1.SetActive(true);
        }
        print("--- " + SaveData.instance.GetInt("hideStory1Room24", 0));

        // Only an exact 1 hides the purchase button.
        if (SaveData.instance.GetInt("bedPurchased_room24") != 1)
        {
            bedPurchaseButton.SetActive(true);
        }
        else
        {
            bedPurchaseButton.SetActive(false);
        }
        // Hides the bed placeholder once, at scene start.
        if (bed.GetComponent<SceneObject>().isUnlocked == 1)
        {
            crappyBed.SetActive(false);
        }
        // Invoked by string, so the strings must match the method names. UIManager.instance is
        // checked 0.5 s and 1 s later, not now.
        Invoke("UpdateCharacters", 0.5f);
        // Relies on story1 having been set from the saved flag just above.
        if (!story1.activeSelf)
        {
            Invoke("ShowUI", 1);
        }
    }

    /// <summary>
    /// show false hides the button unconditionally. show true reveals it only for an unpurchased
    /// bed, and otherwise leaves it alone.
    /// </summary>
    public void ShowHideInitialBuyButton(bool show)
    {
        if (SaveData.instance.GetInt("bedPurchased_room24") != 1 && show)
        {
            bedPurchaseButton.SetActive(true);
        }
        else if (!show)
        {
            bedPurchaseButton.SetActive(false);
        }
    }
    void ShowUI()
    {
        if (UIManager.instance != null)
        {
            UIManager.instance.ShowMainPanel();
        }
    }

    /// <summary>
    /// The _general sprites go to UIManager's _regular images. The copy is skipped if there is no
    /// UIManager.
    /// </summary>
    void UpdateCharacters()
    {
        if (UIManager.instance != null)
        {
            UIManager.instance.michael_annoyed.GetComponent<Image>().sprite = michael_annoyed;
            UIManager.instance.michael_concerned.GetComponent<Image>().sprite = michael_concerned;
            UIManager.instance.michael_happy.GetComponent<Image>().sprite = michael_happy;
            UIManager.instance.michael_regular.GetComponent<Image>().sprite = michael_general;

            UIManager.instance.racheal_annoyed.GetComponent<Image>().sprite = rachael_annoyed;
            UIManager.instance.racheal_concerned.GetComponent<Image>().sprite = rachael_concerned;
            UIManager.instance.racheal_happy.GetComponent<Image>().sprite = rachael_happy;
            UIManager.instance.racheal_regular.GetComponent<Image>().sprite = rachael_general;
            UIManager.instance.racheal_sad.GetComponent<Image>().sprite = rachael_sad;
        }
    }

    /// <summary>
    /// Window and table are polled independently, so either placeholder can disappear first.
    /// Repeating SetActive(false) on an inactive object has no further effect.
    /// </summary>
    void Update()
    {
        if (window.enabled)
        {
            crappyWindow.SetActive(false);
        }
        if (table.enabled)
        {
            crappyTable.SetActive(false);
        }
    }

    /// <summary>
    /// Calls UIManager.instance without a null check, so it must exist.
    /// </summary>
    public void ShowBottomUI()
    {
        UIManager.instance.ShowMainPanel();
    }

    public void BedPurchased()
    {
        // The comparison is inclusive: 75 coins against a cost of 75 unlocks.
        if (GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
        {
            FacebookCombo.logEvent("task01_24", null);
            // The eligibility flag is set before UnlockThisObject is called.
            bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
            bed.GetComponent<SceneObject>().UnlockThisObject();
            bed.GetComponent<Button>().interactable = true;
            SaveData.instance.SetInt("bedPurchased_room24", 1);
            bedPurchaseButton.SetActive(false);
            // Only the flag changes; story1 is hidden from the next Start onwards.
            SaveData.instance.SetInt("hideStory1Room24", 1);
        }
        else
        {
            // Writes no flag and reactivates the button.
            UIManager.instance.ShowNotEnoughCoins(true);
            bedPurchaseButton.SetActive(true);
        }
    }

    public void HideStory()
    {
        // PlayerPrefs.Save flushes Unity's preferences to disk after the flag is set.
        SaveData.instance.SetInt("hideStory1Room24", 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The sound plays on every call. An x scale below 0.1 plays "popout_buy_button", otherwise
    /// "popin_buy_button": 0.09 pops out and 0.1 pops in. The object is activated either way.
    /// </summary>
    public void ShowHideButtonPop(GameObject pop)
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
        if (pop.transform.localScale.x < 0.1f)
        {
            pop.gameObject.SetActive(true);
            pop.GetComponent<Animator>().Play("popout_buy_button");
        }
        else
        {
            pop.gameObject.SetActive(true);
            pop.GetComponent<Animator>().Play("popin_buy_button");
        }
    }
}
