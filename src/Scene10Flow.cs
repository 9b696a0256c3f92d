/*
 * Sets up room 10 when it starts and reacts to its buttons while it runs. Start reads the saved
 * story and bed flags to choose between the story and the bed purchase button. It then shows the
 * main panel after a one-second delay, but only when the story is hidden. Buying the bed makes the
 * bed and wardrobe unlockable and saves both flags, and Update swaps each worn piece out once its
 * clean image is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

/// <summary>
/// Controller for room 10: shows the intro story until it is dismissed, offers the bed for coins,
/// and hides worn furniture once its clean version is shown.
/// </summary>
public class Scene10Flow : MonoBehaviour {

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

	void Start () {
		// Only 4:3 screens, such as 1024×768 with an aspect of 1.333, fall in this range and move
		// the characters to a y of 470.
		if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
		{
			for (int a = 0; a < characters.Length; a++)
			{
				characters [a].anchoredPosition = new Vector2 (characters [a].anchoredPosition.x, 470f);
			}
		}

		if (SaveData.instance.GetInt ("hideStory1Room10", 0) == 1) {
			story1.SetActive (false);
		} else {
			story1.SetActive (true);
		}

		// The buy button appears only after the story has been dismissed and before the bed is
		// bought.
		if (SaveData.instance.GetInt ("hideStory1Room10", 0) == 1 && SaveData.instance.GetInt ("bedPurchased_room10") != 1) {
			bedPurchaseButton.SetActive (true);
		}

		if(SaveData.instance.GetInt("bedPurchased_room10") == 1)
		{
			bedPurchaseButton.SetActive (false);
		}
		if (bed.GetComponent<SceneObject> ().isUnlocked == 1) {
			crappyBed.SetActive (false);
		}
		if (!story1.activeSelf) {
			// With the story still showing, the main panel waits for ShowBottomUI instead.
			Invoke ("ShowUI", 1f);
		}
	}

	public void ShowHideInitialBuyButton(bool show)
	{
		// When show is true and the bed is already bought, neither branch runs and the button
		// keeps its current state.
		if(SaveData.instance.GetInt("bedPurchased_room10") != 1 && show)
		{
			bedPurchaseButton.SetActive (true);
		}
		else if(!show)
		{
			bedPurchaseButton.SetActive (false);
		}
	}

	void ShowUI()
	{
		if (UIManager.instance != null) {
			UIManager.instance.ShowMainPanel ();
		}
	}

	/// <summary>
	/// Checked every frame, so each worn piece disappears as soon as its clean image becomes
	/// enabled.
	/// </summary>
	void Update () {
		if (cleanWardrobe.enabled)
		{
			crappyWardrobe.SetActive (false);
		}

		if (cleanChair.enabled)
		{
			crappyChair.SetActive (false);
		}
	}

	public void ShowBottomUI(){
		UIManager.instance.ShowMainPanel ();
	}

	public void BedPurchased()
	{
		if (GameConstants.Coins >= bed.GetComponent<SceneObject> ().costToUnlock) {
			FacebookCombo.logEvent ("task01_10", null);
			bed.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject> ().UnlockThisObject ();
			bed.GetComponent<Button> ().interactable = true;
			wardrobe.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			SaveData.instance.SetInt ("bedPurchased_room10", 1);
			// The story flag is also saved here, so a bought bed keeps the story hidden on later
			// visits.
			SaveData.instance.SetInt ("hideStory1Room10", 1);
			bedPurchaseButton.SetActive (false);
		} else {
			UIManager.instance.ShowNotEnoughCoins (true);
		}
	}

	public void HideStory(){
		SaveData.instance.SetInt ("hideStory1Room10", 1);
		PlayerPrefs.Save ();
	}

	public void ShowHideButtonPop(GameObject pop)
	{
		AudioManager.instance.PlayOneShot (AudioManager.AllSounds.BUYFURNITURE);
		// A scale below 0.1 counts as hidden and plays the pop-out; any other scale plays the
		// pop-in.
		if (pop.transform.localScale.x < 0.1f) {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popout_buy_button");
			} else {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play("popin_buy_button");
			}
	}
}
