/*
 * Runs one room scene. On start it reads the saved room11 story and bed flags, lifts characters on
 * 4:3 screens, and schedules the main panel if the story is already dismissed. Every frame it
 * hides each crappy furniture object once its clean image is enabled. BedPurchased checks coins
 * against the bed's SceneObject cost, unlocks the bed, and writes the room11 keys that Start reads
 * on the next load.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene11Flow : MonoBehaviour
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

	// Use this for initialization
	void Start ()
	{
		// An aspect from 1.33 to 1.34 catches 4:3 screens (4/3 ≈ 1.333). Only there is each
		// character's Y set to 470; X is kept.
		if(Camera.main.aspect>=1.33f && Camera.main.aspect <=1.34f)
		{
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x,470f);
			}
		}

		// A stored 1 means the story was dismissed. Any other value shows it.
		if(SaveData.instance.GetInt ("hideStory1Room11") ==  1)
		{
			story1.SetActive(false);			
		}
		else
		{
			story1.SetActive(true);	
		}
		
		print ("--- " + SaveData.instance.GetInt ("hideStory1Room11"));

		// This only turns the button on. If the bed was bought, the button keeps the active state
		// the scene gave it.
		if( SaveData.instance.GetInt("bedPurchased_room11") != 1)
		{
			bedPurchaseButton.SetActive(true);
		}

		if(bed.GetComponent<SceneObject>().isUnlocked == 1)
		{
			crappyBed.SetActive(false);
		}

		// ShowUI runs one second later, and only when the story is hidden at this point.
		if(!story1.activeSelf)
		{
			//Hide + Then Show UI
			Invoke("ShowUI", 1f);
		}
	}

	public void ShowHideInitialBuyButton(bool show)
	{
		// Calling with show=true after the bed was bought changes nothing. Calling with show=false
		// hides the button whatever was saved.
		if( SaveData.instance.GetInt ("bedPurchased_room11") != 1 && show)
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
		if(UIManager.instance != null)
		{
			UIManager.instance.ShowMainPanel();	
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// The swap is one-way: nothing here reactivates the crappy objects.
		if(cleanWardrobe.enabled)
			crappyWardrobe.SetActive(false);
		
		if(cleanChair.enabled)	
			crappyChair.SetActive(false);	
	}

	public void ShowBottomUI()
	{
		UIManager.instance.ShowMainPanel();
	}

	public void BedPurchased()
	{
		// Equal amounts pass, so 100 coins against a cost of 100 unlocks the bed.
		if(GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
		{
			Prime31.FacebookCombo.logEvent("task01_11");
			bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject>().UnlockThisObject();
			bed.GetComponent<Button>().interactable = true;
			wardrobe.GetComponent<SceneObject>().isEligibleToUnlock = 1;

			//Save Data
			SaveData.instance.SetInt ("bedPurchased_room11", 1);
			
			bedPurchaseButton.SetActive(false);
			// Buying also marks the story dismissed, so the next Start hides it.
			SaveData.instance.SetInt("hideStory1Room11", 1);		
		}
		else
		{
			UIManager.instance.ShowNotEnoughCoins(true);	
			bedPurchaseButton.SetActive(true);
		}
	}

	public void HideStory()
	{
		SaveData.instance.SetInt("hideStory1Room11", 1);
		PlayerPrefs.Save();
	}
	
	public void ShowHideButtonPop(GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
				
		// An X scale below 0.1 counts as collapsed and plays pop-out; any other scale plays
		// pop-in. Both branches activate the object first.
		if(pop.transform.localScale.x < 0.1f)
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
