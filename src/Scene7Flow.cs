using UnityEngine;
using UnityEngine.UI;
using Prime31;
using UnityEngine.SceneManagement;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif

public class Scene7Flow : MonoBehaviour {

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
	public GameObject story3;
	public SceneObject digDrainPipes;
	public RectTransform[] characters;
	public SceneObject pianoClean;
	public GameObject pianoCrappy;
	public Image pianoCleanImage;

	void Start () {
		if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
		{
			for (int a = 0; a < characters.Length; a++)
			{
				characters [a].anchoredPosition = new Vector2 (characters [a].anchoredPosition.x, 470f);
			}
		}

		if (SaveData.instance.GetInt ("hideStory1Room7", 0) == 1) {
			story1.SetActive (false);
		} else {
			story1.SetActive (true);
		}

		if (SaveData.instance.GetInt ("hideStory1Room7", 0) == 1 && SaveData.instance.GetInt ("bedPurchased_room7") != 1) {
			bedPurchaseButton.SetActive (true);
		}

		if (bed.GetComponent<SceneObject> ().isUnlocked == 1) {
			crappyBed.SetActive (false);
		}
		if (!story1.activeSelf) {
			Invoke ("ShowUI", 1f);
		}
		if (SaveData.instance.GetInt ("StartedDigADrainRoom7", 0) == 1) {
            StartMiniGame();
		}
	}

	public void ShowHideInitialBuyButton(bool show)
	{
		if(SaveData.instance.GetInt("bedPurchased_room7") != 1 && show)
		{
			bedPurchaseButton.SetActive (true);
		}
		else if(!show)
		{
			bedPurchaseButton.SetActive (false);
		}
	}

	public void ShowStory3()
	{
		story3.SetActive (true);
		UIManager.instance.mainPanel.SetActive (false);
	}

    public void StartMiniGame()
	{
		SceneManager.LoadScene ("DigADrainRoom7", LoadSceneMode.Additive);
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

		//object1
		if (object1Clean.isUnlocked == 1) {
			object1Crappy.SetActive (false);
		}
		if (pianoClean.isEligibleToUnlock == 1 && pianoCleanImage.enabled)
		{
			pianoCrappy.SetActive (false);
		}

	}

	public void ShowBottomUI(){
		UIManager.instance.ShowMainPanel ();
	}

	public void BedPurchased()
	{
		if (GameConstants.Coins >= bed.GetComponent<SceneObject> ().costToUnlock) {
			bed.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject> ().UnlockThisObject ();
			bed.GetComponent<Button> ().interactable = true;
			wardrobe.GetComponent<SceneObject> ().isEligibleToUnlock = 1;
			SaveData.instance.SetInt ("bedPurchased_room7", 1);
			HideStory ();
		} else {
			UIManager.instance.ShowNotEnoughCoins (true);
			UIManager.instance.ShowMainPanel ();
			bedPurchaseButton.SetActive (true);
		}
	}

	public void HideStory(){
		SaveData.instance.SetInt ("hideStory1Room7", 1);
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
