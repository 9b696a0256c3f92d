/*
 * Runs one room scene using the room14 save keys. On start it shows or hides the story and the bed
 * buy button from saved flags. Characters are raised on 4:3 screens, and the main panel is
 * scheduled after a second when no story is showing. Each frame the crappy door, table, carpet and
 * window are deactivated once their clean images are enabled. The bed is bought through
 * BedPurchased, which checks coins, unlocks it and saves the room14 flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene14Flow : MonoBehaviour
{
	public GameObject story1;
	public GameObject bed;

	public GameObject bedPurchaseButton;
	public GameObject crappyBed;
	public SceneObject wardrobe;
	public Image Door;
	public GameObject crappyDoor;
	public Image table;
	public GameObject crappyTable;
	public Image carpet;
	public GameObject crappyCarpet;
	public Image window;
	public GameObject crappyWindow;
	
	public RectTransform[] characters;

	void Start ()
	{
		// 1.33 to 1.34 brackets the 4:3 aspect of 1.333. Only those screens move characters to Y
		// 470.
		if(Camera.main.aspect>=1.33f && Camera.main.aspect <=1.34f)
		{
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x,470);
			}
		}
		// The value 1 hides the story. Anything else shows it.
		if(SaveData.instance.GetInt ("hideStory1Room14") ==  1)
		{
			story1.SetActive(false);			
		}
		else
		{
			story1.SetActive(true);	
		}
		
		print ("--- " + SaveData.instance.GetInt ("hideStory1Room14"));
		
		// The button is set on or off explicitly to mirror whether the bed was bought.
		if( SaveData.instance.GetInt("bedPurchased_room14") != 1)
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
		
		// Only a hidden story triggers the one-second delayed ShowUI call.
		if(!story1.activeSelf)
		{
			//Hide + Then Show UI
			Invoke("ShowUI", 1f);
		}
	}
	
	public void ShowHideInitialBuyButton(bool show)
	{
		// Passing true shows the button only while the bed is unbought. Passing false hides it
		// regardless.
		if( SaveData.instance.GetInt ("bedPurchased_room14") != 1 && show)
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
		// Every frame, an enabled clean image deactivates its crappy counterpart, and nothing here
		// brings it back.
		if(Door.enabled)	
			crappyDoor.SetActive(false);	
		
		if(table.enabled)	
			crappyTable.SetActive(false);	
		
		if(carpet.enabled)	
			crappyCarpet.SetActive(false);	

		if(window.enabled)	
			crappyWindow.SetActive(false);	
	}
	
	public void ShowBottomUI()
	{
		UIManager.instance.ShowMainPanel();
	}
	
	public void BedPurchased()
	{
		// The comparison is inclusive: 200 coins against a cost of 200 succeeds.
		if(GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
		{
			Prime31.FacebookCombo.logEvent("task01_14");
			bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject>().UnlockThisObject();
			// The bed's Button becomes interactable only after this unlock.
			bed.GetComponent<Button>().interactable = true;

			//Save Data
			SaveData.instance.SetInt ("bedPurchased_room14", 1);
			
			bedPurchaseButton.SetActive(false);
			// This also marks the story dismissed, so the next Start hides it and schedules the
			// main panel.
			SaveData.instance.SetInt("hideStory1Room14", 1);		
		}
		else
		{
			// With too few coins, the not-enough-coins panel opens and the buy button is reshown.
			UIManager.instance.ShowNotEnoughCoins(true);	
			bedPurchaseButton.SetActive(true);
		}
	}
	
	public void HideStory()
	{
		SaveData.instance.SetInt("hideStory1Room14", 1);
		// PlayerPrefs.Save forces the prefs to disk now instead of at quit.
		PlayerPrefs.Save();
	}
	
	public void ShowHideButtonPop(GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
		
		// An X scale under 0.1 is read as collapsed, so pop-out plays; otherwise pop-in plays.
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
