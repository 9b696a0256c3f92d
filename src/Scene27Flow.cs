/*
 * Runs one room in the same way as the other room flows. Saved per-room flags decide on Start
 * whether the story and the bed buy button show. Delayed Invoke calls push this room's character
 * sprites into UIManager and reveal the main panel. Update retires placeholder furniture as the
 * new images are enabled. BedPurchased spends the bed's unlock through its SceneObject and marks
 * both the purchase and the story as done, so the next Start skips the story.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class Scene27Flow : MonoBehaviour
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

	public Sprite michael_concerned, michael_general, michael_happy, michael_annoyed;
	public Sprite rachael_concerned, rachael_general, rachael_happy, rachael_annoyed, rachael_sad;

	void Start()
	{
		// Near-4:3 screens only (4/3 ≈ 1.333). Each character rect keeps its x, and its y is set
		// to 470.
		if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f) { // iPads
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470f);
			}
		}
		// The story shows unless hideStory1Room27 is exactly 1. HideStory and a successful
		// BedPurchased are the only places here that set it.
		if (SaveData.instance.GetInt ("hideStory1Room27") == 1) {
			story1.SetActive (false);
		} else {
			story1.SetActive (true);
		}
		print ("--- " + SaveData.instance.GetInt ("hideStory1Room27"));
		if (SaveData.instance.GetInt ("bedPurchased_room27") != 1) {
			bedPurchaseButton.SetActive (true);
		} else {
			bedPurchaseButton.SetActive (false);
		}

		if (bed.GetComponent<SceneObject> ().isUnlocked == 1) {
			crappyBed.SetActive (false);
		}
		// The sprite swap is delayed by 0.5 s and the panel by 1 s. Both are called by name
		// string, so the method names must stay as they are.
		Invoke ("UpdateCharacters", 0.5f);
		// When the story is still active, no panel is scheduled here.
		if (!story1.activeSelf) {
			Invoke ("ShowUI", 1f);
		}
	}

	public void ShowHideInitialBuyButton(bool show){
		// show=false always hides the button. show=true reveals it only if the bed is unbought,
		// and otherwise leaves it as it is.
		if (SaveData.instance.GetInt ("bedPurchased_room27") != 1 && show) {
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


	void UpdateCharacters(){
		// All nine character images are reassigned together. The whole block is skipped if
		// UIManager.instance is null at that moment, and it is not retried.
		if (UIManager.instance != null) {
			UIManager.instance.michael_annoyed.GetComponent<Image> ().sprite = michael_annoyed;
			UIManager.instance.michael_concerned.GetComponent<Image> ().sprite = michael_concerned;
			UIManager.instance.michael_happy.GetComponent<Image> ().sprite = michael_happy;
			UIManager.instance.michael_regular.GetComponent<Image> ().sprite = michael_general;

			UIManager.instance.racheal_annoyed.GetComponent<Image> ().sprite = rachael_annoyed;
			UIManager.instance.racheal_concerned.GetComponent<Image> ().sprite = rachael_concerned;
			UIManager.instance.racheal_happy.GetComponent<Image> ().sprite = rachael_happy;
			UIManager.instance.racheal_regular.GetComponent<Image> ().sprite = rachael_general;
			UIManager.instance.racheal_sad.GetComponent<Image> ().sprite = rachael_sad;
		}
	}

	/// <summary>
	/// Checked every frame; this room also retires the ceiling lights, the carpet and both railing
	/// pieces once their new image is enabled.
	/// </summary>
	void Update()
	{
		if (window.enabled) {
			crappyWindow.SetActive (false);
		}
		if (table.enabled) {
			crappyTable.SetActive (false);
		}
		if (chair.enabled) {
			crappyChair.SetActive (false);
		}
		if (ceilingLights.enabled) {
			crappyCeilingLights.SetActive (false);
		}
		if (carpet.enabled) {
			crappyCarpet.SetActive (false);
		}
		// A single railing image retires both the main and the secondary placeholder railing.
		if (railing.enabled) {
			crappyRailing.SetActive (false);
			crappyRailingSecondary.SetActive (false);
		}
	}

	public void ShowBottomUI ()
	{
		UIManager.instance.ShowMainPanel();
	}

	public void BedPurchased ()
	{
		// The check is coins >= costToUnlock, so equal values pass. No coins are subtracted in
		// this method.
		if (GameConstants.Coins >= bed.GetComponent<SceneObject> ().costToUnlock) {
			FacebookCombo.logEvent ("task01_27");
			// The flag is set before UnlockThisObject is called, so that call reads 1.
			bed.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject> ().UnlockThisObject ();
			bed.GetComponent<Button> ().interactable = true;
			SaveData.instance.SetInt ("bedPurchased_room27", 1);
            bedPurchaseButton.SetActive (false);
			// Buying also marks the story seen, so Start hides it on the next load.
			SaveData.instance.SetInt ("hideStory1Room27", 1);
		} else {
			UIManager.instance.ShowNotEnoughCoins (true);
			bedPurchaseButton.SetActive (true);
		}
	}

	public void HideStory ()
	{
		// PlayerPrefs.Save forces the write out immediately rather than waiting for a later save.
		SaveData.instance.SetInt ("hideStory1Room27", 1);
		PlayerPrefs.Save ();
	}

	public void ShowHideButtonPop (GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
		// A scale x below 0.1 is treated as hidden, which triggers the pop-out animation. The
		// object is activated before Play in both branches so its Animator can run.
		if (pop.transform.localScale.x < 0.1f) {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popout_buy_button");
		} else {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popin_buy_button");
		}
	}
}
