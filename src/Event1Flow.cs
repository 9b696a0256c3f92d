/*
 * Sets up the first event room. After half a second it swaps in the event music and character
 * sprites. It lowers characters on 4:3 screens, and saved flags decide whether the intro story,
 * the bed purchase button and the worn bed are shown. Buying the bed unlocks it through its
 * SceneObject, records the purchase and marks the story hidden, so on later visits Start skips the
 * story and opens the main UI after one second.
 */
using Prime31;
using UnityEngine;
using UnityEngine.UI;

public class Event1Flow : MonoBehaviour {

    public Image cleanWardrobe, cleanChair, Door, fireplace;
    public GameObject crappyWardrobe, crappyChair, crappyDoor, crappyFireplace;

    public RectTransform[] characters;
    public AudioClip bgMusicEvent;
    public Sprite sarahRegular, sarahHappy, willRegular, willHappy;
    public GameObject story1;
    public GameObject bed, bedPurchaseButton, crappyBed;
    public SceneObject wardrobe;

    public GameObject eventStats;

	// Use this for initialization
	void Start () {
        Invoke("UpdateCharacters", 0.5f);
        float aspect = Camera.main.aspect;

        // An aspect ratio between 1.33 and 1.34 matches 4:3 screens; there every character keeps
        // its x and is placed at a y of 470.
        if (aspect >= 1.33f && aspect <= 1.34f) {
            for (int i = 0; i < characters.Length; i++) {
                characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470);
            }
        }

        if (SaveData.instance.GetInt("hideStory1event01", 0) == 1) {
            story1.SetActive(false);
        } else {
            story1.SetActive(true);
        }

        print("--- " + SaveData.instance.GetInt("hideStory1event01", 0));

        if (SaveData.instance.GetInt("bedPurchased_event01", 0) != 1) {
            bedPurchaseButton.SetActive(true);
        }

        if (bed.GetComponent<SceneObject>().isUnlocked == 1) {
            crappyBed.SetActive(false);
        }

        // The main panel opens automatically only when the story is not shown; otherwise nothing
        // in Start opens it.
        if (!story1.activeSelf) {
            Invoke("ShowUI", 1);
        }
	}

    void UpdateCharacters() {
        
        AudioManager.instance.bgMusic.clip = bgMusicEvent;
        AudioManager.instance.bgMusic.Play();
        
        // Sprite swaps are skipped when no UIManager instance exists, instead of throwing.
        if (UIManager.instance != null) {
            UIManager.instance.Sarah_Regular.GetComponent<Image>().sprite = sarahRegular;
            UIManager.instance.Sarah_Happy.GetComponent<Image>().sprite = sarahHappy;

            UIManager.instance.Will_Regular.GetComponent<Image>().sprite = willRegular;
            UIManager.instance.Will_Happy.GetComponent<Image>().sprite = willHappy;   
        }
    }

    void ShowUI() {
        if (UIManager.instance != null) {
            UIManager.instance.ShowMainPanel();
        }
    }

    void Update() {
        // Once the clean fireplace image is enabled, the worn one is hidden, and nothing here
        // turns it back on.
        if (fireplace.enabled) {
            crappyFireplace.SetActive(false);
        }
    }

    public void ShowBottomUI() {
        UIManager.instance.ShowMainPanel();
    }

    public void BedPurchased() {
        // Only event coins are compared with the bed's cost. The bed is marked eligible before
        // UnlockThisObject runs, and a failed check shows the not-enough-coins panel and keeps the
        // buy button up.
        if (GameConstants.ChristmasCoins >= bed.GetComponent<SceneObject>().costToUnlock) {
            FacebookCombo.logEvent("task01_12");

            bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
            bed.GetComponent<SceneObject>().UnlockThisObject();
            bed.GetComponent<Button>().interactable = true;
            SaveData.instance.SetInt("bedPurchased_event01", 1);

            bedPurchaseButton.SetActive(false);

            SaveData.instance.SetInt("hideStory1event01", 1);                    
        } else {
            UIManager.instance.ShowNotEnoughCoins(true);
            bedPurchaseButton.SetActive(true);
        }
    }

    public void HideStory() {
        SaveData.instance.SetInt("hideStory1event01", 1);
        PlayerPrefs.Save();
    }

    public void ShowHideButtonPop(GameObject pop) {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
        // A scale under 0.1 counts as collapsed and plays the pop-out animation; any larger scale
        // plays pop-in. The object is activated first in both cases so its Animator can play.
        if (pop.transform.localScale.x < 0.1f) {
            pop.gameObject.SetActive(true);
            pop.GetComponent<Animator>().Play("popout_buy_button");
        } else {
            pop.gameObject.SetActive(true);
            pop.GetComponent<Animator>().Play("popin_buy_button");
        }
    }

    public void ShowEventStats() {
        if (eventStats != null) {
            eventStats.SetActive(true);
        }
    }
}
