/*
 * Runs one room scene keyed by room12. Start restores the story and bed-purchase state from
 * SaveData, lifts characters on 4:3 screens, and schedules the main panel one second later when
 * the story is hidden. Update hides the crappy wardrobe, chair, door and table as soon as their
 * clean images become enabled. BedPurchased unlocks the bed when coins cover its cost, makes the
 * wardrobe eligible, and saves both room12 flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene12Flow : MonoBehaviour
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
	public Image Door;
	public GameObject crappyDoor;
	public Image table;
	public GameObject crappyTable;
	public RectTransform[] characters;

	void Start ()
	{
		// On aspects between 1.33 and 1.34 (about 4:3), each character keeps its X and moves to Y
		// 470.
		if(Camera.main.aspect>=1.33f && Camera.main.aspect <=1.34f)
		{
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x,470);
			}
		}
		// The story shows unless the saved value is exactly 1.
		if(SaveData.instance.GetInt ("hideStory1Room12") ==  1)
		{
			story1.SetActive(false);			
		}
		else
		{
			story1.SetActive(true);	
		}
		
		print ("--- " + SaveData.instance.GetInt ("hideStory1Room12"));
	
		// There is no else branch, so a bought bed leaves the button's scene state untouched.
		if( SaveData.instance.GetInt("bedPurchased_room12") != 1)
		{
			bedPurchaseButton.SetActive(true);
		}
		
		if(bed.GetComponent<SceneObject>().isUnlocked == 1)
		{
			crappyBed.SetActive(false);
		}
		
		// Invoke calls ShowUI by name after 1 second, so renaming ShowUI would break this call.
		if(!story1.activeSelf)
		{
			//Hide + Then Show UI
			Invoke("ShowUI", 1f);
		}
	}
	
	public void ShowHideInitialBuyButton(bool show)
	{
		// This can only show the button while the bed is unbought. Passing false always hides it.
		if( SaveData.instance.GetInt ("bedPurchased_room12") != 1 && show)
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
		// Polled every frame, so these pairs react however the clean images get enabled. A hidden
		// crappy object is never restored here.
		if(cleanWardrobe.enabled)
			crappyWardrobe.SetActive(false);
		
		if(cleanChair.enabled)	
			crappyChair.SetActive(false);	
		
		if(Door.enabled)	
			crappyDoor.SetActive(false);	
		
		if(table.enabled)	
			crappyTable.SetActive(false);	
	}

	public void ShowBottomUI()
	{
		UIManager.instance.ShowMainPanel();
	}

	public void BedPurchased()
	{
		// A bed costing 50 unlocks with 50 or more coins. With fewer, the not-enough-coins panel
		// opens and the button stays visible.
		if(GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
		{
			Prime31.FacebookCombo.logEvent("task01_12");
			bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject>().UnlockThisObject();
			bed.GetComponent<Button>().interactable = true;
			// The wardrobe becomes eligible to unlock only after the bed is bought.
			wardrobe.GetComponent<SceneObject>().isEligibleToUnlock = 1;

			//Save Data
			SaveData.instance.SetInt ("bedPurchased_room12", 1);
			
			bedPurchaseButton.SetActive(false);
			// Setting this key means the next Start hides the story and schedules ShowUI.
			SaveData.instance.SetInt("hideStory1Room12", 1);		
		}
		else
		{
			UIManager.instance.ShowNotEnoughCoins(true);	
			bedPurchaseButton.SetActive(true);
		}
	}

	public void HideStory()
	{
		SaveData.instance.SetInt("hideStory1Room12", 1);
		// PlayerPrefs.Save writes the prefs out at once, rather than waiting for the application
		// to quit.
		PlayerPrefs.Save();
	}
	
	public void ShowHideButtonPop(GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
				
		// A scale below 0.1 means collapsed, so pop-out plays; otherwise pop-in plays.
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
