/*
 * Runs one room scene using saved integer flags whose keys end in "Room21" or "room21". On Start
 * it lowers the characters on 4:3 screens and shows or hides the story panel and the bed purchase
 * button from those flags. It also schedules the character sprite swap and, only when the story
 * panel is hidden, the main panel. BedPurchased and HideStory write the same flags but do not
 * touch story1, so their effect on the story panel shows the next time Start reads them. The
 * remaining public methods only toggle UI objects.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class Scene21Flow : MonoBehaviour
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
    public RectTransform[] characters;
    /// <summary>
    /// Copied into UIManager's matching images by UpdateCharacters.
    /// </summary>
    public Sprite reginald_concerned, reginald_general, reginald_happy, reginald_shocked;
    public Sprite wolfgang_concerned, wolfgang_general, wolfgang_happy, wolfgang_shocked;
    void Start()
    {
        // The range selects 4:3 screens: 1024x768 gives 1.333 and passes, while 1920x1080 gives
        // 1.777 and skips. Only y changes, to 470, and each x is kept.
        if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470);
            }
        }
        // With a default of 0, a save without this key shows the story panel until the flag
        // becomes 1.
        if (SaveData.instance.GetInt("hideStory1Room21", 0) == 1)
        {
            story1.SetActive(false);
        }
        else
        {
            story1.SetActive(true);
        }
        // Writes the story flag to the Unity console with a "--- " prefix.
        print("--- " + SaveData.instance.GetInt("hideStory1Room21", 0));

        // Any stored value other than 1 counts as not purchased and shows the button.
        if (SaveData.instance.GetInt("bedPurchased_room21") != 1)
        {
            bedPurchaseButton.SetActive(true);
        }
        else
        {
            bedPurchaseButton.SetActive(false);
        }
        // crappyBed is only ever hidden here and never shown again by this class.
        if (bed.GetComponent<SceneObject>().isUnlocked == 1)
        {
            crappyBed.SetActive(false);
        }
        // Invoke finds the method by its string name, so renaming UpdateCharacters or ShowUI
        // breaks these calls without a compile error. UIManager.instance is checked when the call
        // fires, half a second later, not during Start.
        Invoke("UpdateCharacters", 0.5f);
        // Must come after the story1.SetActive branch above, because this reads the state that
        // branch just set.
        if (!story1.activeSelf)
        {
            Invoke("ShowUI", 1);
        }
    }

    /// <summary>
    /// When show is false the button is always hidden. When show is true the button appears only if
    /// the bed is unpurchased, and otherwise is left as it is: purchased with show true changes
    /// nothing.
    /// </summary>
    public void ShowHideInitialBuyButton(bool show)
    {
        if (SaveData.instance.GetInt("bedPurchased_room21") != 1 && show)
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
    /// Does nothing if no UIManager exists when the delayed call fires.
    /// </summary>
    void UpdateCharacters()
    {
        if (UIManager.instance != null)
        {
            UIManager.instance.reginald_concerned.GetComponent<Image>().sprite = reginald_concerned;
            UIManager.instance.reginald_general.GetComponent<Image>().sprite = reginald_general;
            UIManager.instance.reginald_happy.GetComponent<Image>().sprite = reginald_happy;
            UIManager.instance.reginald_shocked.GetComponent<Image>().sprite = reginald_shocked;

            UIManager.instance.wolfgang_concerned.GetComponent<Image>().sprite = wolfgang_concerned;
            UIManager.instance.wolfgang_general.GetComponent<Image>().sprite = wolfgang_general;
            UIManager.instance.wolfgang_happy.GetComponent<Image>().sprite = wolfgang_happy;
            UIManager.instance.wolfgang_shocked.GetComponent<Image>().sprite = wolfgang_shocked;
        }
    }

    void Update()
    {

    }

    /// <summary>
    /// Unlike ShowUI there is no null check, so UIManager.instance must exist when this runs.
    /// </summary>
    public void ShowBottomUI()
    {
        UIManager.instance.ShowMainPanel();
    }

    public void BedPurchased()
    {
        // A balance equal to the cost is enough: 100 coins against a cost of 100 takes the unlock
        // branch.
        if (GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
        {
            FacebookCombo.logEvent("task01_21", null);
            // The eligibility flag is set before UnlockThisObject runs.
            bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
            bed.GetComponent<SceneObject>().UnlockThisObject();
            bed.GetComponent<Button>().interactable = true;
            SaveData.instance.SetInt("bedPurchased_room21", 1);
            bedPurchaseButton.SetActive(false);
            // story1 is not deactivated here. The next Start reads this flag, hides the story
            // panel and schedules ShowUI.
            SaveData.instance.SetInt("hideStory1Room21", 1);
        }
        else
        {
            // No flag is written on this path, and the purchase button is made active again.
            UIManager.instance.ShowNotEnoughCoins(true);
            bedPurchaseButton.SetActive(true);
        }
    }

    /// <summary>
    /// After SetInt, PlayerPrefs.Save flushes Unity's preference store to disk.
    /// </summary>
    public void HideStory()
    {
        SaveData.instance.SetInt("hideStory1Room21", 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The sound plays on every call. An x scale below 0.1 counts as collapsed and plays
    /// "popout_buy_button"; anything else plays "popin_buy_button". For example, 0.05 pops out and
    /// 1 pops in. The object is activated in both cases.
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
