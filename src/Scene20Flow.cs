/*
 * Runs room 20's start-up and bed purchase. Start checks hideStory1Room20 to show or hide story1,
 * and checks bedPurchased_room20 to show or hide the bed buy button. It then schedules a sprite
 * push into UIManager, plus the main panel if the story is hidden. BedPurchased writes both keys
 * once the coin check passes. Update swaps out placeholders for three furniture pieces: window,
 * table and chair.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class Scene20Flow : MonoBehaviour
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
    /// Portrait transforms lifted to y 470 on 4:3 screens.
    /// </summary>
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
        // For example, 4/3 = 1.333 passes both bounds, while 16:10 at 1.6 fails the upper one.
        if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470f);
            }
        }
        // A default of 0 means that story1 shows until a 1 has been saved.
        if (SaveData.instance.GetInt("hideStory1Room20", 0) == 1)
        {
            story1.SetActive(false);
        }
        else
        {
            story1.SetActive(true);
        }
        print("--- " + SaveData.instance.GetInt("hideStory1Room20"));

        // Any value other than 1, including a missing key, shows the buy button.
        if(SaveData.instance.GetInt("bedPurchased_room20", 0) != 1)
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

        // Both calls are resolved by method name, so renaming the target methods silently disables
        // them.
        Invoke("UpdateCharacters", 0.5f);


        if (!story1.activeSelf)
        {
            Invoke("ShowUI", 1f);
        }
    }

    /// <summary>
    /// A true argument can only show the button while the bed is unbought, and is ignored
    /// afterwards. A false argument always hides it.
    /// </summary>
    public void ShowHideInitialBuyButton(bool show)
    {
        if ((SaveData.instance.GetInt("bedPurchased_room20", 0) != 1) && show)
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
    /// Copies the eight portrait sprites into UIManager's shared images half a second after Start.
    /// It does nothing when no UIManager exists.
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
        // Three pairs are checked here. Each placeholder is deactivated once its real Image is
        // enabled, and nothing in this class re-enables it.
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
    }

    public void ShowBottomUI()
    {
        UIManager.instance.ShowMainPanel();
    }
    public void BedPurchased()
    {
        // Only the bed's costToUnlock is compared. On success, the eligibility flag is set before
        // UnlockThisObject runs, then the bed Button is made clickable.
        if (GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
        {
            FacebookCombo.logEvent("task01_20");
            bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
            bed.GetComponent<SceneObject>().UnlockThisObject();
            bed.GetComponent<Button>().interactable = true;
            SaveData.instance.SetInt("bedPurchased_room20", 1);
            bedPurchaseButton.SetActive(false);
            // This flag makes the next Start hide story1 and queue ShowUI. It is written with
            // SetInt alone, while HideStory also calls PlayerPrefs.Save.
            SaveData.instance.SetInt("hideStory1Room20", 1);
        }
        else
        {
            UIManager.instance.ShowNotEnoughCoins(true);
            bedPurchaseButton.SetActive(true);
        }
    }

    public void HideStory()
    {
        SaveData.instance.SetInt("hideStory1Room20", 1);
        PlayerPrefs.Save();
    }

    public void ShowHideButtonPop(GameObject pop)
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
        // The 0.1 threshold separates a collapsed button, which gets popout, from an open one,
        // which gets popin.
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
