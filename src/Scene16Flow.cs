/*
 * Runs one room scene under the room16 save keys. Start restores the story's visibility and the
 * bed buy button from saved flags, raises characters on 4:3 screens, and queues the main panel for
 * one second later when no story is shown. Update deactivates the crappy bathtub, toilet, shower,
 * window and sink the first frame each matching clean image is enabled. BedPurchased checks coins
 * against the bed's cost, unlocks the bed, and saves the room16 purchase and story flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scene16Flow : MonoBehaviour
{
	public GameObject story1;
	public GameObject bed;
	public GameObject bedPurchaseButton;
	public GameObject crappyBed;
	public SceneObject wardrobe;
	public Image bathtub;
	public GameObject crappyBathtub;
	public Image toilet;
	public GameObject crappyToilet;
	public Image shower;
	public GameObject crappyShower;
	public Image window;
	public GameObject crappyWindow;
	public Image sink;
	public GameObject crappySink;
	public RectTransform[] characters;


	// Use this for initialization
	void Start ()
	{
		// 4:3 screens give aspect 1.333, inside this range. There, every character's anchored Y
		// becomes 470.
		if(Camera.main.aspect>=1.33f && Camera.main.aspect <=1.34f)
		{
			for (int i = 0; i < characters.Length; i++) {
				characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x,470);
			}
		}
		// The story is hidden only for a saved value of 1.
		if(SaveData.instance.GetInt ("hideStory1Room16") ==  1)
		{
			story1.SetActive(false);			
		}
		else
		{
			story1.SetActive(true);	
		}
		
		print ("--- " + SaveData.instance.GetInt ("hideStory1Room16"));
		
		// The button is on exactly when the room16 bed flag is not 1.
		if( SaveData.instance.GetInt("bedPurchased_room16") != 1)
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
		
		// ShowUI is scheduled only if the story is not showing. It checks for a missing UIManager
		// itself.
		if(!story1.activeSelf)
		{
			//Hide + Then Show UI
			Invoke("ShowUI", 1f);
		}
	}
	
	public void ShowHideInitialBuyButton(bool show)
	{
		// Passing show=false always hides the button. Passing show=true shows it only while the
		// bed is unbought.
		if( SaveData.instance.GetInt ("bedPurchased_room16") != 1 && show)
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
		// Each frame, every enabled clean image hides its crappy pair. No branch here re-enables a
		// crappy object.
		if(bathtub.enabled)
			crappyBathtub.SetActive(false);
		
		if(toilet.enabled)	
			crappyToilet.SetActive(false);
		
		if(shower.enabled)	
			crappyShower.SetActive(false);	
		
		if(window.enabled)	
			crappyWindow.SetActive(false);	
		
		if(sink.enabled)	
			crappySink.SetActive(false);	
	}
	
	public void ShowBottomUI()
	{
		UIManager.instance.ShowMainPanel();
	}
	
	public void BedPurchased()
	{
		// For example, 120 coins against a cost of 150 fails and opens the not-enough-coins panel.
		// 150 coins succeeds.
		if(GameConstants.Coins >= bed.GetComponent<SceneObject>().costToUnlock)
		{
			Prime31.FacebookCombo.logEvent("task01_16");
			bed.GetComponent<SceneObject>().isEligibleToUnlock = 1;
			bed.GetComponent<SceneObject>().UnlockThisObject();
			// The bed's Button becomes interactable only after UnlockThisObject runs.
			bed.GetComponent<Button>().interactable = true;

			//Save Data
			SaveData.instance.SetInt ("bedPurchased_room16", 1);
			
			bedPurchaseButton.SetActive(false);
			// The story is marked dismissed along with the purchase, so a reload hides it.
			SaveData.instance.SetInt("hideStory1Room16", 1);		
		}
		else
		{
			UIManager.instance.ShowNotEnoughCoins(true);	
			bedPurchaseButton.SetActive(true);
		}
	}
	
	public void HideStory()
	{
		SaveData.instance.SetInt("hideStory1Room16", 1);
		// PlayerPrefs.Save writes the change now, so the dismissal survives an abrupt exit.
		PlayerPrefs.Save();
	}
	
	public void ShowHideButtonPop(GameObject pop)
	{
		AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
		
		// A popup narrower than 0.1 on X is treated as closed and pops out; a wider one pops in.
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
