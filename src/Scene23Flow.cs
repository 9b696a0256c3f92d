/*
 * Runs one room scene keyed by "Room23" and "room23" save flags, with two characters whose nine
 * sprites are pushed into UIManager. Start lowers the characters on 4:3 screens, shows the story
 * panel and bed purchase button from the flags, and schedules the sprite swap and, when the story
 * is hidden, the main panel. Update polls only the window Image and hides its placeholder once
 * that Image is enabled. BedPurchased writes both the purchase and story flags on success, and
 * HideStory writes the story flag and saves PlayerPrefs.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class Scene23Flow : MonoBehaviour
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
    /// The _general sprites feed UIManager's _regular images in UpdateCharacters.
    /// </summary>
    public Sprite michael_concerned, michael_general, michael_happy, michael_annoyed;
    public Sprite rachael_concerned, rachael_general, rachael_happy, rachael_annoyed, rachael_sad;

    void Start()
    {
        // A 4:3 screen such as 1024x768 (1.333) passes; wider screens do not. Each character keeps
        // its x and gets y 470.
        if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470);
            }
        }
        // Defaults to 0, so without the key the story panel is shown.
        if (SaveData.instance.GetInt("hideStory1Room23", 0) == 1)
        {
            story1.SetActive(false);
        }
        else
        {
            story1.SetActive(true);
        }
        // Logs the story flag to the Unity console.
        print("--- " + SaveData.instance.GetInt("hideStory1Room23", 0));

        // Values other than 1, including whatever an absent key returns, show the button.
        if (SaveData.instance.GetInt("bedPurchased_room23") != 1)
        {
            bedPurchaseButton.SetActive(true);
        }
        else
        {
            bedPurchaseButton.SetActive(false);
        }
        // crappyBed is never reactivated in this class.
        if (bed.GetComponent<SceneObject>().isUnlocked == 1)
        {
            crappyBed.SetActive(false);
        }
        // A string-based Invoke: renaming UpdateCharacters or ShowUI silently stops these calls.
        // The UIManager check happens when each call fires.
        Invoke("UpdateCharacters", 0.5f);
        // Reads the state set just above; the main panel is scheduled only when the story panel is
        // hidden.
        if (!story1.activeSelf)
        {
            Invoke("ShowUI", 1);
        }
    }

    /// <summary>
    /// show false always hides the button. show true shows it only for an unpurchased bed, and
    /// otherwise leaves it unchanged.
    /// </summary>
    public void ShowHideInitialBuyButton(bool show)
    {
        if (SaveData.instance.GetInt("bedPurchased_room23") != 1 && show)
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
    /// Nine assignments: four for one character, five for the other. UIManager's field names are
    /// spelled as written there. The whole copy is skipped without a UIManager.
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
    /// SetActive(false) on an inactive object changes nothing, so calling it every frame after the
    /// swap has no further effect.
    /// </summary>
    void Update()
    {
        if (window.enabled)
        {
            crappyWindow.SetActive(false);
        }
    }

    /// <summary>
    /// No null check, unlike ShowUI; UIManager.instance must exist.
    /// </summary>
    public void ShowBottomUI()
    {
        UIManager.instance.ShowMainPanel();
    }

    public void BedPurchased()
    {
        // Equal coins suffice: 200 coins against a cost of 200 unlocks.
        if (GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
        {
            FacebookCombo.logEvent("task01_23", null);
            // The eligibility flag is set before UnlockThisObject is called.
            bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
            bed.GetComponent<SceneObject>().UnlockThisObject();
            bed.GetComponent<Button>().interactable = true;
            SaveData.instance.SetInt("bedPurchased_room23", 1);
            bedPurchaseButton.SetActive(false);
            // story1 is left as it is; the next Start hides it from this flag.
            SaveData.instance.SetInt("hideStory1Room23", 1);
        }
        else
        {
            // Nothing is saved on this path, and the button is made active again.
            UIManager.instance.ShowNotEnoughCoins(true);
            bedPurchaseButton.SetActive(true);
        }
    }

    public void HideStory()
    {
        // PlayerPrefs.Save then flushes Unity's preference store.
        SaveData.instance.SetInt("hideStory1Room23", 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The sound plays on every call. An x scale below 0.1 plays "popout_buy_button", otherwise
    /// "popin_buy_button": 0.02 pops out and 1 pops in. The object is activated in both branches.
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
