/*
 * Runs room 19's start-up and bed purchase from the saved keys hideStory1Room19 and
 * bedPurchased_room19. Start uses them to show or hide the story panel and the bed buy button. It
 * then pushes character sprites into UIManager after half a second, and opens the main panel after
 * one second only if the story is already hidden. BedPurchased sets both keys on success. Update
 * hides the worn placeholders of five furniture pieces as their real Images become enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class Scene19Flow : MonoBehaviour
{
    public GameObject story1;
    public GameObject bed;
    public GameObject bedPurchaseButton;

    /// <summary>
    /// Placeholder art. crappyBed is turned off in Start when the bed is already unlocked; the
    /// Image-paired placeholders are turned off in Update.
    /// </summary>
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
    public SceneObject chandelier;
    public Sprite crappyCeilingChandelier;
    // Use this for initialization
    void Start()
    {
        // Aspect 1.333 (for example 1024x768) falls inside the band, so each portrait's y becomes
        // 470 and its x is unchanged. Wider screens skip the loop.
        if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470f);
            }
        }
        // A missing key reads as 0, so a new save shows story1.
        if (SaveData.instance.GetInt("hideStory1Room19", 0) == 1)
        {
            story1.SetActive(false);
        }
        else
        {
            story1.SetActive(true);
        }
        print("--- " + SaveData.instance.GetInt("hideStory1Room19"));

        if(SaveData.instance.GetInt("bedPurchased_room19", 0) != 1)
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

        // These calls are matched by method name at run time; both UpdateCharacters and ShowUI
        // must keep these exact names.
        Invoke("UpdateCharacters", 0.5f);


        // Reads story1's state just set above, so ShowUI is queued only for a save where
        // hideStory1Room19 is 1.
        if (!story1.activeSelf)
        {
            Invoke("ShowUI", 1f);
        }
    }

    /// <summary>
    /// With show=true, the button appears only if the bed is not bought, and nothing changes if it
    /// is. With show=false, the button is hidden regardless.
    /// </summary>
    public void ShowHideInitialBuyButton(bool show)
    {
        if ((SaveData.instance.GetInt("bedPurchased_room19", 0) != 1) && show)
        {
            bedPurchaseButton.SetActive(true);
        }
        else if(!show)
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
    /// Overwrites the sprites of UIManager's eight portrait images with this scene's sprites.
    /// Nothing happens when UIManager.instance is null.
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

    // Update is called once per frame
    void Update()
    {
        // Each check only deactivates a placeholder and never reactivates it, so the placeholder
        // stays off once its Image has been enabled.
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
    }

    public void ShowBottomUI()
    {
        UIManager.instance.ShowMainPanel();
    }
    public void BedPurchased()
    {
        // The coin check uses the bed's SceneObject costToUnlock. The eligibility flag is set
        // before UnlockThisObject is called, and then the bed Button is made interactable.
        if (GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
        {
            FacebookCombo.logEvent("task01_19");
            bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
            bed.GetComponent<SceneObject>().UnlockThisObject();
            bed.GetComponent<Button>().interactable = true;
            SaveData.instance.SetInt("bedPurchased_room19", 1);
            bedPurchaseButton.SetActive(false);
            // Because the story flag is written here too, buying the bed also hides story1 at the
            // next Start. No PlayerPrefs.Save follows, unlike in HideStory.
            SaveData.instance.SetInt("hideStory1Room19", 1);
        }
        else
        {
            UIManager.instance.ShowNotEnoughCoins(true);
            bedPurchaseButton.SetActive(true);
        }
    }

    public void HideStory()
    {
        SaveData.instance.SetInt("hideStory1Room19", 1);
        PlayerPrefs.Save();
    }

    public void ShowHideButtonPop(GameObject pop)
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
        // An x scale below 0.1 is read as hidden and gets popout_buy_button; any other scale gets
        // popin_buy_button. The object is activated either way.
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
