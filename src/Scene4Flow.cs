/*
 * Runs a room with two paid mini-games, UnclogPipes and DigADrain, each loaded on top of the room.
 * Their saved started-flags make Start reload them on later visits. A chain of stories and
 * eligibility calls opens the second and third unlocks. Update hides each old fixture once its new
 * Image is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class Scene4Flow : MonoBehaviour
{
	public GameObject story1;
	public GameObject story2;
	public GameObject story3;
	public GameObject firstUnlockButton;
	public GameObject secondUnlockButton;
	public SceneObject firstObject;
	public SceneObject secondObject;
	public SceneObject thirdObject;
	public GameObject oldCupboard;
	public GameObject oldPool;
	public GameObject oldCarpet;
	public GameObject oldSink;
	public Image newCupboard;
	public Image newPool;
	public Image newCarpet;
	public Image newSink;
	public SceneObject toilet;
	public Image cabinetNew;
	public GameObject crappyCabinet;
	public RectTransform[] characters;

	void Start()
	{
		if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f) { // iPads
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470f);
			}
		}
		if (SaveData.instance.GetInt ("room4Intro") == 1) {
			story1.SetActive (false);
		} else {
			story1.SetActive (true);
		}
		if (!story1.activeSelf) {
			Invoke ("ShowUI", 1f);
		}
		// Both flags can be 1 at the same time, in which case both mini-game scenes are loaded
		// additively.
		if (SaveData.instance.GetInt ("StartedUnclogPipes") == 1) {
			StartMiniGame1 ();
		}
		if (SaveData.instance.GetInt ("StartedDigADrain") == 1) {
			SceneManager.LoadScene ("DigADrain", LoadSceneMode.Additive); 
		}
	}

	public void ShowUI ()
	{
		if (UIManager.instance != null) {
			UIManager.instance.ShowMainPanel ();
		}
	}
	void Update()
	{
		if (newPool.enabled) {
			oldPool.SetActive (false);
		}
		if (newCupboard.enabled) {
			oldCupboard.SetActive (false);
		}
		if (newCarpet.enabled) {
			oldCarpet.SetActive (false);
		}
		if (newSink.enabled) {
			oldSink.SetActive (false);
		}
	}

	public void UnlockFirstObject()
	{
		// The price is fixed at 500: 620 coins leave 120, and 499 fails.
		if (UIManager.instance != null && GameConstants.Coins >= 500) {
			firstObject.isEligibleForUnlocking = true;
			firstObject.isEligibleToUnlock = 1;
			GameConstants.Coins -= 500;
			UIManager.instance.UpdateCoinsBalance ();
			if (UIManager.instance != null) {
				UIManager.instance.UpdateObjectsLeftToUnlock (GameManager.instance.totalUnlockedObjects);
			}
			firstUnlockButton.SetActive (false);
			// The flag is saved before loading, so Start reloads UnclogPipes if the player leaves
			// mid-game.
			SaveData.instance.SetInt ("StartedUnclogPipes", 1);
			PlayerPrefs.Save ();
			StartMiniGame1 ();
			SaveData.instance.SetInt ("room4Intro", 1);
		} else {
			// On failure the buy button is re-shown together with the coins message.
			firstUnlockButton.SetActive (true);
			UIManager.instance.ShowNotEnoughCoins (true);
		}
	}
	public void MakeSecondObjectEligible ()
	{
		UIManager.instance.ShowMainPanel ();
		firstObject.MakeDependenciesEligible ();
		secondObject.unlockButton.SetActive (true);
	}

	/// <summary>
	/// Unlike MakeSecondObjectEligible, this does not call MakeDependenciesEligible and only
	/// reveals the third object's button.
	/// </summary>
	public void MakeThirdObjectEligible ()
	{
		UIManager.instance.ShowMainPanel ();
		thirdObject.unlockButton.SetActive (true);
	}
	public void ShowStory2 ()
	{
		story1.SetActive (false);
		story2.SetActive (true);
	}
	public void ShowStory3 ()
	{
		story2.SetActive (false);
		story3.SetActive (true);
		// The main panel is hidden directly so that story3 is shown on its own.
		UIManager.instance.mainPanel.SetActive (false);
	}
	public void StartMiniGame1 ()
	{
		SceneManager.LoadScene ("UnclogPipes", LoadSceneMode.Additive);
	}
	public void StartMiniGame2 ()
	{
		// The price is 950: 1000 coins leave 50, and 949 shows the not-enough-coins panel. The
		// flag is set and saved before loading, so Start reloads DigADrain on re-entry.
		if (UIManager.instance != null && GameConstants.Coins >= 950) {
			SaveData.instance.SetInt ("StartedDigADrain", 1);
			GameConstants.Coins -= 950;
			UIManager.instance.UpdateCoinsBalance ();
			PlayerPrefs.Save ();
			SceneManager.LoadScene ("DigADrain", LoadSceneMode.Additive);
		} else {
			UIManager.instance.ShowNotEnoughCoins (true);
		}
	}
	public void ShowHideButtonPop (GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
		// Below 0.1 in x the pop is treated as closed and plays the pop-out animation; otherwise
		// it plays the pop-in animation.
		if (pop.transform.localScale.x < 0.1f) {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popout_buy_button");
		} else {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popin_buy_button");
		}
	}
}
