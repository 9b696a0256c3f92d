/*
 * Runs one room scene whose saved flags end in "Room22" or "room22". Start lowers the characters
 * on 4:3 screens, sets the story panel and bed purchase button from those flags, and schedules the
 * sprite swap and main panel by method name. Every frame, Update hides each placeholder object
 * whose matching Image component is enabled, so enabling that Image anywhere is enough to swap the
 * placeholder out. BedPurchased compares coins with the bed's cost and, on success, unlocks the
 * bed and writes both flags. HideStory writes only the story flag and saves PlayerPrefs.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class Scene22Flow : MonoBehaviour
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
    public Sprite reginald_concerned, reginald_general, reginald_happy, reginald_shocked;
    public Sprite wolfgang_concerned, wolfgang_general, wolfgang_happy, wolfgang_shocked;
    void Start()
    {
        // A 2048x1536 screen gives 1.333 and passes; 1920x1080 gives 1.777 and leaves positions as
        // they are.
        if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470);
            }
        }
        // A save with no key reads 0, so a first visit shows the story panel.
        if (SaveData.instance.GetInt("hideStory1Room22", 0) == 1)
        {
            story1.SetActive(false);
        }
        else
        {
            story1.SetActive(true);
        }
        print("--- " + SaveData.instance.GetInt("hideStory1Room22", 0));

        // Only an exact 1 hides the button.
        if (SaveData.instance.GetInt("bedPurchased_room22") != 1)
        {
            bedPurchaseButton.SetActive(true);
        }
        else
        {
            bedPurchaseButton.SetActive(false);
        }
        // The bed placeholder is handled once at Start, not polled in Update like the others.
        if (bed.GetComponent<SceneObject>().isUnlocked == 1)
        {
            crappyBed.SetActive(false);
        }
        // These names are looked up as strings, so keep them in step with the method names below.
        Invoke("UpdateCharacters", 0.5f);
        // Relies on story1 having just been set from the saved flag.
        if (!story1.activeSelf)
        {
            Invoke("ShowUI", 1);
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
    /// With show false the button is always hidden. With show true it appears only for an
    /// unpurchased bed; a purchased bed leaves it unchanged.
    /// </summary>
    public void ShowHideInitialBuyButton(bool show)
    {
        if (SaveData.instance.GetInt("bedPurchased_room22") != 1 && show)
        {
            bedPurchaseButton.SetActive(true);
        }
        else if (!show)
        {
            bedPurchaseButton.SetActive(false);
        }
    }

    /// <summary>
    /// Copies the eight sprites into UIManager's images, or skips the copy if UIManager is absent
    /// at that moment.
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

    /// <summary>
    /// SetActive(false) on an already inactive object changes nothing, so repeating it every frame
    /// after the swap has no further effect. Nothing in this class reactivates a placeholder once
    /// it is hidden.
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
        if (carpet.enabled)
        {
            crappyCarpet.SetActive(false);
        }
        // One enabled railing Image hides both railing placeholders.
        if (railing.enabled)
        {
            crappyRailing.SetActive(false);
            crappyRailingSecondary.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike ShowUI this has no null check, so UIManager.instance must exist.
    /// </summary>
    public void ShowBottomUI()
    {
        UIManager.instance.ShowMainPanel();
    }

    public void BedPurchased()
    {
        // Equal coins pass: a balance of 50 against a cost of 50 unlocks.
        if (GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
        {
            FacebookCombo.logEvent("task01_22", null);
            bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
            bed.GetComponent<SceneObject>().UnlockThisObject();
            bed.GetComponent<Button>().interactable = true;
            SaveData.instance.SetInt("bedPurchased_room22", 1);
            bedPurchaseButton.SetActive(false);
            // story1 stays as it is now; the story panel is hidden from the next Start onwards.
            SaveData.instance.SetInt("hideStory1Room22", 1);
        }
        else
        {
            // Writes no flag and makes the purchase button active again.
            UIManager.instance.ShowNotEnoughCoins(true);
            bedPurchaseButton.SetActive(true);
        }
    }

    /// <summary>
    /// PlayerPrefs.Save writes Unity's preference store to disk right after the flag is set.
    /// </summary>
    public void HideStory()
    {
        SaveData.instance.SetInt("hideStory1Room22", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The sound plays on every call. An x scale below 0.1 plays "popout_buy_button", otherwise
    /// "popin_buy_button": for example, 0 pops out and 1 pops in. The object is activated either
    /// way.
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
