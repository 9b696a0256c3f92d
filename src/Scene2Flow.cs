/*
 * Runs a room where the story must be dismissed before the bed can be bought. Start reads the
 * story and purchase flags and shows the main panel after 1 s if the story is already hidden.
 * Update hides the old wardrobe and chair when their clean images are enabled. BedPurchased
 * unlocks the bed and makes the wardrobe eligible next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class Scene2Flow : MonoBehaviour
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

	public RectTransform[] characters;

	void Start()
	{
		if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f) { // iPads
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470f);
			}
		}
		if (SaveData.instance.GetInt ("hideStory1Room2") == 1) {
			story1.SetActive (false);
		} else {
			story1.SetActive (true);
		}

		// Both conditions must hold. Otherwise Start leaves the button in whatever state the scene
		// gave it, and never hides it here.
		if (SaveData.instance.GetInt ("hideStory1Room2") == 1 && SaveData.instance.GetInt ("bedPurchased_room2") != 1) {
			bedPurchaseButton.SetActive (true);
		}

		if (bed.GetComponent<SceneObject> ().isUnlocked == 1) {
			crappyBed.SetActive (false);
		}
		if (!story1.activeSelf) {
			Invoke ("ShowUI", 1f);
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
		if (cleanWardrobe.enabled) {
			crappyWardrobe.SetActive (false);
		}

		if (cleanChair.enabled) {
			crappyChair.SetActive (false);
		}
	}

	public void ShowBottomUI ()
	{
		UIManager.instance.ShowMainPanel();
	}
	public void BedPurchased ()
	{
		// A successful purchase also makes the wardrobe eligible, so the bed comes before the
		// wardrobe. The buy button and the story flag are left as they are.
		if (GameConstants.Coins >= bed.GetComponent<SceneObject> ().costToUnlock) {
			FacebookCombo.logEvent ("task01_02");
			bed.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject> ().UnlockThisObject ();
			bed.GetComponent<Button> ().interactable = true;
			wardrobe.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			SaveData.instance.SetInt ("bedPurchased_room2", 1);
		} else {
			UIManager.instance.ShowNotEnoughCoins (true);
			bedPurchaseButton.SetActive (true);
		}
	}
	public void HideStory ()
	{
		// The flag read by Start is written and then flushed with PlayerPrefs.Save.
		SaveData.instance.SetInt ("hideStory1Room2", 1);
		PlayerPrefs.Save ();
	}

	public void ShowHideButtonPop (GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
		// A near-zero x scale means the button is collapsed, so it pops out; otherwise it pops in.
		if (pop.transform.localScale.x < 0.1f) {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popout_buy_button");
		} else {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popin_buy_button");
		}
	}
}
