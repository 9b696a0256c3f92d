/*
 * Runs one unlockable, restylable piece of a room scene: its saved state (eligible, unlocked,
 * chosen style, story viewed) sits in SaveData under keys built from objectName, and each property
 * setter also calls PlayerPrefs.Save. At Start the piece sorts the screen by aspect ratio and then
 * does one of two things. An unlocked piece gets the sprite, position and scale of its saved
 * style; a locked piece gets an unlock button. It then asks linked pieces to re-place themselves
 * through UpdatePosByDependency. ShowOutLine reveals the piece only when all prerequisites are
 * unlocked, and SelectObject opens the style options. UnlockThisObject spends coins or event
 * coins, saves the unlock, and then either selects the piece or loads a mini game scene
 * additively.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class SceneObject : MonoBehaviour
{
    /// <summary>
    /// Expression tags held in charExpression and the storyNExpression fields; Unity serializes
    /// enum fields by integer index, so inserting a member mid-list shifts values already saved in
    /// scenes.
    /// </summary>
    public enum CharExpressions
    {
        Happy,
        Smirk,
        Regular,
        Smug,
        Thinking,

        KimAnnoyed, KimHappy, KimRegular, KimSad,
        AaronAngry, AaronHappy, AaronRegular, AaronSad,
        ClementineNervous, ClementineHappy, ClementineRegular, ClementineThinking,

        Diary,
        
        MarthaHappy, MarthaSad, MarthaAnnoyed, MarthaRegular,
        LiamHappy, LiamSad, LiamAnnoyed, LiamRegular,

        SarahRegular, SarahHappy,
        WillRegular,WillHappy,

        BaileyRegular, BaileyHappy, BaileyConcern, BaileyShocked,
        WolfgangRegular, WolfgangHappy, WolfgangConcern, WolfgangShocked,

        RachaelHappy, RachaelSad, RachaelConcerned, RachaelRegular, RachaelAnnoyed,
        MichaelHappy, MichaelConcerned, MichaelRegular, MichaelAnnoyed
    }

    /// <summary>
    /// Saved under objectName + "_canUnlock" with default 0; only the value 1 counts as eligible in
    /// the checks below.
    /// </summary>
    public int isEligibleToUnlock
    {
        get
        {
            return SaveData.instance.GetInt(objectName + "_canUnlock", 0);
        }
        set
        {
            SaveData.instance.SetInt(objectName + "_canUnlock", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Saved under objectName alone, so the key is the bare name; pieces sharing an objectName
    /// share all four saved values. Code tests for 1 as unlocked and treats anything else as
    /// locked.
    /// </summary>
    public int isUnlocked
    {
        get
        {
            return SaveData.instance.GetInt(objectName, 0);
        }
        set
        {
            SaveData.instance.SetInt(objectName, value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Saved style index; Start and SelectObject accept only 0, 1 and 2 as a real style.
    /// </summary>
    public int optionsSelected
    {
        get
        {
            return SaveData.instance.GetInt(objectName + "_option", 0);
        }
        set
        {
            SaveData.instance.SetInt(objectName + "_option", value);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// Saved under objectName + "_viewed" with default 0.
    /// </summary>
    public int viewedStory
    {
        get
        {
            return SaveData.instance.GetInt(objectName + "_viewed", 0);
        }
        set
        {
            SaveData.instance.SetInt(objectName + "_viewed", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Prefix of every save key above, so it must be distinct per piece.
    /// </summary>
    public string objectName;
    public string displayName;

    public string eventName;

    public int costToUnlock;
    public bool notInResources;

    public CharExpressions charExpression;

    public bool isUnlockedByDefault;

    /// <summary>
    /// Sprite names per style, indexed by style; SelectObject always reads entries 0 to 2, so at
    /// least three are needed. Sprites come from ImagesLibrary when an instance exists, otherwise
    /// from Resources.Load.
    /// </summary>
    public string[] optionsImages;
    /// <summary>
    /// -1 until Start (or an earlier UpdatePosByDependency) copies the saved style for an unlocked
    /// piece; UpdatePosByDependency on other pieces reads this value, not the saved one.
    /// </summary>
    [HideInInspector]
    public int tempSelectedOption = -1;
    /// <summary>
    /// Anchored positions for the parent transform, parallel to optionsImages.
    /// </summary>
    public Vector2[] positions;

    /// <summary>
    /// When set, Start swaps in iPhoneXoptionsImages and iphoneXPos on both phone aspect classes,
    /// but SelectObject swaps them only on the iPhoneX class.
    /// </summary>
    public bool useSeparateImagePosForDevice;
    public string[] iPhoneXoptionsImages;
    public Vector2[] iphoneXPos;

    public bool scaleForIphoneX;
    public float scaleIphoneX;

    public bool scaleforNormalPhone;
    public float scaleNormalPhone;

    /// <summary>
    /// Outline shown while the piece is eligible but locked; on the tablet aspect class it is moved
    /// to outlineXYPos.
    /// </summary>
    public GameObject outlinePhoneX;
    public Vector2 outlineXYPos;

    Image myImage;

    [TextArea(3, 10)]
    public string story;

    [TextArea(3, 10)]
    public string story2;
    public CharExpressions story2Expression;

    [TextArea(3, 10)]
    public string story3;
    public CharExpressions story3Expression;

    [TextArea(3, 10)]
    public string story4;
    public CharExpressions story4Expression;

    [HideInInspector]
    public bool isEligibleForUnlocking;
    [HideInInspector]
    public GameObject unlockButton;

    /// <summary>
    /// Zero means unused; otherwise Start moves the parent here on the tablet aspect class while
    /// the piece is locked.
    /// </summary>
    public Vector2 crappyObjectIpadPos=Vector2.zero;

    /// <summary>
    /// When set, MakeDependenciesEligible does nothing until this piece itself is unlocked.
    /// </summary>
    public bool makeDependencyEligibleOnlyIfUnlocked;
    /// <summary>
    /// Each entry must carry a SceneObject; these are the pieces this one makes eligible.
    /// </summary>
    public GameObject[] dependencies;
    /// <summary>
    /// Hidden by Start once this piece shows a saved style.
    /// </summary>
    public GameObject dummy;

    /// <summary>
    /// Piece whose tempSelectedOption picks which of the pos1/pos2/pos3 and image1/image2/image3
    /// sets this piece uses.
    /// </summary>
    public Transform posDependencyObject;
 
    /// <summary>
    /// The set number follows the posDependencyObject style (pos1 for its style 0); the index
    /// inside a set is this piece's own style.
    /// </summary>
    public Vector2[] pos1;
    public Vector2[] pos2;
    public Vector2[] pos3;

    public string[] image1;
    public string[] image2;
    public string[] image3;
    /// <summary>
    /// Piece told to run UpdatePosByDependency when this one starts.
    /// </summary>
    public Transform dependentObject;

    [Header("Outline properties")]
    public SceneObject outlineDependency;
   
    /// <summary>
    /// Locked-state sprites, chosen by the posDependencyObject style (name 1 for style 0) and
    /// paired with the positions below.
    /// </summary>
    public string dependencyOutlineName1;
    public string dependencyOutlineName2;
    public string dependencyOutlineName3;

    public Vector2 dependencyOutlinePos1;
    public Vector2 dependencyOutlinePos2;
    public Vector2 dependencyOutlinePos3;

    /// <summary>
    /// The button is still created, only moved to (10000,10000), so ShowOutLine can still toggle
    /// it.
    /// </summary>
    public bool dontCreateUnlockButton;
    /// <summary>
    /// When set, SelectObject hands the whole click to that piece and returns.
    /// </summary>
    public SceneObject otherSelectObject;

    public bool dontCountObj;

    /// <summary>
    /// World positions where CreateParticles spawns one particle each.
    /// </summary>
    public Transform[] particleSpawnPoints;

    bool isIpad;

    [HideInInspector]
    public bool isNormalPhone;
    [HideInInspector]
    public bool isIphoneX;

    float width,height;

    /// <summary>
    /// ShowOutLine requires every entry unlocked, while Start checks only entry 0.
    /// </summary>
    public SceneObject[] preRequisites;
    public SecondarySceneObject secondaryObj;

    public bool startMiniGame;
    public string miniGameName;

    void Start()
    {
        width=Screen.width;
        height=Screen.height;

        // Worked cases: 2436x1125 gives about 2.17, the iPhoneX class; 1920x1080 gives 1.78, the
        // normal phone class; 2048x1536 gives 1.33, the tablet class. Any ratio below 1.4,
        // portrait included, lands in the tablet class.
        float aspectRatio=width/height;

        myImage=GetComponent<Image>();

        if(aspectRatio>=2.0f)
        {
            isIphoneX=true;
        }
        else if(aspectRatio<2.0f && aspectRatio>=(1.4f))
        {
            isNormalPhone=true;
        }
        else if(aspectRatio<1.4f)
        {
            if(crappyObjectIpadPos!=Vector2.zero && isUnlocked!=1)
            {
                transform.parent.GetComponent<RectTransform>().anchoredPosition=crappyObjectIpadPos;
            }

            isIpad=true;

            if(outlinePhoneX!=null)
            {
                outlinePhoneX.GetComponent<RectTransform>().anchoredPosition=outlineXYPos;
            }
        }

        if(isUnlocked==1)
        {
            // A saved style outside 0 to 2 leaves the piece unstyled, uncounted and with
            // tempSelectedOption still -1.
            if(optionsSelected==0 || optionsSelected==1 || optionsSelected==2)
            {
                if(!dontCountObj)
                {
                    GameManager.instance.totalUnlockedObjects+=1;
                }

                if(ImagesLibrary.instance==null)
                {
                    myImage.sprite=Resources.Load<Sprite>(optionsImages[optionsSelected]);
                }
                else
                {
                    myImage.sprite=ImagesLibrary.instance.GetSpriteByName(optionsImages[optionsSelected]);
                }

                // The parent takes the style's position and the same sprite at native size.
                myImage.transform.parent.GetComponent<RectTransform>().anchoredPosition=positions[optionsSelected];
                myImage.transform.parent.GetComponent<Image>().sprite=myImage.sprite;
                myImage.transform.parent.GetComponent<Image>().SetNativeSize();

                // Replaces only this image's sprite and the parent position; the parent Image
                // keeps the default-style sprite set just above.
                if(isIphoneX || isNormalPhone)
                {
                    if(useSeparateImagePosForDevice)
                    {
                        if(ImagesLibrary.instance==null)
                        {
                            myImage.sprite=Resources.Load<Sprite>(iPhoneXoptionsImages[optionsSelected]);
                        }
                        else
                        {
                            myImage.sprite=ImagesLibrary.instance.GetSpriteByName(iPhoneXoptionsImages[optionsSelected]);
                        }

                        myImage.transform.parent.GetComponent<RectTransform>().anchoredPosition=iphoneXPos[optionsSelected];
                    }
                }

                if(isIphoneX && scaleForIphoneX)
                {
                    print("isiphone : "+isIphoneX);
                    print("isnormalPhone : "+isNormalPhone);
                    myImage.transform.parent.localScale=Vector2.one*scaleIphoneX;
                }
                if(isNormalPhone && scaleforNormalPhone)
                {
                    print("isiphone : "+isIphoneX);
                    print("isnormalPhone : "+isNormalPhone);
                    myImage.transform.parent.localScale=Vector2.one*scaleNormalPhone;
                }

                // UpdatePosByDependency on linked pieces reads this copy.
                tempSelectedOption=optionsSelected;
                if(dummy!=null)
                {
                    dummy.SetActive(false);
                }
                // Resizes both images and centres this image inside its parent.
                myImage.SetNativeSize();
                transform.parent.GetComponent<Image>().SetNativeSize();
                transform.GetComponent<RectTransform>().localPosition=Vector2.zero;
            }
        }

        if(isUnlocked!=1)
        {
            // Child 0 acts as the placement marker whose anchored position the new button copies.
            GameObject tempButton=transform.GetChild(0).gameObject;

            unlockButton=Instantiate(GameManager.instance.unlockButton,transform);
            unlockButton.GetComponent<RectTransform>().anchoredPosition=tempButton.GetComponent<RectTransform>().anchoredPosition;
            unlockButton.GetComponent<UnlockButton>().myObject=this;
            // Assigning Transform.parent keeps the world position, so the button stays where it
            // was placed while moving out from under this piece.
            unlockButton.transform.parent=transform.parent;   
            unlockButton.GetComponent<UnlockButton>().displayName.text=displayName;

            if(dontCreateUnlockButton)
            {
                unlockButton.GetComponent<RectTransform>().anchoredPosition=Vector2.one*10000;
            }

            // A locked, not-yet-eligible piece is fully hidden: no button, no image, no clicks.
            if(isEligibleToUnlock!=1)
            {
                unlockButton.SetActive(false);
                myImage.enabled=false;
                if(GetComponent<Button>()!=null)
                {
                    GetComponent<Button>().interactable=false;
                }
            }
        }

        // Written after the blocks above, so on its first run a default piece is neither styled,
        // counted nor freed of its unlock button; it shows its scene sprite via ShowOutLine and
        // gets its saved style on the next Start.
        if(isUnlockedByDefault)
        {
            isEligibleToUnlock=1;
            isUnlocked=1;
        }

        // Locked and ineligible pieces keep only their outline hidden; their image was already
        // disabled above.
        if(isEligibleToUnlock==1 || isUnlocked==1)
        {
            ShowOutLine();
        }
        else
        {
            if(outlinePhoneX!=null)
            {
                outlinePhoneX.SetActive(false);
            }
        }

        if(dependentObject!=null)
        {
            dependentObject.GetComponent<SceneObject>().UpdatePosByDependency();
        }
        if(posDependencyObject!=null)
        {
            print(gameObject.name);
            // Requires the posDependencyObject piece to have its own dependentObject set.
            posDependencyObject.GetComponent<SceneObject>().dependentObject.GetComponent<SceneObject>().UpdatePosByDependency();
        }
        if(outlineDependency!=null)
        {
            outlineDependency.GetComponent<SceneObject>().dependentObject.GetComponent<SceneObject>().UpdatePosByDependency();
        }

        if(secondaryObj!=null)
        {
            secondaryObj.UpdateObj();
        }

        // Runs after ShowOutLine, so a locked first prerequisite hides the piece again, even when
        // this piece is itself unlocked.
        if(preRequisites.Length>0)
        {
            if(preRequisites[0].isUnlocked==0)
            {
                if(unlockButton!=null)
                {
                    unlockButton.SetActive(false);
                }
                myImage.enabled=false;
                if(GetComponent<Button>()!=null)
                {
                    GetComponent<Button>().interactable=false;
                }
            }
        }
    }

    void Update()
    {
        // Each E key press makes this piece's dependencies eligible.
        if(Input.GetKeyDown(KeyCode.E))
        {
            MakeDependenciesEligible();
        }

        if(preRequisites!=null)
        {
            if(preRequisites.Length>0)
            {
                // For pieces with prerequisites, every left click re-runs ShowOutLine while the
                // piece is eligible and locked, so it appears once its prerequisites are unlocked
                // elsewhere.
                if(Input.GetMouseButtonDown(0))
                {
                    if(isUnlocked!=1 && isEligibleToUnlock==1)
                    {
                        ShowOutLine();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Null or empty preRequisites pass; one locked prerequisite leaves the piece untouched. Needs
    /// Image and Button components on this object.
    /// </summary>
    public void ShowOutLine()
    {
        bool isWorking=true;

        if(preRequisites!=null)
        {
            if(preRequisites.Length>0)
            {
                for(int i=0;i<preRequisites.Length;i+=1)
                {
                    if(preRequisites[i].isUnlocked!=1)
                    {
                        isWorking=false;
                    }
                }
            }
        }
        
        if(isWorking)
        {
            GetComponent<Image>().enabled=true;
            GetComponent<Button>().interactable=true;

            if(outlinePhoneX!=null)
            {
                if(isUnlocked!=1)
                {
                    outlinePhoneX.SetActive(true);
                    // Alpha 0 hides the image behind the outline; UnlockThisObject restores alpha
                    // 1.
                    GetComponent<Image>().color=new Vector4(1,1,1,0);
                }
            }

            if(isUnlocked!=1)
            {
                if(isEligibleToUnlock==1)
                {
                    unlockButton.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Each dependency gets its flag saved and then its outline refreshed at once.
    /// </summary>
    public void MakeDependenciesEligible()
    {
        if(makeDependencyEligibleOnlyIfUnlocked)
        {
            if(isUnlocked!=1)
            {
                return;
            }
        }

        for(int i=0;i<dependencies.Length;i+=1)
        {
            dependencies[i].GetComponent<SceneObject>().isEligibleToUnlock=1;
            dependencies[i].GetComponent<SceneObject>().ShowOutLine();
        }
    }

    /// <summary>
    /// Opens the style options of an unlocked piece, or closes them for a locked one; either way
    /// the current selection's secondaryObj is refreshed at the end.
    /// </summary>
    public void SelectObject()
    {
        if(otherSelectObject!=null)
        {
            otherSelectObject.SelectObject();
            return;
        }

        if(AudioManager.instance!=null)
        {
            AudioManager.instance.PlayOneShot(AudioManager.AllSounds.FURNITURE_CLICK);
        }

        if(GetComponent<Animator>()!=null)
        {
            GetComponent<Animator>().enabled=true;
            GetComponent<Animator>().Play("");
        }

        if(isUnlocked!=1)
        {
            UIManager.instance.HideSelectOptions();
        }
        else
        {
            // The old sprite and position are stored only when switching to a different piece, so
            // repeat clicks keep the first stored state.
            if(GameManager.instance.currentSelectedObject!=this)
            {
                UIManager.instance.oldSelectedOption=myImage.sprite;
                UIManager.instance.oldSelectedPosition=GetComponent<RectTransform>().anchoredPosition;
                UIManager.instance.selectingNewObject=true;
            }

            GameManager.instance.currentSelectedObject=this;
            UIManager.instance.storyText.text=story;

            // Unlike MakeDependenciesEligible, this only saves the flag and does not refresh the
            // dependencies' outlines.
            for(int i=0;i<dependencies.Length;i+=1)
            {
                dependencies[i].GetComponent<SceneObject>().isEligibleToUnlock=1;
            }

            // Both branches make the same calls; only the order differs. For styles 0 to 2 the
            // buttons are filled before the options show, otherwise after.
            if(optionsSelected==0 || optionsSelected==1 || optionsSelected==2)
            {
                GameManager.instance.ShowOptionButtons(optionsImages[0],optionsImages[1],optionsImages[2],positions[0],positions[1],positions[2]);
                
                if(isIphoneX)
                {
                    if(useSeparateImagePosForDevice)
                    {
                        // This second call overwrites the buttons filled just above with the
                        // device-specific set.
                        GameManager.instance.ShowOptionButtons(iPhoneXoptionsImages[0],iPhoneXoptionsImages[1],iPhoneXoptionsImages[2],iphoneXPos[0],iphoneXPos[1],iphoneXPos[2]);
                    }
                }

                UIManager.instance.ShowSelectOptions();
            }
            else
            {
                UIManager.instance.ShowSelectOptions();

                GameManager.instance.ShowOptionButtons(optionsImages[0],optionsImages[1],optionsImages[2],positions[0],positions[1],positions[2]);

                if(isIphoneX)
                {
                    if(useSeparateImagePosForDevice)
                    {
                        GameManager.instance.ShowOptionButtons(iPhoneXoptionsImages[0],iPhoneXoptionsImages[1],iPhoneXoptionsImages[2],iphoneXPos[0],iphoneXPos[1],iphoneXPos[2]);
                    }
                }
            }
        }

        // Reads the GameManager selection, which a forwarded call through otherSelectObject has
        // already set.
        if(GameManager.instance.currentSelectedObject.secondaryObj!=null)
        {
            GameManager.instance.currentSelectedObject.secondaryObj.UpdateObj();
        }
    }

    /// <summary>
    /// Forwards to the ChangeMyOutline method of the outlineDependency piece.
    /// </summary>
    public void ChangeMyDependencyOutline()
    {
        if(outlineDependency!=null)
        {
            outlineDependency.GetComponent<SceneObject>().ChangeMyOutline();
        }
    }

    public void ChangeMyOutline()
    {
    }

    /// <summary>
    /// Event coins are spent instead of normal coins whenever an EventRewardSystem instance exists.
    /// The flag is saved and the counter raised (not for a dontCountObj piece) before the coins are
    /// taken; then the piece is selected and style 0 is saved and applied.
    /// </summary>
    public void UnlockThisObject()
    {
        UIManager.instance.HideSelectOptions();

        if(EventRewardSystem.instance==null)
        {
            // Equal balance passes, e.g. 50 coins for a cost of 50 leaves 0.
            if(GameConstants.Coins>=costToUnlock)
            {  
                // Logs the piece's eventName through Prime31.FacebookCombo before any state
                // changes.
                Prime31.FacebookCombo.logEvent(eventName);

                if(outlinePhoneX!=null)
                {
                    outlinePhoneX.SetActive(false);
                    GetComponent<Image>().color=new Vector4(1,1,1,1);
                }
                
                isUnlocked=1;
                
                if(!dontCountObj)
                {
                    GameManager.instance.totalUnlockedObjects+=1;
                }

                UIManager.instance.UpdateObjectsLeftToUnlock(GameManager.instance.totalUnlockedObjects);

                GameConstants.Coins-=costToUnlock;

                if(UIManager.instance!=null)
                {
                    UIManager.instance.UpdateCoinsBalance();
                }

                if(unlockButton!=null)
                {
                    unlockButton.SetActive(false);
                }

                // The mini game path returns early, so the piece is not selected, the style is not
                // reset and secondaryObj is not refreshed.
                if(startMiniGame)
                {
                    StartMiniGame();
                    return;
                }
                else
                {
                    SelectObject();
                    // SelectObject runs while the old saved style is still set; style 0 is then
                    // saved and applied.
                    optionsSelected=0;
                    UIManager.instance.SelectImageForCurrentObject(0);
                }

            }
            else
            {
                // Short of coins nothing is saved or spent, but secondaryObj is still refreshed
                // below.
                UIManager.instance.ShowNotEnoughCoins(true);
            }

            if(secondaryObj!=null)
            {
                secondaryObj.UpdateObj();
            }
        }
        else
        {
            // Same steps as the normal branch, except the balance refresh goes through
            // EventContentChanger instead of UIManager.
            if(GameConstants.ChristmasCoins>=costToUnlock)
            {   
                Prime31.FacebookCombo.logEvent(eventName);

                if(outlinePhoneX!=null)
                {
                    outlinePhoneX.SetActive(false);
                    GetComponent<Image>().color=new Vector4(1,1,1,1);
                }
                
                isUnlocked=1;
                
                if(!dontCountObj)
                {
                    GameManager.instance.totalUnlockedObjects+=1;
                }

                UIManager.instance.UpdateObjectsLeftToUnlock(GameManager.instance.totalUnlockedObjects);

                GameConstants.ChristmasCoins-=costToUnlock;

                if(EventContentChanger.instance!=null)
                {
                     EventContentChanger.instance.UpdateBalance();
                }

                if(unlockButton!=null)
                {
                    unlockButton.SetActive(false);
                }

                if(startMiniGame)
                {
                    StartMiniGame();
                    return;
                }
                else
                {
                    SelectObject();
                    optionsSelected=0;
                    UIManager.instance.SelectImageForCurrentObject(0);
                }

            }
            else
            {
                UIManager.instance.ShowNotEnoughCoins(true);
            }

            if(secondaryObj!=null)
            {
                secondaryObj.UpdateObj();
            }
        }
        
    }

    /// <summary>
    /// Needs posDependencyObject set. If that piece still has tempSelectedOption -1 (its Start not
    /// run), no branch matches and only the resize runs; Start on several pieces calls this again.
    /// Example: dependency style 1 with this piece unlocked at style 2 uses image2[2] and pos2[2];
    /// locked, it uses dependencyOutlineName2 and dependencyOutlinePos2.
    /// </summary>
    public void UpdatePosByDependency()
    {
        SceneObject posDependency=posDependencyObject.GetComponent<SceneObject>();

        print("name : "+name+" "+isUnlocked+" "+posDependency.optionsSelected+" "+gameObject.name);
        // Fetched here because this may run before this piece's own Start sets myImage.
        myImage=GetComponent<Image>();

        // A locked piece's look depends only on the dependency's style, not on any saved style of
        // its own.
        if(isUnlocked!=1)
        {
            if(posDependency.tempSelectedOption==0)
            {
                if(ImagesLibrary.instance==null)
                {
                    myImage.sprite=Resources.Load<Sprite>(dependencyOutlineName1);
                }
                else
                {
                    myImage.sprite=ImagesLibrary.instance.GetSpriteByName(dependencyOutlineName1);
                }

                transform.parent.GetComponent<RectTransform>().anchoredPosition=dependencyOutlinePos1;
            }

            if(posDependency.tempSelectedOption==1)
            {
                if(ImagesLibrary.instance==null)
                {
                    myImage.sprite=Resources.Load<Sprite>(dependencyOutlineName2);
                }
                else
                {
                    myImage.sprite=ImagesLibrary.instance.GetSpriteByName(dependencyOutlineName2);
                }

                transform.parent.GetComponent<RectTransform>().anchoredPosition=dependencyOutlinePos2;
            }

            if(posDependency.tempSelectedOption==2)
            {
                if(ImagesLibrary.instance==null)
                {
                    myImage.sprite=Resources.Load<Sprite>(dependencyOutlineName3);
                }
                else
                {
                    myImage.sprite=ImagesLibrary.instance.GetSpriteByName(dependencyOutlineName3);
                }

                transform.parent.GetComponent<RectTransform>().anchoredPosition=dependencyOutlinePos3;
            }
        }
        else
        {
            // Here the arrays are indexed by this piece's own tempSelectedOption. For a piece
            // whose Start has not yet run it is still -1, so the saved style is copied first.
            if(tempSelectedOption==-1)
            {
                tempSelectedOption=optionsSelected;
            }
            if(posDependency.tempSelectedOption==0)
            {
                if(ImagesLibrary.instance==null)
                {
                    myImage.sprite=Resources.Load<Sprite>(image1[tempSelectedOption]);
                }
                else
                {
                    myImage.sprite=ImagesLibrary.instance.GetSpriteByName(image1[tempSelectedOption]);
                }

                transform.parent.GetComponent<RectTransform>().anchoredPosition=pos1[tempSelectedOption];
            }

            if(posDependency.tempSelectedOption==1)
            {
                if(ImagesLibrary.instance==null)
                {
                    myImage.sprite=Resources.Load<Sprite>(image2[tempSelectedOption]);
                }
                else
                {
                    myImage.sprite=ImagesLibrary.instance.GetSpriteByName(image2[tempSelectedOption]);
                }

                transform.parent.GetComponent<RectTransform>().anchoredPosition=pos2[tempSelectedOption];
            }

            if(posDependency.tempSelectedOption==2)
            {
                if(ImagesLibrary.instance==null)
                {
                    myImage.sprite=Resources.Load<Sprite>(image3[tempSelectedOption]);
                }
                else
                {
                    myImage.sprite=ImagesLibrary.instance.GetSpriteByName(image3[tempSelectedOption]);
                }

                transform.parent.GetComponent<RectTransform>().anchoredPosition=pos3[tempSelectedOption];
            }
        }       

        if(myImage!=null)
        {
            myImage.SetNativeSize();
        }
        
    }

    /// <summary>
    /// Spawns nothing when no DontDestroy instance exists; spawned copies have no parent.
    /// </summary>
    public void CreateParticles()
    {
        for(int i=0;i<particleSpawnPoints.Length;i+=1)
        {
            if(DontDestroy.instance!=null)
            {
                Instantiate(DontDestroy.instance.particle1,particleSpawnPoints[i].position,Quaternion.identity);
            }
        }
    }

    /// <summary>
    /// Chapter 2 level 3 saves a different flag key; both paths load miniGameName additively, so
    /// the room scene stays loaded.
    /// </summary>
    public void StartMiniGame()
    {
        if(GameManager.instance.thisChapterNum==2 && GameManager.instance.thisLevelNum==3)
        {
            SaveData.instance.SetInt("StartedDigADrainRoom7",1);
            SceneManager.LoadScene(miniGameName,LoadSceneMode.Additive);
        }
        else
        {
            SaveData.instance.SetInt("StartedDigADrain",1);
            SceneManager.LoadScene(miniGameName,LoadSceneMode.Additive);
        }
    }
}
