using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

/// <summary>
/// Drives the tutorial room: clean the dirt, buy the permission letter, demolish the wall, then the
/// couch. Each step is a saved flag, and the progress count is rebuilt from them on every start.
/// </summary>
public class Scene1Flow : MonoBehaviour {
    public GameObject dirt;
    public GameObject stockRoomBG;

    public Button couchButton;
    public GameObject permissionLetter;
    public GameObject letter;
    public GameObject cleanRoomBG;
    public GameObject demolishedWall;
    public GameObject msg;
    public GameObject msg2;
    public GameObject msg3;
    public GameObject msg4;
    public GameObject demolishedWallPurchaseButton;
    public Transform demolishWallParticleSpawn;
    public GameObject msg1;
    public Transform cleanDirtParticleSpawn;
    public Transform cleanDirtParticleSpawn1;
    public GameObject permissionLetterAnimated;
    public GameObject playTutorial;
    public Text coinsTutorialText1;
    public Text coinsTutorialText2;
    public Animator unlockButton1;
    public Animator unlockButton2;
    public Animator unlockButton3;
    public GameObject demolitionWallCoins;

    public RectTransform[] characters;

    public GameObject demolishWallPop;
    
    public SceneObject couch;
    // Use this for initialization
    void Start() {
        // Only 4:3 screens (aspect 1.33 to 1.34) move the portraits to y 470.
        if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                characters[i].anchoredPosition = new Vector2(characters[i].anchoredPosition.x, 470f);
            }
        }
        // Hidden first so that only the dirt branch below can show it again.
        permissionLetter.SetActive(false);
        coinsTutorialText1.text = GameConstants.Coins.ToString();
        coinsTutorialText2.text = GameConstants.Coins.ToString();
        //if we have not cleaned the dirt yet
        if (SaveData.instance.GetInt("dirtCleaned", 0) == 0)
        {
            //message that wants to clean a dirty room
            msg.SetActive(true);

            dirt.SetActive(true);
            //by default this is not clickable. first we need to clean the dirt
            couchButton.GetComponent<Image>().raycastTarget = false;

        }
        //we already have cleaned the dirt
        else
        {
            ///I use this var to update the progress bar. iff we havent cleaned the dirt == 1 obj unlocked. if we have == 2            
            GameManager.instance.totalUnlockedObjects++;
            msg.SetActive(false);
            dirt.SetActive(false);

            //this allows us so that we can click on the couch and unlock it
            couchButton.GetComponent<Image>().raycastTarget = true;
            // Ask for permission only once the dirt is gone and the letter flag is still 0.
            if (SaveData.instance.GetInt("letterPermission", 0) == 0)
            {
                //if we don't have the indicator on that we have obttained peretmission to demolish the wall
                //we will show this message to ask for the permision
                permissionLetter.SetActive(true);

            }
        }

        //permission to demolish wall
        if (SaveData.instance.GetInt("letterPermission", 0) == 1)
        {
            cleanRoomBG.SetActive(false);

            //if we have not demolished the wall
            if (SaveData.instance.GetInt("wallDemolished", 0) == 0)
            {
                //show click text
                msg1.SetActive(true);
            }
        }

        //we have demolishedwall only
        if (SaveData.instance.GetInt("wallDemolished", 0) == 1)
        {
            // Writes back the value that was just read, so it changes nothing.
            SaveData.instance.SetInt("wallDemolished", 1);
            PlayerPrefs.Save();

            ///I use this var to update the progress bar. iff we havent cleaned the dirt == 1 obj unlocked. if we have == 2           
            GameManager.instance.totalUnlockedObjects++;

            cleanRoomBG.SetActive(false);

            msg3.SetActive(true);
        }

        //purchased couch I mistook it with letter. naming conventions messed up
        if (SaveData.instance.GetInt("letterPurchased", 0) == 1)
        {
            ///I use this var to update the progress bar. iff we havent cleaned the dirt == 1 obj unlocked. if we have == 2           
            GameManager.instance.totalUnlockedObjects++;

            // Writes back the value that was just read, so it changes nothing.
            SaveData.instance.SetInt("letterPurchased", 1);
            PlayerPrefs.Save();
            demolishedWall.SetActive(false);
            // Turned on and then off again a few lines down, so msg2 always ends up hidden here.
            msg2.SetActive(true);

            //hide permission
            permissionLetter.SetActive(false);
            msg2.SetActive(false);

            // The wall is shown again only if it has not been demolished yet.
            if (SaveData.instance.GetInt("wallDemolished", 0) == 0)
            {
                demolishedWall.SetActive(true);
            }
            else
            {
                msg3.SetActive(false);
            }
        }
        //check if show UI or no
        if(!msg.activeSelf && !msg2.activeSelf && !msg3.activeSelf)
        {
            if(SaveData.instance.GetInt("wallDemolished", 0) == 1 || GameConstants.Coins >= 350)
            {
                Invoke("ShowUI", 1f);
            }
        }
        if (UIManager.instance != null)
        {
            UIManager.instance.UpdateObjectsLeftToUnlock(GameManager.instance.totalUnlockedObjects);
        }

    }

    void ShowUI()
    {
        if (UIManager.instance != null)
        {
            UIManager.instance.ShowMainPanel();
        }
    }

    public void ShowBottomPanel()
    {
        UIManager.instance.ShowMainPanel();
    }
    public void HideBottomPanel()
    {
        UIManager.instance.mainPanel.SetActive(false);
    }

    /// <summary>
    /// Hides the panel only when the player cannot afford the 350 coin wall.
    /// </summary>
    public void HideBottomPanel2()
    {
        if (GameConstants.Coins < 350)
        {
            UIManager.instance.mainPanel.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// The progress count goes up and the flag is saved even when the player has less than 300
    /// coins, because the charge below is skipped rather than the clean refused.
    /// </summary>
    public void CleanDirt()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
        SaveData.instance.SetInt("dirtCleaned", 1);
        PlayerPrefs.Save();

        ///I use this var to update the progress bar. iff we havent cleaned the dirt == 1 obj unlocked. if we have == 2
        
        GameManager.instance.totalUnlockedObjects++;
        if (UIManager.instance != null)
        {
            UIManager.instance.UpdateObjectsLeftToUnlock(GameManager.instance.totalUnlockedObjects);
        }
        dirt.GetComponent<Animator>().enabled = true;
        // RemoveDirt takes about 6 seconds; the dirt object stays active until then.
        StartCoroutine(RemoveDirt());
        if (GameConstants.Coins >= 300)
        {
            GameConstants.Coins -= 300;
        }

        //update coins
        UIManager.instance.UpdateCoinsBalance();
        FacebookCombo.logEvent("task01_01");

        couchButton.GetComponent<Image>().raycastTarget = true;
        msg.SetActive(false);

        coinsTutorialText1.text = GameConstants.Coins.ToString();
        coinsTutorialText2.text = GameConstants.Coins.ToString();
        unlockButton2.enabled = true;
    }

    /// <summary>
    /// Timing: particles at 4 seconds and 5 seconds, then at 6 seconds the dirt is removed and the
    /// wall click text shown.
    /// </summary>
    IEnumerator RemoveDirt()
    {
        yield return new WaitForSeconds(4);
        CreateParticles(cleanDirtParticleSpawn);
        yield return new WaitForSeconds(1);
        CreateParticles(cleanDirtParticleSpawn1);
        yield return new WaitForSeconds(1);

        msg1.SetActive(true);
        dirt.SetActive(false);
    }

    public void PermissionLetter()
    {
    }

    public void OkayOnLetter()
    {
        permissionLetter.SetActive(false);

        demolishedWall.SetActive(true);
    }
    public void NextOnMsg2()
    {
    }

    public void ShowPlayTutorial()
    {
        playTutorial.SetActive(true);
        UIManager.instance.ShowHidePlayButton(true);        
    }

    public void ShowAnimatedTutorial()
    {
        demolitionWallCoins.SetActive(false);
        ShowBottomPanel();
        UIManager.instance.PlayTutorialAnimation();
    }
    public void ShowHidePlayButton(bool show)
    {
    }
    public void CreateParticles(Transform position)
    {
        // Parented under the new room's parent so it sits in the same canvas; its Animator is
        // turned off so it stays where it is placed.
        GameObject particle = Instantiate(DontDestroy.instance.beforeAfterParticles, GameManager.instance.newRoom.transform.parent);
        particle.GetComponent<Animator>().enabled = false;
        particle.transform.position = position.position;        
        Destroy(particle, 3f);
    }

    public void CreateParticlesNormal(Transform position)
    {
        GameObject particle = Instantiate(DontDestroy.instance.particle1, position.position, Quaternion.identity);

        particle.transform.position = position.position;
        Destroy(particle, 3f);
    }
    public void ShowTutorialPanel()
    {
        HideBottomPanel();
        ShowPlayTutorial();
    }
    public void CleanDirtParticles()
    {
        GameObject particle = Instantiate(DontDestroy.instance.cleanDirtParticles, GameManager.instance.newRoom.transform.parent);
        Destroy(particle, 6f);
    }
    /// <summary>
    /// Costs 350. The balance is checked before anything changes, so a short balance only opens the
    /// pop and the tutorial.
    /// </summary>
    public void UnlockDemolishedWall()
    {
        if (GameConstants.Coins >= 350)
        {
            AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
            FacebookCombo.logEvent("task02_01");
            SaveData.instance.SetInt("wallDemolished", 1);
            PlayerPrefs.Save();

            ///I use this var to update the progress bar. iff we havent cleaned the dirt == 1 obj unlocked. if we have == 2

            GameManager.instance.totalUnlockedObjects++;
            if (UIManager.instance != null)
            {
                UIManager.instance.UpdateObjectsLeftToUnlock(GameManager.instance.totalUnlockedObjects);
            }

            permissionLetterAnimated.SetActive(false);
            cleanRoomBG.SetActive(false);
            // Coins are taken after the progress count is saved; UpdateCoinsBalance below shows
            // the new total.
            GameConstants.Coins -= 350;
            msg3.SetActive(true);

            demolishedWallPurchaseButton.SetActive(false);
            //update coins
            UIManager.instance.UpdateCoinsBalance();

            if (UIManager.instance != null)
            {
                UIManager.instance.mainPanel.SetActive(false);
            }
            //create demolishwall particles
            demolishWallPop.SetActive(false);
            CreateParticlesNormal(demolishWallParticleSpawn);
        }
        else
        {
            demolishWallPop.SetActive(true);            
            ShowTutorialPanel();
        }
    }

    public void PopDemolitionWallButton()
    {
        // Both branches open the pop; a short balance also opens the tutorial.
        if (GameConstants.Coins >= 350)
        {
            demolishWallPop.SetActive(true);
        }
        else
        {
            demolishWallPop.SetActive(true);
            ShowTutorialPanel();
        }
    }

    public void NextOnMsg3()
    {
        demolishedWall.SetActive(false);
        ShowCouchPrice();
    }
    /// <summary>
    /// Makes the couch unlockable and outlines it; its price comes from SceneObject.
    /// </summary>
    public void ShowCouchPrice()
    {
        couch.dummy.SetActive(true);
        couch.isEligibleToUnlock = 1;
        couch.ShowOutLine();
    }
    public void PurchaseLetter()
    {
    }

    /// <summary>
    /// Costs 200. The flag is saved before the coins are taken. Sound plays at 2 seconds and msg2
    /// at 7 seconds.
    /// </summary>
    public void PurchaseLetter2()
    {
        if (GameConstants.Coins >= 200)
        {
            FacebookCombo.logEvent("task03_01");
            ///I use this var to update the progress bar. iff we havent cleaned the dirt == 1 obj unlocked. if we have == 2

            GameManager.instance.totalUnlockedObjects++;
            SaveData.instance.SetInt("letterPurchased", 1);
            if (UIManager.instance != null)
            {
                UIManager.instance.UpdateObjectsLeftToUnlock(GameManager.instance.totalUnlockedObjects);
            }
            PlayerPrefs.Save();
            GameConstants.Coins -= 200;
            UIManager.instance.UpdateCoinsBalance();
            permissionLetterAnimated.SetActive(true);
            demolishedWall.SetActive(false);
            Invoke("PlayLetterSound", 2f);
            Invoke("ShowMsg2", 7f);
            coinsTutorialText1.text = GameConstants.Coins.ToString();
            coinsTutorialText2.text = GameConstants.Coins.ToString();
        }
        else
        {
            UIManager.instance.ShowNotEnoughCoins(true);
        }
    }

    void PlayLetterSound()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.STARS);
    }

    public void PlayPopOutAudio()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
    }
    void ShowMsg2()
    {
        print("showmsg2");
        msg2.SetActive(true);
    }

    public void ShowHideButtonPop(GameObject pop)
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
        // While the pop is closed (scale x under 0.1) it opens and the three unlock buttons stop
        // animating; closing it restarts them.
        if (pop.transform.localScale.x < .1f)
        {
            pop.gameObject.SetActive(true);
            pop.GetComponent<Animator>().Play("popout_buy_button");
            unlockButton1.enabled = false;
            unlockButton2.enabled = false;
            unlockButton3.enabled = false;
        }
        else
        {
            pop.gameObject.SetActive(true);
            pop.GetComponent<Animator>().Play("popin_buy_button");
            unlockButton1.enabled = true;
            unlockButton2.enabled = true;
            unlockButton3.enabled = true;
        }
    }
}
