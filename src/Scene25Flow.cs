/*
 * Runs one room scene keyed by "Room25" and "room25" save flags. Start lowers the characters on
 * 4:3 screens, shows or hides the story panel and bed purchase button from the flags, and uses
 * string-named Invoke calls to copy nine character sprites into UIManager and, when the story is
 * hidden, open the main panel. Each frame Update hides the window, table, chair and ceiling light
 * placeholders whose matching Image components are enabled. BedPurchased unlocks the bed and
 * writes both flags once coins cover its cost; HideStory writes the story flag and saves
 * PlayerPrefs.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class Scene25Flow : MonoBehaviour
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
    /// Moved only on 4:3 screens, in Start.
    /// </summary>
    public RectTransform[] characters;
    public Sprite michael_concerned, michael_general, michael_happy, michael_annoyed;
    public Sprite rachael_concerned, rachael_general, rachael_happy, rachael_annoyed, rachael_sad;
    void Start()
    {
        // 1600x1200 gives 1.333 and passes, while 1.25 or 1.5 falls outside the range. x is kept
        // and y becomes 470.
        if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470);
            }
        }
        // Defaults to 0, so the story panel shows until the flag is 1.
        if (SaveData.instance.GetInt("hideStory1Room25", 0) == 1)
        {
            story1.SetActive(false);
        }
        else
        {
            story1.SetActive(true);
        }
        print("--- " + SaveData.instance.GetInt("hideStory1Room25", 0));

        // Any value but 1 leaves the bed unpurchased and shows the button.
        if (SaveData.instance.GetInt("bedPurchased_room25") != 1)
        {
            bedPurchaseButton.SetActive(true);
        }
        else
        {
            bedPurchaseButton.SetActive(false);
        }
        // Not rechecked later; only Start hides this placeholder.
        if (bed.GetComponent<SceneObject>().isUnlocked == 1)
        {
            crappyBed.SetActive(false);
        }
        // Method names passed as strings must track renames. UIManager is looked up when each call
        // fires.
        Invoke("UpdateCharacters", 0.5f);
        // Depends on the story1 state set from the flag a few lines up.
        if (!story1.activeSelf)
        {
            Invoke("ShowUI", 1);
        }
    }

    /// <summary>
    /// show false always hides the button. show true shows it only if the bed is unpurchased, and
    /// otherwise changes nothing.
    /// </summary>
    public void ShowHideInitialBuyButton(bool show)
    {
        if (SaveData.instance.GetInt("bedPurchased_room25") != 1 && show)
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
    /// Copies four sprites for one character and five for the other, skipping the copy without a
    /// UIManager. The _general sprites go to the _regular images.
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
    /// Four independent checks, so each placeholder goes as soon as its own Image is enabled.
    /// SetActive(false) on an inactive object changes nothing, so repeating it every frame has no
    /// further effect.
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
        if (chair.enabled)
        {
            crappyChair.SetActive(false);
        }
        if (ceilingLights.enabled)
        {
            crappyCeilingLights.SetActive(false);
        }
    }

    /// <summary>
    /// No null check here, unlike ShowUI.
    /// </summary>
    public void ShowBottomUI()
    {
        UIManager.instance.ShowMainPanel();
    }

    public void BedPurchased()
    {
        // Inclusive check: 300 coins against a cost of 300 unlocks.
        if (GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
        {
            FacebookCombo.logEvent("task01_25", null);
            // The eligibility flag is set before UnlockThisObject runs.
            bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
            bed.GetComponent<SceneObject>().UnlockThisObject();
            bed.GetComponent<Button>().interactable = true;
            SaveData.instance.SetInt("bedPurchased_room25", 1);
            bedPurchaseButton.SetActive(false);
            // story1 is not changed now; the next Start hides it.
            SaveData.instance.SetInt("hideStory1Room25", 1);
        }
        else
        {
            // No flag is written, and the button is reactivated.
            UIManager.instance.ShowNotEnoughCoins(true);
            bedPurchaseButton.SetActive(true);
        }
    }

    public void HideStory()
    {
        // PlayerPrefs.Save writes Unity's preferences to disk.
        SaveData.instance.SetInt("hideStory1Room25", 1);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// The sound plays on every call. An x scale under 0.1 plays "popout_buy_button", otherwise
    /// "popin_buy_button": 0 pops out and 1 pops in. The object is activated in both branches.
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
