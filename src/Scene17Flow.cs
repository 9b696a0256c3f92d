/*
 * Runs one room scene stored under room17 keys. Start shows the story unless it was dismissed,
 * shows the bed buy button unless the bed was bought, and moves characters on 4:3 screens. When
 * the story starts hidden, it calls the main panel after one second. Update deactivates crappy
 * furniture as soon as the matching clean image is enabled; the railing hides two objects.
 * BedPurchased unlocks the bed when coins suffice and saves the purchase and story flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene17Flow : MonoBehaviour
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

	// Use this for initialization
	void Start ()
	{
		// The 1.33–1.34 band holds the 4:3 aspect of 1.333. Characters are moved to Y 470 only
		// there.
		if(Camera.main.aspect>=1.33f && Camera.main.aspect <=1.34f)
		{
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x,470);
			}
		}
		// Only a stored 1 counts as dismissed.
		if(SaveData.instance.GetInt ("hideStory1Room17") ==  1)
		{
			story1.SetActive(false);			
		}
		else
		{
			story1.SetActive(true);	
		}
		
		print ("--- " + SaveData.instance.GetInt ("hideStory1Room17"));
		
		// The button is explicitly shown or hidden to mirror the saved purchase.
		if( SaveData.instance.GetInt("bedPurchased_room17") != 1)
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
		
		// The one-second Invoke delay applies only when the story was already dismissed.
		if(!story1.activeSelf)
		{
			//Hide + Then Show UI
			Invoke("ShowUI", 1f);
		}
	}
	
	public void ShowHideInitialBuyButton(bool show)
	{
		// When show is true but the bed is bought, neither branch runs and the button keeps its
		// state.
		if( SaveData.instance.GetInt ("bedPurchased_room17") != 1 && show)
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
		// Each check runs every frame, and a crappy object once deactivated stays off for the rest
		// of the scene.
		if(window.enabled)
			crappyWindow.SetActive(false);
		
		if(table.enabled)	
			crappyTable.SetActive(false);
		
		if(chair.enabled)	
			crappyChair.SetActive(false);	
		
		if(ceilingLights.enabled)	
			crappyCeilingLights.SetActive(false);	

		if(carpet.enabled)	
			crappyCarpet.SetActive(false);

		// The railing is the only pair here that hides two crappy objects together.
		if(railing.enabled)	
		{
			crappyRailing.SetActive(false);
			crappyRailingSecondary.SetActive(false);
		}
	}
	
	public void ShowBottomUI()
	{
		UIManager.instance.ShowMainPanel();
	}

	public void BedPurchased()
	{
		// Coins equal to the cost pass: 300 coins against a cost of 300 unlocks the bed. Any less
		// shows the not-enough-coins panel.
		if(GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
		{
			Prime31.FacebookCombo.logEvent("task01_17");
			bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject>().UnlockThisObject();
			bed.GetComponent<Button>().interactable = true;

			//Save Data
			SaveData.instance.SetInt ("bedPurchased_room17", 1);
			
			bedPurchaseButton.SetActive(false);
			// Saving this flag hides the story on the next Start.
			SaveData.instance.SetInt("hideStory1Room17", 1);		
		}
		else
		{
			UIManager.instance.ShowNotEnoughCoins(true);	
			bedPurchaseButton.SetActive(true);
		}
	}

	public void HideStory()
	{
		SaveData.instance.SetInt("hideStory1Room17", 1);
		// PlayerPrefs.Save commits the prefs immediately instead of at application quit.
		PlayerPrefs.Save();
	}
	
	public void ShowHideButtonPop(GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
		
		// Below 0.1 on X the popup is collapsed and pops out; otherwise it pops in. Both branches
		// activate it before playing.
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
