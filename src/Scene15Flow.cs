/*
 * Runs one room scene tied to the room15 save keys. Start shows or hides the story from its saved
 * flag and sets the bed buy button to match the purchase flag. It also lifts characters on 4:3
 * screens and delays the main panel one second when the story is already hidden. Update hides the
 * crappy kitchen set, painting, dining table, chairs and ceiling lights once their clean images
 * are enabled. BedPurchased performs the coin check, the unlock and the saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene15Flow : MonoBehaviour
{
	public GameObject story1;
	public GameObject bed;
	public GameObject bedPurchaseButton;
	public GameObject crappyBed;
	public SceneObject wardrobe;
	public Image kitchenSet;
	public GameObject crappyKitchenSet;
	public Image painting;
	public GameObject crappyPainting;
	public Image diningTable;
	public GameObject crappyDiningTable;
	public Image chairs;
	public GameObject crappyChairs;
	public Image ceilingLights;
	public GameObject crappyCeilingLights;
	public RectTransform[] characters;

	// Use this for initialization
	void Start ()
	{
		// An aspect from 1.33 to 1.34 is 4:3 (1.333). Characters there are set to Y 470 with X
		// unchanged.
		if(Camera.main.aspect>=1.33f && Camera.main.aspect <=1.34f)
		{
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x,470);
			}
		}
		// The story stays visible for every saved value other than 1.
		if(SaveData.instance.GetInt ("hideStory1Room15") ==  1)
		{
			story1.SetActive(false);			
		}
		else
		{
			story1.SetActive(true);	
		}
		
		print ("--- " + SaveData.instance.GetInt ("hideStory1Room15"));
		
		// The button's active state is made to match the saved purchase flag exactly.
		if( SaveData.instance.GetInt("bedPurchased_room15") != 1)
		{
			bedPurchaseButton.SetActive(true);
		}
		else
		{
			bedPurchaseButton.SetActive(false);	
		}
		
		if(bed.GetComponent<SceneObject>().isUnlocked == 1)
		{
			crappyBed.SetActive(false);
		}
		
		// story1 was just set above, so this mirrors the saved flag.
		if(!story1.activeSelf)
		{
			//Hide + Then Show UI
			Invoke("ShowUI", 1f);
		}
	}
	
	public void ShowHideInitialBuyButton(bool show)
	{
		// A true argument does nothing once the bed is bought. A false argument always hides the
		// button.
		if( SaveData.instance.GetInt ("bedPurchased_room15") != 1 && show)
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
		// Five independent checks run each frame. Each one only ever deactivates its object, so a
		// swap is never undone here.
		if(kitchenSet.enabled)
			crappyKitchenSet.SetActive(false);
		
		if(painting.enabled)	
			crappyPainting.SetActive(false);
		
		if(diningTable.enabled)	
			crappyDiningTable.SetActive(false);	
		
		if(chairs.enabled)	
			crappyChairs.SetActive(false);	
		
		if(ceilingLights.enabled)	
			crappyCeilingLights.SetActive(false);	
	}
	
	public void ShowBottomUI()
	{
		UIManager.instance.ShowMainPanel();
	}

	public void BedPurchased()
	{
		// Coins equal to the cost are enough: with 75 coins and a cost of 75, the bed unlocks.
		if(GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
		{
			Prime31.FacebookCombo.logEvent("task01_15");
			bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject>().UnlockThisObject();
			// The bed's Button is made interactable only once the bed is unlocked.
			bed.GetComponent<Button>().interactable = true;

			//Save Data
			SaveData.instance.SetInt ("bedPurchased_room15", 1);
			
			bedPurchaseButton.SetActive(false);
			// This stores the story as dismissed, so it stays hidden on the next Start.
			SaveData.instance.SetInt("hideStory1Room15", 1);		
		}
		else
		{
			// When coins fall short, the not-enough-coins panel opens and the buy button is shown
			// again.
			UIManager.instance.ShowNotEnoughCoins(true);	
			bedPurchaseButton.SetActive(true);
		}
	}

	public void HideStory()
	{
		SaveData.instance.SetInt("hideStory1Room15", 1);
		// Unlike BedPurchased, this writes the prefs to disk immediately through PlayerPrefs.Save.
		PlayerPrefs.Save();
	}
	
	public void ShowHideButtonPop(GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
		
		// X scale below 0.1 means the popup is collapsed and pops out; at 0.1 or above it pops in.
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
