/*
 * Runs one room scene under the room13 save keys. Start decides whether the story and the bed buy
 * button are shown, and schedules the main panel one second later once the story is dismissed.
 * Update then watches the fireplace, window, side chair, table and carpet images, hiding each
 * matching crappy object the first frame its image is enabled. Buying the bed unlocks it when
 * coins suffice and records both the purchase and the story dismissal.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene13Flow : MonoBehaviour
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
	public Image fireplace;
	public GameObject crappyFireplace;
	public Image window;
	public GameObject crappyWindow;
	public Image sideChair1;
	public GameObject crappySideChair1;
	public Image table;
	public GameObject crappyTable;
	public Image carpet;
	public GameObject crappyCarpet;
	public RectTransform[] characters;
	// Use this for initialization
	void Start ()
	{
		// The 1.33–1.34 range matches 4:3 screens (4/3 ≈ 1.333). Characters there get Y 470 and
		// keep their X.
		if(Camera.main.aspect>=1.33f && Camera.main.aspect <=1.34f)
		{
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x,470);
			}
		}
		// Only a saved 1 hides the story. Any other value activates it.
		if(SaveData.instance.GetInt ("hideStory1Room13") ==  1)
		{
			story1.SetActive(false);			
		}
		else
		{
			story1.SetActive(true);	
		}
		
		// This debug print logs the bed flag, not the story flag.
		print ("--- " + SaveData.instance.GetInt ("bedPurchased_room13"));
		
		// Both branches are set explicitly, so the button always matches the saved purchase.
		if( SaveData.instance.GetInt("bedPurchased_room13") != 1)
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
		
		// This tests story1's own active flag, which the lines above have just set.
		if(!story1.activeSelf)
		{
			//Hide + Then Show UI
			Invoke("ShowUI", 1f);
		}
	}
	
	public void ShowHideInitialBuyButton(bool show)
	{
		// With show=true and the bed already bought, no branch runs and the button is left as it
		// is.
		if( SaveData.instance.GetInt ("bedPurchased_room13") != 1 && show)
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
		// The check runs every frame. Once a crappy object is deactivated, it stays off while the
		// scene runs.
		if(fireplace.enabled)
			crappyFireplace.SetActive(false);
		
		if(window.enabled)	
			crappyWindow.SetActive(false);
		
		if(sideChair1.enabled)	
			crappySideChair1.SetActive(false);
		
		if(table.enabled)	
			crappyTable.SetActive(false);	

		if(carpet.enabled)	
			crappyCarpet.SetActive(false);	
	}
	
	public void ShowBottomUI()
	{
		UIManager.instance.ShowMainPanel();
	}

	public void BedPurchased()
	{
		// With 30 coins against a cost of 40 the else branch runs. With 40 or more, the bed
		// unlocks and its Button becomes interactable.
		if(GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
		{
			Prime31.FacebookCombo.logEvent("task01_13");
			bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject>().UnlockThisObject();
			bed.GetComponent<Button>().interactable = true;

			//Save Data
			SaveData.instance.SetInt ("bedPurchased_room13", 1);
			
			bedPurchaseButton.SetActive(false);
			// Setting this key makes the next Start hide the story and schedule ShowUI.
			SaveData.instance.SetInt("hideStory1Room13", 1);		
		}
		else
		{
			UIManager.instance.ShowNotEnoughCoins(true);	
			bedPurchaseButton.SetActive(true);
		}
	}

	public void HideStory()
	{
		SaveData.instance.SetInt("hideStory1Room13", 1);
		// PlayerPrefs.Save flushes the prefs immediately, so the dismissal persists even without a
		// normal quit.
		PlayerPrefs.Save();
	}
	
	public void ShowHideButtonPop(GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
		
		// A collapsed popup (X scale under 0.1) pops out; an open one pops in. Either way a
		// purchase sound plays first.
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
