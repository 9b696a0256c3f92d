/*
 * Runs a room where buying the bed leads on to other clean-up unlocks. Start uses the story and
 * purchase flags to choose what shows, and opens the main panel after 1 s once the story is done.
 * Update hides each placeholder when its SceneObject is unlocked, or when it is eligible and its
 * clean image is enabled. BedPurchased unlocks the bed, makes the wardrobe eligible, and saves
 * through HideStory.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class Scene5Flow : MonoBehaviour
{
	public Image cleanWardrobe;
	public GameObject crappyWardrobe;
	public Image cleanChair;
	public GameObject crappyChair;
	public GameObject story1;
	public GameObject bed;
	public GameObject bedPurchaseButton;
	public GameObject crappyBed;
	public SceneObject wardrobe;
	public SceneObject chair;
	public GameObject oldChair;
	public GameObject object1Crappy;
	public SceneObject object1Clean;
	public SceneObject stoolClean;
	public SceneObject doorClean;
	public SceneObject kitchenClean;
	public SceneObject couchClean;
	public SceneObject carpetClean;
	public Image stoolCleanImage;
	public GameObject stoolCrappy;
	public Image doorCleanImage;
	public GameObject doorCrapy;
	public Image kitchenCleanImage;
	public GameObject kitchenCrappy;
	public Image couchCleanImage;
	public GameObject couchCrappy;
	public Image carpetCleanImage;
	public GameObject carpetCrappy;

	public RectTransform[] characters;

	void Start()
	{
		if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f) { // iPads
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470f);
			}
		}
		
		if (SaveData.instance.GetInt ("hideStory1Room5") == 1) {
			story1.SetActive (false);
		} else {
			story1.SetActive (true);
		}
		// The buy button is only switched on after the story is dismissed and while the bed is
		// unbought. Otherwise it keeps its scene state.
		if (SaveData.instance.GetInt ("hideStory1Room5") == 1 && SaveData.instance.GetInt ("bedPurchased_room5") != 1) {
			bedPurchaseButton.SetActive (true);
		}

		if (bed.GetComponent<SceneObject> ().isUnlocked == 1) {
			crappyBed.SetActive (false);
		}
		if (!story1.activeSelf) {
			Invoke ("ShowUI", 1f);
		}
	}

	public void ShowHideInitialBuyButton(bool show){
		if (SaveData.instance.GetInt ("bedPurchased_room5") != 1 && show) {
			bedPurchaseButton.SetActive (true);
		} else if(!show) {
			bedPurchaseButton.SetActive (false);
		}
	}

	void ShowUI ()
	{
		if (UIManager.instance != null) {
			UIManager.instance.ShowMainPanel ();
		}
	}

	void Update()
	{
		// Only cleanWardrobe is null-checked here. Every other reference used below must be
		// assigned.
		if (cleanWardrobe != null && cleanWardrobe.enabled) {
			crappyWardrobe.SetActive (false);
		}

		if (cleanChair.enabled) {
			crappyChair.SetActive (false);
		}

		// This hides oldChair based on the chair SceneObject's unlock state, separately from the
		// cleanChair image check above.
		if (chair.isUnlocked == 1) {
			oldChair.SetActive (false);
		}

		// Once object1Clean is unlocked, the stool check is skipped entirely. The stool
		// placeholder is hidden only while object1Clean is still locked, stoolClean is eligible
		// and its image is enabled.
		if (object1Clean.isUnlocked == 1) {
			object1Crappy.SetActive (false);
		} else {
			if (stoolClean.isEligibleToUnlock == 1) {
				if (stoolCleanImage.enabled) {
					stoolCrappy.SetActive (false);
				}
			}
		}
		// Each remaining pair needs both isEligibleToUnlock == 1 and an enabled clean image before
		// its placeholder is hidden.
		if (doorClean.isEligibleToUnlock == 1) {
			if (doorCleanImage.enabled) {
				doorCrapy.SetActive (false);
			}
		}
		if (kitchenClean.isEligibleToUnlock == 1) {
			if (kitchenCleanImage.enabled) {
				kitchenCrappy.SetActive (false);
			}
		}
		if (couchClean.isEligibleToUnlock == 1) {
			if (couchCleanImage.enabled) {
				couchCrappy.SetActive (false);
			}
		}
		if (carpetClean.isEligibleToUnlock == 1) {
			if (carpetCleanImage.enabled) {
				carpetCrappy.SetActive (false);
			}
		}
	}

	public void ShowBottomUI ()
	{
		UIManager.instance.ShowMainPanel();
	}

	public void BedPurchased ()
	{
		// The check is coins >= costToUnlock. This method subtracts no coins itself.
		if (GameConstants.Coins >= bed.GetComponent<SceneObject> ().costToUnlock) {
			FacebookCombo.logEvent ("task01_02");
			// The placeholder bed is hidden right away rather than waiting for the next Start.
			crappyBed.SetActive (false);
			bed.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject> ().UnlockThisObject ();
			bed.GetComponent<Button> ().interactable = true;
			wardrobe.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			SaveData.instance.SetInt ("bedPurchased_room5", 1);
			// HideStory marks the story seen and calls PlayerPrefs.Save right after the bed flag
			// is written.
			HideStory ();
		} else {
			UIManager.instance.ShowNotEnoughCoins (true);
			// On failure the main panel and the buy button are both brought back alongside the
			// coins message.
			UIManager.instance.ShowMainPanel ();
			bedPurchaseButton.SetActive (true);
		}
	}

	public void HideStory ()
	{
		SaveData.instance.SetInt ("hideStory1Room5", 1);
		PlayerPrefs.Save ();
	}

	public void ShowHideButtonPop (GameObject pop)
	{
		// With no AudioManager the sound is skipped, but the pop animation still runs.
		if (AudioManager.instance != null) {
			AudioManager.instance.PlayOneShot (AudioManager.AllSounds.BUYFURNITURE);
		}
		if (pop.transform.localScale.x < 0.1f) {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popout_buy_button");
		} else {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popin_buy_button");
		}
	}
}
