/*
 * Runs room 18's start-up and bed purchase. Start reads two saved flags, hideStory1Room18 and
 * bedPurchased_room18, to decide whether the story panel and the bed buy button show. It then
 * schedules the character sprite swap and, only when the story is hidden, the main panel.
 * BedPurchased writes both flags, so a later Start skips the story and the button. Each frame,
 * Update hides the worn placeholder of each of six furniture pieces once that piece's real Image
 * is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class Scene18Flow : MonoBehaviour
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

    public Sprite reginald_concerned;
    public Sprite reginald_general;
    public Sprite reginald_happy;
    public Sprite reginald_shocked;

    public Sprite wolfgang_concerned;
    public Sprite wolfgang_general;
    public Sprite wolfgang_happy;
    public Sprite wolfgang_shocked;

    // Use this for initialization
    void Start()
    {
        // Only a narrow band around 4:3 matches. For example, 1024x768 gives 1.333, so the
        // characters move to y 470 with x kept. A 16:9 screen at 1.778 leaves them where the scene
        // placed them.
        if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470f);
            }
        }
        if (SaveData.instance.GetInt("hideStory1Room18", 0) == 1)
        {
            story1.SetActive(false);
        }
        else
        {
            story1.SetActive(true);
        }
        print("--- " + SaveData.instance.GetInt("hideStory1Room18"));

        if(SaveData.instance.GetInt("bedPurchased_room18", 0) != 1)
        {
            bedPurchaseButton.SetActive(true);            
        }
        else
        {
            bedPurchaseButton.SetActive(false);
        }

        if (bed.GetComponent<SceneObject>().isUnlocked == 1)
        {
            crappyBed.SetActive(false);
        }

        // Invoke finds its target by name, so renaming UpdateCharacters or ShowUI without changing
        // these strings stops them from running, with no compile error.
        Invoke("UpdateCharacters", 0.5f);


        // This runs after story1 was set above, so the main panel is scheduled only when the saved
        // hide flag is 1.
        if (!story1.activeSelf)
        {
            Invoke("ShowUI", 1f);
        }
    }

    /// <summary>
    /// The saved purchase flag wins over show=true. Once the bed is bought, show=true does nothing
    /// and leaves the button as it is, while show=false hides the button whatever the flag says.
    /// </summary>
    public void ShowHideInitialBuyButton(bool show)
    {
        if ((SaveData.instance.GetInt("bedPurchased_room18", 0) != 1) && show)
        {
            bedPurchaseButton.SetActive(true);
        }
        else if(!show)
        {
            bedPurchaseButton.SetActive(false);
        }
    }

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

    void ShowUI()
    {
        if (UIManager.instance != null)
        {
            UIManager.instance.ShowMainPanel();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A one-way swap: once a real Image is enabled its placeholder is deactivated, and nothing
        // here turns it back on, so repeating the check every frame changes nothing further.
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
        if (railing.enabled)
        {
            crappyRailing.SetActive(false);
            crappyRailingSecondary.SetActive(false);
        }
    }

    public void ShowBottomUI()
    {
        UIManager.instance.ShowMainPanel();
    }
    public void BedPurchased()
    {
        // Compares coins only with the bed's costToUnlock. On success, the eligibility flag is set
        // ahead of UnlockThisObject, and the bed's Button becomes clickable.
        if (GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
        {
            FacebookCombo.logEvent("task01_18");
            bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
            bed.GetComponent<SceneObject>().UnlockThisObject();
            bed.GetComponent<Button>().interactable = true;
            SaveData.instance.SetInt("bedPurchased_room18", 1);
            bedPurchaseButton.SetActive(false);
            // Setting the story flag here makes the next Start hide story1 and schedule the main
            // panel. Unlike HideStory, no PlayerPrefs.Save follows.
            SaveData.instance.SetInt("hideStory1Room18", 1);
        }
        else
        {
            UIManager.instance.ShowNotEnoughCoins(true);
            bedPurchaseButton.SetActive(true);
        }
    }

    public void HideStory()
    {
        SaveData.instance.SetInt("hideStory1Room18", 1);
        PlayerPrefs.Save();
    }

    public void ShowHideButtonPop(GameObject pop)
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
        // A scale under 0.1 counts as collapsed, so popout plays; any larger scale plays popin.
        // The sound plays in both cases.
        if (pop.transform.localScale.x < .1f)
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
