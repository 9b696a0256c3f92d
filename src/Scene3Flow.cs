/*
 * Runs a room whose first purchase launches the UnplugDevices mini-game as an additive scene. A
 * saved started-flag reloads that mini-game on later visits. The intro flag decides whether story1
 * shows. MakeSecondObjectEligible opens the next unlock once the first object's dependencies are
 * released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class Scene3Flow : MonoBehaviour
{
	public GameObject story1;
	public GameObject story2;
	public SceneObject firstObject;
	public GameObject firstUnlockButton;
	public SceneObject secondObject;
	public RectTransform[] characters;

	void Start()
	{
		if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f) { // iPads
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470f);
			}
		}
		if (SaveData.instance.GetInt ("room3Intro") == 1) {
			story1.SetActive (false);
		} else {
			story1.SetActive (true);
		}
		if (!story1.activeSelf) {
			Invoke ("ShowUI", 1f);
		}
		// Nothing in this class clears StartedUnplugDevices, so once it is set every Start loads
		// the mini-game again.
		if(SaveData.instance.GetInt("StartedUnplugDevices") == 1){
			StartMiniGame();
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
	}

	public void UnlockFirstObject()
	{
		// The price is fixed at 330: 400 coins become 70, while 329 shows the not-enough-coins
		// panel.
		if (UIManager.instance != null && GameConstants.Coins >= 330) {
			firstObject.isEligibleForUnlocking = true;
			firstObject.isEligibleToUnlock = 1;
			GameConstants.Coins -= 330;
			UIManager.instance.UpdateCoinsBalance ();
			if (UIManager.instance != null) {
				UIManager.instance.UpdateObjectsLeftToUnlock (GameManager.instance.totalUnlockedObjects);
			}
			firstUnlockButton.SetActive (false);
			// The started flag is saved before the mini-game loads, so leaving mid-game resumes it
			// on the next Start.
			SaveData.instance.SetInt ("StartedUnplugDevices", 1);
			PlayerPrefs.Save ();
			StartMiniGame ();
			// room3Intro is written after the PlayerPrefs.Save call above.
			SaveData.instance.SetInt ("room3Intro", 1);
		} else {
			UIManager.instance.ShowNotEnoughCoins (true);
		}
	}

	public void ShowStory2 ()
	{
		story2.SetActive (true);
	}
	public void MakeSecondObjectEligible ()
	{
		UIManager.instance.ShowMainPanel ();
		firstObject.MakeDependenciesEligible ();
		secondObject.unlockButton.SetActive (true);
	}
	public void StartMiniGame()
	{
		// Additive mode loads the mini-game on top of this room without unloading it.
		SceneManager.LoadScene ("UnplugDevices", LoadSceneMode.Additive);
	}
	public void ShowHideButtonPop (GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
		if (pop.transform.localScale.x < 0.1f) {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popout_buy_button");
		} else {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popin_buy_button");
		}
	}
}
