using UnityEngine;
using UnityEngine.UI;
using Prime31;
using UnityEngine.SceneManagement;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif

public class Scene6Flow : MonoBehaviour {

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
	public GameObject object2Crappy;
	public SceneObject object2Clean;
	public GameObject object3Crappy;
	public SceneObject object3Clean;
	public RectTransform[] characters;
	public Image object1Image;
	public Image sideTables;

	void Start () {
		if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
		{
			for (int a = 0; a < characters.Length; a++)
			{
				characters [a].anchoredPosition = new Vector2 (characters [a].anchoredPosition.x, 470f);
			}
		}

		if (SaveData.instance.GetInt ("hideStory1Room6", 0) == 1) {
			story1.SetActive (false);
		} else {
			story1.SetActive (true);
		}

		if (SaveData.instance.GetInt ("hideStory1Room6", 0) == 1 && SaveData.instance.GetInt ("bedPurchased_room6") != 1) {
			bedPurchaseButton.SetActive (true);
		}

		if (bed.GetComponent<SceneObject> ().isUnlocked == 1) {
			crappyBed.SetActive (false);
		}
		if (!story1.activeSelf) {
			Invoke ("ShowUI", 1f);
		}
	}

	public void ShowHideInitialBuyButton(bool show)
	{
		if(SaveData.instance.GetInt("bedPurchased_room6") != 1 && show)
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

	void Update () {
		if (cleanWardrobe.enabled)
		{
			crappyWardrobe.SetActive (false);
		}

		if (object1Clean.isUnlocked == 1) {
			object1Crappy.SetActive (false);
			} 
		else if (object1Clean.isEligibleToUnlock == 1 && object1Image.enabled)
		{
			object1Crappy.SetActive (false);
		}

		if (object2Clean.isUnlocked == 1) {
			object2Crappy.SetActive (false);
			} 
		else if (object2Clean.isEligibleToUnlock == 1 && sideTables.enabled)
		{
			object2Crappy.SetActive (false);
		}

		if (object3Clean.isUnlocked == 1) {
			object3Crappy.SetActive (false);
			} 

	}

	public void ShowBottomUI(){
		UIManager.instance.ShowMainPanel ();
	}

	public void BedPurchased()
	{
		if (GameConstants.Coins >= bed.GetComponent<SceneObject> ().costToUnlock) {
			FacebookCombo.logEvent ("task01_02", null);
			bed.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject> ().UnlockThisObject ();
			bed.GetComponent<Button> ().interactable = true;
			wardrobe.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			object1Clean.isEligibleToUnlock = 1;
			SaveData.instance.SetInt ("bedPurchased_room6", 1);
			HideStory ();
		} else {
			UIManager.instance.ShowNotEnoughCoins (true);
			UIManager.instance.ShowMainPanel ();
			bedPurchaseButton.SetActive (true);
		}
	}

	public void HideStory(){
		SaveData.instance.SetInt ("hideStory1Room6", 1);
		PlayerPrefs.Save ();
	}

	public void ShowHideButtonPop(GameObject pop)
	{
		if (AudioManager.instance != null) {
			AudioManager.instance.PlayOneShot (AudioManager.AllSounds.BUYFURNITURE);
		}
		if (pop.transform.localScale.x < 0.1f) {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play ("popout_buy_button");
			} else {
			pop.gameObject.SetActive (true);
			pop.GetComponent<Animator> ().Play("popin_buy_button");
			}
	}
}
