/*
 * Runs the room-decorating screen's interface. The player picks one of three looks for a scene
 * object, reads that object's story dialog, claims the room-complete reward and moves on to the
 * match-3 game, store, settings, deals or level-select scenes. Scene objects reach this class
 * through GameManager.instance.currentSelectedObject. SelectImageForCurrentObject previews a
 * choice, ConfirmApplyOption commits it and CancelApplyOption restores the snapshot that
 * ShowSelectOptions took. Each story goes through ShowStory, which hands chapter-specific speakers
 * to ShowStory2–6 or ShowEventStory. Each matching Hide method first finishes the typewriter text,
 * then plays any queued follow-up stories flagged in showStory2–4, then returns to the main panel.
 * A separate screenshot mode hides buttons, captures the screen to a PNG, previews it, and can
 * share it or save it to the gallery.
 */
using Prime31;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using NativeGalleryNamespace;
using System.IO;
using I2.Loc;

/// <summary>
/// This script manages all the user interface within the scene and is responsible for
/// handling all user interaction. 
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the latest UIManager, so other components and this class's own Hide methods
    /// reach the live instance without a reference.
    /// </summary>
    public static UIManager instance;

    /// <summary>
    /// The three buttons offered for the current scene object; each maps to option index 0, 1 or 2
    /// in SelectImageForCurrentObject.
    /// </summary>
    public Button optionButton1;
    public Button optionButton2;
    public Button optionButton3;

    /// <summary>
    /// Generic story dialog used by ShowStory for the base expressions; Update checks it first when
    /// Space is pressed.
    /// </summary>
    public GameObject storyPanel;
    public GameObject selectOptionsPanel;
    public Text storyText;
    public GameObject notEnoughCoinsPanel;
    public Text coinsBalanceText;
    public GameObject mainPanel;
    public Text levelText;
    public Text objectsRemainingToUnlock;
    public Text livesText;
    public Text gemsValueText;
    /// <summary>
    /// One highlight per option button, indexed the same way as option numbers;
    /// UpdateButtonHighlights switches on only the entry whose index matches the selected option.
    /// </summary>
    public GameObject[] bgButtonHighlights;
    public Text livesValue;
    public Text livesTimer;

    public GameObject roomCompletePanel;
    public GameObject charHappy;
    public GameObject charSmirk;
    public GameObject charRegular;
    public GameObject charSmug;
    public GameObject charThinking;
    public GameObject missingStoryPanel;
    public GameObject rewardPanel;
    public Text levelEndStoryText;
    public Text levelEndRewardStoryText;
    public Text levelEndGemsText;
    public Text levelEndMagicBacllText;
    public Text levelEndHammerText;
    public Text levelEndBlowerText;
    public Button claimButton;
    public Button continueButton;
    public Button doubleRewardButton;
    public GameObject dealsButton;
    public GameObject allLevelCompletePanel;

    public Text roomCompleteHeaderText;
    public GameObject rewardClaimButton;
    public GameObject finalRewardScreen;
    public UITextTypeWriter finalStoryText;
    public Button x2RewardButton;

    public Text notEnoughLivesHeaderText;
    public GameObject notEnoughLivesPanel;
    public Text dealsTimerText;
    public GameObject playButton;
    public Animator tutorialAnimator;
    /// <summary>
    /// True from PlayTutorialAnimation until StartGame. While set, BackToLevelSelect, LoadStore,
    /// OpenSettings, ShowDeals, ShowWatchAdPanel and SettingsPopInOut return at once.
    /// </summary>
    private bool isShowingTutorial;
    public Text rewardedGemsValueText;
    public Text totalGemsReceivedText;
    public GameObject[] infoPopupButtons;
    public GameObject lifeBoughtPanel;

    public GameObject goldenLifeButton;

    public Animator settingsPopout;
    public GameObject settingsPopCloseButton;

    public GameObject screenshotButton;
    public GameObject cancelScreenshotButton;

    public GameObject KimAnnoyed;
    public GameObject KimHappy;
    public GameObject KimRegular;
    public GameObject KimSad;
    public GameObject AaronAngry;
    public GameObject AaronHappy;
    public GameObject AaronRegular;
    public GameObject AaronSad;
    public GameObject KimNamePlate;
    public GameObject AaronNamePlate;
    public GameObject story2;
    public Text storyText2;

    /// <summary>
    /// Character pose objects for one chapter's dialog. ShowStory2 also uses ClementineNervous, so
    /// these are shared by the chapter 2 and chapter 3 story panels.
    /// </summary>
    public GameObject ClementineNervous, ClementineHappy, ClementineRegular, ClementineThinking, Diary;
    public GameObject ClementineNamePlate, DiaryNamePlate;
    public GameObject story3;
    public Text storyText3;

    public GameObject Martha_annoyed, Martha_happy, Martha_regular, Martha_sad;
    public GameObject Liam_annoyed, Liam_happy, Liam_regular, Liam_sad;
    public GameObject MarthaNamePlate, LiamNamePlate;
    public GameObject story4;
    public Text storyText4;

    public GameObject Will_Regular, Will_Happy, Sarah_Regular, Sarah_Happy;
    public GameObject WillNamePlate1, SarahNamePlate1;
    public GameObject storyEvent;
    public Text storyTextEvent;

    public GameObject reginald_concerned,reginald_general,reginald_happy,reginald_shocked,wolfgang_concerned,wolfgang_general,wolfgang_happy,wolfgang_shocked;
    public GameObject reginaldNamePlate1, wolfgangNamePlate1;
    public GameObject story5;
    public Text storyText5;

    public GameObject racheal_happy,racheal_sad,racheal_concerned,racheal_regular,racheal_annoyed,michael_happy,michael_concerned,michael_regular,michael_annoyed;
    public GameObject rachaelNamePlate1, michaelNamePlate1;
    public GameObject story6;
    public Text storyText6;
    
    /// <summary>
    /// Localize components whose terms Start switches between a chapter 100 set and the normal set.
    /// </summary>
    public Localize notEnoughMemoryPoints;
    public Localize playMoreForMemoryPoints;
    public Localize memoryPointsTip;

    //fullText
    public GameObject fullText;

    /// <summary>
    /// Option index last previewed by SelectImageForCurrentObject; ConfirmApplyOption writes it
    /// into the object's optionsSelected.
    /// </summary>
    private int confirmOptionNumber;
    /// <summary>
    /// Sprite the object showed before the options panel opened, captured once per selection by
    /// ShowSelectOptions and restored by CancelApplyOption.
    /// </summary>
    [HideInInspector]
    public Sprite oldSelectedOption;
    /// <summary>
    /// Anchored position captured together with oldSelectedOption; CancelApplyOption restores the
    /// two together.
    /// </summary>
    [HideInInspector]
    public Vector2 oldSelectedPosition;
    /// <summary>
    /// True when the next ShowSelectOptions call should take a fresh snapshot. ShowSelectOptions
    /// clears it, and confirm or cancel sets it again, so reopening the panel in between keeps the
    /// first snapshot.
    /// </summary>
    [HideInInspector]
    public bool selectingNewObject = true;

    /// <summary>
    /// Watch-ad dialog. ShowWatchAdPanel chooses between the Normal and Gary variants by the stored
    /// ad count.
    /// </summary>
    public GameObject watchAdPanel;
    public GameObject watchAdPanelNormal;
    public GameObject watchAdPanelGary;
    public Text watchAdPanelText;
    public GameObject gemsReceivedPanel;
    public GameObject noAdsAvailablePanel;

    /// <summary>
    /// Pending follow-up stories for the current object. ConfirmApplyOption sets them and each Hide
    /// method consumes them in order 2, 3, 4, clearing them all when the dialog closes.
    /// </summary>
    private bool showStory2, showStory3, showStory4;
    /// <summary>
    /// Full translated text of the story on screen. The Hide methods compare the typed-so-far text
    /// against it to tell "still typing" from "finished".
    /// </summary>
    private string currentStory;
    /// <summary>
    /// Deals overlay object. ShowDeals loads the SpecialDeal scene additively while this is null
    /// and reuses the object once it is set.
    /// </summary>
    [HideInInspector]
    public GameObject specialDeal;
    /// <summary>
    /// Tracks whether the settings pop-out is open, so SettingsPopInOut knows which animation clip
    /// to play next.
    /// </summary>
    private bool isSettingsPoped;
    /// <summary>
    /// Filled by Screenshot and reused by CancelScreenshot through ShowHideAllUnlockButtons, so the
    /// two must be called in that order.
    /// </summary>
    private UnlockButton[] allButtons;
    private ToHideForScreenshot[] allObjToHide;
    public Image screenshotImage;
    public GameObject screenshotPanel, screenshotSavedConfirmation;
    /// <summary>
    /// Scene objects that are eligible but not yet unlocked, collected when screenshot mode starts
    /// so they can be hidden and shown again with the buttons.
    /// </summary>
    public List<SceneObject> allOutlineSceneObjects;
    /// <summary>
    /// Texture behind the current preview sprite, kept so RetriveImage_func can destroy it before
    /// making the next one.
    /// </summary>
    Texture2D screenshot;
    /// <summary>
    /// PNG bytes of the most recent capture; SaveToGallery writes these, so it needs a prior
    /// takeScreenShot run.
    /// </summary>
    private byte[] saveBytes;
    public NativeGallery.MediaSaveCallback callback;
    SceneObject[] allSceneObjects;

    /// <summary>
    /// Registers this component as the static instance before any Start runs, so other components
    /// can use UIManager.instance from their own Start.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Adjusts the vertical anchored position of every story character on a roughly 4:3 screen. For
    /// example, 1024x768 gives 1024/768 ≈ 1.333, which falls in the 1.33–1.34 window; 16:9 (≈1.78)
    /// leaves all positions unchanged.
    /// </summary>
    void UpdateCharacterPosForIpad()
    {
        LoadCharacters();
        if (Camera.main.aspect >= 1.33f && Camera.main.aspect <= 1.34f)
        {
            // The base-story characters get one fixed y value; x is read back and kept, so only
            // height changes.
            charHappy.GetComponent<RectTransform>().anchoredPosition = new Vector2(charHappy.GetComponent<RectTransform>().anchoredPosition.x, 470);
            charSmirk.GetComponent<RectTransform>().anchoredPosition = new Vector2(charSmirk.GetComponent<RectTransform>().anchoredPosition.x, 470);
            charRegular.GetComponent<RectTransform>().anchoredPosition = new Vector2(charRegular.GetComponent<RectTransform>().anchoredPosition.x, 470);
            charSmug.GetComponent<RectTransform>().anchoredPosition = new Vector2(charSmug.GetComponent<RectTransform>().anchoredPosition.x, 470);
            charThinking.GetComponent<RectTransform>().anchoredPosition = new Vector2(charThinking.GetComponent<RectTransform>().anchoredPosition.x, 470);

            // The chapter-specific characters below share a second fixed y value, again keeping
            // each one's own x.
            KimAnnoyed.GetComponent<RectTransform>().anchoredPosition = new Vector2(KimAnnoyed.GetComponent<RectTransform>().anchoredPosition.x, 287);
            KimHappy.GetComponent<RectTransform>().anchoredPosition = new Vector2(KimHappy.GetComponent<RectTransform>().anchoredPosition.x, 287);
            KimRegular.GetComponent<RectTransform>().anchoredPosition = new Vector2(KimRegular.GetComponent<RectTransform>().anchoredPosition.x, 287);
            KimSad.GetComponent<RectTransform>().anchoredPosition = new Vector2(KimSad.GetComponent<RectTransform>().anchoredPosition.x, 287);
            AaronAngry.GetComponent<RectTransform>().anchoredPosition = new Vector2(AaronAngry.GetComponent<RectTransform>().anchoredPosition.x, 287);
            AaronHappy.GetComponent<RectTransform>().anchoredPosition = new Vector2(AaronHappy.GetComponent<RectTransform>().anchoredPosition.x, 287);
            AaronRegular.GetComponent<RectTransform>().anchoredPosition = new Vector2(AaronRegular.GetComponent<RectTransform>().anchoredPosition.x, 287);
            AaronSad.GetComponent<RectTransform>().anchoredPosition = new Vector2(AaronSad.GetComponent<RectTransform>().anchoredPosition.x, 287);

            ClementineNervous.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClementineNervous.GetComponent<RectTransform>().anchoredPosition.x, 287);
            ClementineHappy.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClementineHappy.GetComponent<RectTransform>().anchoredPosition.x, 287);
            ClementineRegular.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClementineRegular.GetComponent<RectTransform>().anchoredPosition.x, 287);
            ClementineThinking.GetComponent<RectTransform>().anchoredPosition = new Vector2(ClementineThinking.GetComponent<RectTransform>().anchoredPosition.x, 287);

            Liam_annoyed.GetComponent<RectTransform>().anchoredPosition = new Vector2(Liam_annoyed.GetComponent<RectTransform>().anchoredPosition.x, 287);
            Liam_happy.GetComponent<RectTransform>().anchoredPosition = new Vector2(Liam_happy.GetComponent<RectTransform>().anchoredPosition.x, 287);
            Liam_regular.GetComponent<RectTransform>().anchoredPosition = new Vector2(Liam_regular.GetComponent<RectTransform>().anchoredPosition.x, 287);
            Liam_sad.GetComponent<RectTransform>().anchoredPosition = new Vector2(Liam_sad.GetComponent<RectTransform>().anchoredPosition.x, 287);
            
            Martha_annoyed.GetComponent<RectTransform>().anchoredPosition = new Vector2(Martha_annoyed.GetComponent<RectTransform>().anchoredPosition.x, 287);
            Martha_happy.GetComponent<RectTransform>().anchoredPosition = new Vector2(Martha_happy.GetComponent<RectTransform>().anchoredPosition.x, 287);
            Martha_regular.GetComponent<RectTransform>().anchoredPosition = new Vector2(Martha_regular.GetComponent<RectTransform>().anchoredPosition.x, 287);
            Martha_sad.GetComponent<RectTransform>().anchoredPosition = new Vector2(Martha_sad.GetComponent<RectTransform>().anchoredPosition.x, 287);

            Sarah_Happy.GetComponent<RectTransform>().anchoredPosition = new Vector2(Sarah_Happy.GetComponent<RectTransform>().anchoredPosition.x, 287);
            Sarah_Regular.GetComponent<RectTransform>().anchoredPosition = new Vector2(Sarah_Regular.GetComponent<RectTransform>().anchoredPosition.x, 287);
            
            Will_Happy.GetComponent<RectTransform>().anchoredPosition = new Vector2(Will_Happy.GetComponent<RectTransform>().anchoredPosition.x, 287);
            Will_Regular.GetComponent<RectTransform>().anchoredPosition = new Vector2(Will_Regular.GetComponent<RectTransform>().anchoredPosition.x, 287);
            
            reginald_concerned.GetComponent<RectTransform>().anchoredPosition = new Vector2(reginald_concerned.GetComponent<RectTransform>().anchoredPosition.x, 287);
            reginald_happy.GetComponent<RectTransform>().anchoredPosition = new Vector2(reginald_happy.GetComponent<RectTransform>().anchoredPosition.x, 287);
            reginald_general.GetComponent<RectTransform>().anchoredPosition = new Vector2(reginald_general.GetComponent<RectTransform>().anchoredPosition.x, 287);
            reginald_shocked.GetComponent<RectTransform>().anchoredPosition = new Vector2(reginald_shocked.GetComponent<RectTransform>().anchoredPosition.x, 287);
            
            wolfgang_concerned.GetComponent<RectTransform>().anchoredPosition = new Vector2(wolfgang_concerned.GetComponent<RectTransform>().anchoredPosition.x, 287);
            wolfgang_general.GetComponent<RectTransform>().anchoredPosition = new Vector2(wolfgang_general.GetComponent<RectTransform>().anchoredPosition.x, 287);
            wolfgang_happy.GetComponent<RectTransform>().anchoredPosition = new Vector2(wolfgang_happy.GetComponent<RectTransform>().anchoredPosition.x, 287);
            wolfgang_shocked.GetComponent<RectTransform>().anchoredPosition = new Vector2(wolfgang_shocked.GetComponent<RectTransform>().anchoredPosition.x, 287);
        }
    }

    public void LoadCharacters()
    {

    }    

    /// <summary>
    /// Invoked with a delay from Start, and a no-op when the loading overlay is already gone.
    /// </summary>
    void DestroyLoading()
    {
        if (Loading.instance != null)
        {
            Destroy(Loading.instance.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        // Startup order matters: character positions and the lives display are set before the
        // texts that read GameConstants and GameManager, and the room-complete popup can open
        // before the header text is filled.
        UpdateCharacterPosForIpad();
        // "0" is only a placeholder timer; when lives are 5 or more UpdateLives shows the full
        // state and hides the timer anyway.
        UpdateLives("0");
        // Low-end devices drop the loading overlay at once; other devices keep it one more second
        // through a delayed DestroyLoading.
        if (GameConstants.isLowEndDevice())
        {
            if (Loading.instance != null)
            {
                Destroy(Loading.instance.gameObject);
            }
        }
        else
        {
            Invoke("DestroyLoading", 1);
        }

        // Chapter 100 uses its own set of localization terms for the three point messages; every
        // other chapter uses the standard set.
        if (GameManager.instance.thisChapterNum == 100)
        {
            notEnoughMemoryPoints.SetTerm("notEnoughSnow");
            playMoreForMemoryPoints.SetTerm("playMoreForSnow");
            memoryPointsTip.SetTerm("SnowPointsTip");
        }
        else
        {
            notEnoughMemoryPoints.SetTerm("notEnoughPoints");
            playMoreForMemoryPoints.SetTerm("playMorePuzzles");
            memoryPointsTip.SetTerm("MemoryPointsTip");
        }

        // The golden life button is shown only when the permanent-heart purchase flag equals
        // exactly 1.
        if (GameConstants.HeartForeverPurchased == 1)
        {
            goldenLifeButton.SetActive(true);
        }
        else
        {
            goldenLifeButton.SetActive(false);
        }

        // The level label is written here only outside the event; while EventRewardSystem exists,
        // this method leaves the label as it is.
        if (EventRewardSystem.instance == null)
        {
            levelText.text = GameConstants.Level.ToString();
        }
        // Unlike levelText, this header always shows the level, event or not.
        notEnoughLivesHeaderText.text = "LEVEL " + GameConstants.Level;
        UpdateCoinsBalance();
        UpdateObjectsLeftToUnlock(GameManager.instance.totalUnlockedObjects);
        gemsValueText.text = GameConstants.Gems.ToString();

        // The level-end texts are filled from GameManager's per-level data: the two story texts by
        // localization term, and the four reward counts as plain numbers.
        levelEndStoryText.GetComponent<Localize>().Term = GameManager.instance.levelEndStory;
        levelEndRewardStoryText.GetComponent<Localize>().Term = GameManager.instance.levelEndRewardStory;
        levelEndGemsText.text = GameManager.instance.levelEndRewardGems.ToString();
        levelEndMagicBacllText.text = GameManager.instance.levelEndRewardMagicBall.ToString();
        levelEndHammerText.text = GameManager.instance.levelEndRewardHammer.ToString();
        levelEndBlowerText.text = GameManager.instance.levelEndRewardBlower.ToString();

        // Reopens the room-complete popup on scene load when a reward was earned but never
        // claimed, such as after quitting mid-claim.
        if (GameManager.instance.Rewarded != 1 && GameManager.instance.RewardAvailable == 1)
        {
            ShowRoomCompletedPopUp();
        }
        // The term is set first, and then every "1" in the resulting text is replaced with the
        // level number; with level 3, each "1" character becomes "3".
        roomCompleteHeaderText.GetComponent<Localize>().Term = "roomComplete";
        roomCompleteHeaderText.text = roomCompleteHeaderText.text.Replace("1", GameManager.instance.thisLevelNum.ToString());

        // After a level-end ad, the total shows the doubled 40 gems that ClaimReward will grant,
        // and the double button is locked so the ad cannot be used twice.
        if (GameConstants.WatchedAdOnLevelEnd == 1)
        {
            totalGemsReceivedText.text = "40";
            doubleRewardButton.interactable = false;
        }
    }

    /// <summary>
    /// Starts the tutorial only once: the Animator's enabled state doubles as the "already running"
    /// guard. It also hides the info popup buttons until StartGame shows them again.
    /// </summary>
    public void PlayTutorialAnimation()
    {
        if (!tutorialAnimator.enabled)
        {
            tutorialAnimator.enabled = true;
            isShowingTutorial = true;
            for (int i = 0;i < infoPopupButtons.Length; i++)
            {
                infoPopupButtons[i].SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Space closes or advances whichever story panel is open, checked in a fixed order. With
        // no story open, it confirms the previewed option, which needs a current selected object.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (storyPanel.activeSelf)
            {
                HideStory();
            }
            else if (story2.activeSelf)
            {
                HideStory2();
            }
            else if (story3.activeSelf)
            {
                HideStory3();
            }
            else if (story4.activeSelf)
            {
                HideStory4();
            }
            else if (storyEvent.activeSelf)
            {
                HideEventStory();
            }
            else if (story5.activeSelf)
            {
                HideStory5();
            }
            else if (story6.activeSelf)
            {
                HideStory6();
            }
            else
            {
                ConfirmApplyOption();
            }
        }

        // Refreshed every frame so purchases and timers made elsewhere appear without explicit
        // calls.
        livesValue.text = GameConstants.lifes.ToString();
        // Needs SpecialDeals.instance on every frame; the deals text mirrors its status string.
        UpdateDealsTimer(SpecialDeals.instance.status);
    }

    /// <summary>
    /// Shows progress as "unlocked/total", for example 7 of 10 as "7/10". Once LevelComplete is 1
    /// it always shows "10/10", even if num is lower.
    /// </summary>
    public void UpdateObjectsLeftToUnlock(int num)
    {
        objectsRemainingToUnlock.text = num + "/" + GameManager.instance.totalNumOfObjectsToBeUnlocked;
        if (GameManager.instance.LevelComplete == 1)
        {
            objectsRemainingToUnlock.text = GameManager.instance.totalNumOfObjectsToBeUnlocked + "/" + GameManager.instance.totalNumOfObjectsToBeUnlocked;
        }
        // Reaching the total marks the level complete and the reward available only once: later
        // calls see LevelComplete or Rewarded set and skip it. The popup itself opens later, when
        // a story dialog closes and finds RewardAvailable equal to 1.
        if (num == GameManager.instance.totalNumOfObjectsToBeUnlocked)
        {
            print("show reward panel : " + GameManager.instance.LevelComplete + " : " + GameManager.instance.Rewarded);
            if (GameManager.instance.LevelComplete != 1 && GameManager.instance.Rewarded != 1)
            {
                GameManager.instance.LevelComplete = 1;
                GameManager.instance.RewardAvailable = 1;
                print("show reward panel *****");

            }
        }
    }

    /// <summary>
    /// Previews option 0, 1 or 2 on the current object without committing it. The sprite and
    /// position are swapped, the object is resized and re-centred, and dependent objects are
    /// repositioned. Any other number skips the sprite swap but still runs the resize and
    /// dependency steps.
    /// </summary>
    public void SelectImageForCurrentObject(int optionNumber)
    {
        if (AudioManager.instance != null)
        {
            AudioManager.instance.PlayOneShot(AudioManager.AllSounds.CHOOSE_FURNITURE);
        }
        // Stored on the object and also locally, so ConfirmApplyOption can commit the same index
        // later.
        GameManager.instance.currentSelectedObject.tempSelectedOption = optionNumber;
        confirmOptionNumber = optionNumber;
        UpdateButtonHighlights(GameManager.instance.currentSelectedObject.transform.GetComponent<SceneObject>().tempSelectedOption);
        // Hides the object's placeholder once any option is previewed.
        if (GameManager.instance.currentSelectedObject.transform.GetComponent<SceneObject>().dummy != null)
        {
            GameManager.instance.currentSelectedObject.transform.GetComponent<SceneObject>().dummy.SetActive(false);
        }
        // Each branch loads the option's sprite by name, using ImagesLibrary when it exists and
        // Resources otherwise. It then moves the parent to the option's stored position and copies
        // the sprite onto the parent Image.
        if (optionNumber == 0)
        {
            if (ImagesLibrary.instance == null)
            {
                GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.currentOption1);
            }
            else
            {
                GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = ImagesLibrary.instance.GetSpriteByName(GameManager.instance.currentOption1);
            }
            // The parent holds the placement, while the child itself is re-centred at the end of
            // the method.
            GameManager.instance.currentSelectedObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = GameManager.instance.positionOption1;
            GameManager.instance.currentSelectedObject.transform.parent.GetComponent<Image>().sprite = GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite;

            //for iphone X
            if (GameManager.instance.currentSelectedObject.isIphoneX || GameManager.instance.currentSelectedObject.isNormalPhone)
            {

                // Devices flagged as iPhoneX or as a normal phone can override both the sprite and
                // the parent position per option. The arrays are indexed by tempSelectedOption,
                // which equals optionNumber here, so they need at least optionNumber+1 entries.
                if (GameManager.instance.currentSelectedObject.useSeparateImagePosForDevice)
                {
                    if (ImagesLibrary.instance == null)
                    {
                        GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.currentSelectedObject.iPhoneXoptionsImages[GameManager.instance.currentSelectedObject.tempSelectedOption]);
                    }
                    else
                    {
                        GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = ImagesLibrary.instance.GetSpriteByName(GameManager.instance.currentSelectedObject.iPhoneXoptionsImages[GameManager.instance.currentSelectedObject.tempSelectedOption]);
                    }

                    GameManager.instance.currentSelectedObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = GameManager.instance.currentSelectedObject.iphoneXPos[GameManager.instance.currentSelectedObject.tempSelectedOption];
                }
            }
            // These two scale checks run one after the other, so when both flags are set, the
            // normal-phone scale set second is the one that stays.
            if (GameManager.instance.currentSelectedObject.isIphoneX && GameManager.instance.currentSelectedObject.scaleForIphoneX)
            {
                GameManager.instance.currentSelectedObject.transform.parent.localScale = Vector2.one * GameManager.instance.currentSelectedObject.scaleIphoneX;
            }
            if (GameManager.instance.currentSelectedObject.isNormalPhone && GameManager.instance.currentSelectedObject.scaleforNormalPhone)
            {
                GameManager.instance.currentSelectedObject.transform.parent.localScale = Vector2.one * GameManager.instance.currentSelectedObject.scaleNormalPhone;
            }
        }
        else if (optionNumber == 1)
        {
            // Same steps as option 0, using the second option's sprite name and position.
            if (ImagesLibrary.instance == null)
            {
                GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.currentOption2);
            }
            else
            {
                GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = ImagesLibrary.instance.GetSpriteByName(GameManager.instance.currentOption2);
            }
            GameManager.instance.currentSelectedObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = GameManager.instance.positionOption2;
            GameManager.instance.currentSelectedObject.transform.parent.GetComponent<Image>().sprite = GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite;

            //for iphone X
            if (GameManager.instance.currentSelectedObject.isIphoneX || GameManager.instance.currentSelectedObject.isNormalPhone)
            {

                if (GameManager.instance.currentSelectedObject.useSeparateImagePosForDevice)
                {
                    if (ImagesLibrary.instance == null)
                    {
                        GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.currentSelectedObject.iPhoneXoptionsImages[GameManager.instance.currentSelectedObject.tempSelectedOption]);
                    }
                    else
                    {
                        GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = ImagesLibrary.instance.GetSpriteByName(GameManager.instance.currentSelectedObject.iPhoneXoptionsImages[GameManager.instance.currentSelectedObject.tempSelectedOption]);
                    }

                    GameManager.instance.currentSelectedObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = GameManager.instance.currentSelectedObject.iphoneXPos[GameManager.instance.currentSelectedObject.tempSelectedOption];
                }
            }
            if (GameManager.instance.currentSelectedObject.isIphoneX && GameManager.instance.currentSelectedObject.scaleForIphoneX)
            {
                GameManager.instance.currentSelectedObject.transform.parent.localScale = Vector2.one * GameManager.instance.currentSelectedObject.scaleIphoneX;
            }
            if (GameManager.instance.currentSelectedObject.isNormalPhone && GameManager.instance.currentSelectedObject.scaleforNormalPhone)
            {
                GameManager.instance.currentSelectedObject.transform.parent.localScale = Vector2.one * GameManager.instance.currentSelectedObject.scaleNormalPhone;
            }
        }
        else if (optionNumber == 2)
        {
            // Same steps as option 0, using the third option's sprite name and position.
            if (ImagesLibrary.instance == null)
            {
                GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.currentOption3);
            }
            else
            {
                GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = ImagesLibrary.instance.GetSpriteByName(GameManager.instance.currentOption3);
            }
            GameManager.instance.currentSelectedObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = GameManager.instance.positionOption3;
            GameManager.instance.currentSelectedObject.transform.parent.GetComponent<Image>().sprite = GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite;

            //for iphone X
            if (GameManager.instance.currentSelectedObject.isIphoneX || GameManager.instance.currentSelectedObject.isNormalPhone)
            {

                if (GameManager.instance.currentSelectedObject.useSeparateImagePosForDevice)
                {
                    if (ImagesLibrary.instance == null)
                    {
                        GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = Resources.Load<Sprite>(GameManager.instance.currentSelectedObject.iPhoneXoptionsImages[GameManager.instance.currentSelectedObject.tempSelectedOption]);
                    }
                    else
                    {
                        GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = ImagesLibrary.instance.GetSpriteByName(GameManager.instance.currentSelectedObject.iPhoneXoptionsImages[GameManager.instance.currentSelectedObject.tempSelectedOption]);
                    }

                    GameManager.instance.currentSelectedObject.transform.parent.GetComponent<RectTransform>().anchoredPosition = GameManager.instance.currentSelectedObject.iphoneXPos[GameManager.instance.currentSelectedObject.tempSelectedOption];
                }
            }
            if (GameManager.instance.currentSelectedObject.isIphoneX && GameManager.instance.currentSelectedObject.scaleForIphoneX)
            {
                GameManager.instance.currentSelectedObject.transform.parent.localScale = Vector2.one * GameManager.instance.currentSelectedObject.scaleIphoneX;
            }
            if (GameManager.instance.currentSelectedObject.isNormalPhone && GameManager.instance.currentSelectedObject.scaleforNormalPhone)
            {
                GameManager.instance.currentSelectedObject.transform.parent.localScale = Vector2.one * GameManager.instance.currentSelectedObject.scaleNormalPhone;
            }
        }

        // Both Images take their sprite's native size, so options with different dimensions are
        // not stretched to the previous one's rectangle.
        GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().SetNativeSize();
        GameManager.instance.currentSelectedObject.transform.parent.GetComponent<Image>().SetNativeSize();
        // The child is reset to the parent's origin, because the parent carries the option's
        // placement.
        GameManager.instance.currentSelectedObject.transform.GetComponent<RectTransform>().localPosition = Vector2.zero;

        
        // An object whose position depends on another recomputes its own position before
        // SelectObject runs.
        if (GameManager.instance.currentSelectedObject.posDependencyObject != null)
        {
            GameManager.instance.currentSelectedObject.UpdatePosByDependency();
            
        }
        GameManager.instance.currentSelectedObject.SelectObject();
        // An object that others depend on tells its dependent to move after it has changed size or
        // position.
        if (GameManager.instance.currentSelectedObject.dependentObject != null)
        {
            GameManager.instance.currentSelectedObject.dependentObject.GetComponent<SceneObject>().UpdatePosByDependency();
        }

        // A linked secondary object is refreshed to match the newly previewed option.
        if (GameManager.instance.currentSelectedObject.secondaryObj != null)
        {
            GameManager.instance.currentSelectedObject.secondaryObj.UpdateObj();
        }
    }

    /// <summary>
    /// Shows or hides the play button to match the flag.
    /// </summary>
    public void ShowHidePlayButton(bool show)
    {
        if (show)
        {
            playButton.SetActive(true);
        }
        else
        {
            playButton.SetActive(false);
        }
        

    }

    /// <summary>
    /// During the event, signalled by EventRewardSystem existing, the balance label shows the event
    /// currency instead of normal coins.
    /// </summary>
    public void UpdateCoinsBalance()
    {
        if (EventRewardSystem.instance == null)
        {

            coinsBalanceText.text = GameConstants.Coins.ToString();
        }
        else
        {
            coinsBalanceText.text = GameConstants.ChristmasCoins.ToString();
        }
    }

    /// <summary>
    /// Commits the previewed option, unlocks follow-up objects, closes the options panel, and
    /// either plays the object's story the first time or closes any open story.
    /// </summary>
    public void ConfirmApplyOption()
    {
        SceneObject objScript = GameManager.instance.currentSelectedObject.transform.GetComponent<SceneObject>();
        // Without this line, the object would keep its earlier option even though the preview
        // shows the new one.
        objScript.optionsSelected = confirmOptionNumber;
        GameManager.instance.currentSelectedObject.MakeDependenciesEligible();

        // The number of UnlockButton components still in the scene decides how far eligibility
        // spreads along the chain of first dependencies.
        UnlockButton[] buyButton = FindObjectsOfType<UnlockButton>();

        // With one button left, eligibility spreads two links down: dependencies[0] and then its
        // own dependencies[0]. Each step checks that the array is not empty.
        if (buyButton.Length == 1)
        {
            if (GameManager.instance.currentSelectedObject.dependencies.Length > 0)
            {
                GameManager.instance.currentSelectedObject.dependencies[0].GetComponent<SceneObject>().MakeDependenciesEligible();
            }

            if (GameManager.instance.currentSelectedObject.dependencies.Length > 0 
                && GameManager.instance.currentSelectedObject.dependencies[0].GetComponent<SceneObject>().dependencies.Length > 0 )
            {
                GameManager.instance.currentSelectedObject.dependencies[0].GetComponent<SceneObject>().
                    dependencies[0].GetComponent<SceneObject>().MakeDependenciesEligible();
            }
        }

        

        // With two buttons left, eligibility spreads only one link.
        if (buyButton.Length == 2)
        {
            if (GameManager.instance.currentSelectedObject.dependencies.Length > 0)
            {
                GameManager.instance.currentSelectedObject.dependencies[0].GetComponent<SceneObject>().MakeDependenciesEligible();
            }
        }

        HideSelectOptions();
        if (AudioManager.instance != null)
        {
            AudioManager.instance.PlayOneShot(AudioManager.AllSounds.CONFIRM);
        }
        GameManager.instance.currentSelectedObject.CreateParticles();
        // viewedStory is set to 1 at the end of this method, so the story plays only on the first
        // confirm of each object; later confirms fall through to HideStory.
        if (objScript.viewedStory != 1)
        {
            // The story key passed in is the text currently held by storyText.
            ShowStory(storyText.text, GameManager.instance.currentSelectedObject.charExpression);
            
            // Follow-up stories are queued only when the object has non-empty text for them; the
            // Hide methods then show them one per press.
            if (GameManager.instance.currentSelectedObject.story2!= string.Empty)
            {
                showStory2 = true;
            }
            if (GameManager.instance.currentSelectedObject.story3 != string.Empty)
            {
                showStory3 = true;
            }
            if (GameManager.instance.currentSelectedObject.story4 != string.Empty)
            {
                showStory4 = true;
            }
        }
        else
        {
            HideStory();
        }
        selectingNewObject = true;
        objScript.viewedStory = 1;
    }

    /// <summary>
    /// Reverts to the snapshot taken in ShowSelectOptions, but only if one exists. Dependencies are
    /// still made eligible, and a dependent object is repositioned to match the restored placement.
    /// </summary>
    public void CancelApplyOption()
    {
        if (oldSelectedOption != null)
        {
            GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite = oldSelectedOption;
            GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().SetNativeSize();
            // anchoredPosition is restored on the object's own RectTransform, the same one the
            // snapshot read.
            GameManager.instance.currentSelectedObject.transform.GetComponent<RectTransform>().anchoredPosition = oldSelectedPosition;
        }
        GameManager.instance.currentSelectedObject.MakeDependenciesEligible();
        HideSelectOptions();
        selectingNewObject = true;

        if (GameManager.instance.currentSelectedObject.dependentObject != null)
        {
            GameManager.instance.currentSelectedObject.dependentObject.GetComponent<SceneObject>().UpdatePosByDependency();
        }
    }

    /// <summary>
    /// Example: num 1 with three highlights leaves only index 1 active. A value outside the range,
    /// such as -1, switches every highlight off.
    /// </summary>
    public void UpdateButtonHighlights(int num)
    {
        for (int i = 0; i < bgButtonHighlights.Length; i++)
        {
            if (num == i)
            {
                bgButtonHighlights[i].SetActive(true);
            }
            else
            {
                bgButtonHighlights[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the generic story panel for the five base expressions. Any other expression goes to
    /// the current chapter's own panel: chapters 2–6 or 100.
    /// </summary>
    public void ShowStory(string story, SceneObject.CharExpressions expression)
    {
        // Clears any chapter 2 panel and all base poses, so exactly one base pose is visible when
        // this method keeps the story.
        story2.SetActive(false);
        charHappy.SetActive(false);
        charSmirk.SetActive(false);
        charRegular.SetActive(false);
        charSmug.SetActive(false);
        charThinking.SetActive(false);

        if (expression == SceneObject.CharExpressions.Happy)
        {
            charHappy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.Smirk)
        {
            charSmirk.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.Regular)
        {
            charRegular.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.Smug)
        {
            charSmug.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.Thinking)
        {
            charThinking.SetActive(true);
        }
        else
        {
            //for chapter 2 story
            if (GameManager.instance.thisChapterNum == 2)
            {
                ShowStory2(story, expression);
                return;
            }
            //for chapter 3 story
            else if (GameManager.instance.thisChapterNum == 3)
            {
                ShowStory3(story, expression);
                return;
            }
            else if (GameManager.instance.thisChapterNum == 4)
            {
                print("should show story 4");
                ShowStory4(story, expression);
                return;
            }
            else if (GameManager.instance.thisChapterNum == 5)
            {
                print("should show story 4");
                ShowStory5(story, expression);
                return;
            }
            else if (GameManager.instance.thisChapterNum == 6)
            {
                print("should show story 4");
                ShowStory6(story, expression);
                return;
            }
            else if (GameManager.instance.thisChapterNum == 100)
            {
                print("should show story 4");
                ShowEventStory(story, expression);
                return;
            }
        }
        selectOptionsPanel.SetActive(false);
        storyPanel.SetActive(true);
        // The translation key is "RoomN/story", where N counts rooms across chapters. Chapter 1
        // level 3 gives "Room3", chapter 2 level 3 gives "Room7" (4+3), chapter 3 level 2 gives
        // "Room10" (8+2), and chapter 5 level 1 gives "Room18" (17+1).
        string chapterHeader = string.Empty;
        if (GameManager.instance.thisChapterNum == 1)
        {
            chapterHeader = "Room" + GameManager.instance.thisLevelNum;
        }
        if (GameManager.instance.thisChapterNum == 2)
        {
            chapterHeader = "Room" + (4 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 3)
        {
            chapterHeader = "Room" + (8 + GameManager.instance.thisLevelNum);
        }
        // The chain has no case for chapters 4, 6 or 100, so for those the header stays empty and
        // the key starts with "/".
        if (GameManager.instance.thisChapterNum == 5)
        {
            chapterHeader = "Room" + (17 + GameManager.instance.thisLevelNum);
        }
        
        // Translation goes through the DynamicText on storyText. The chapter panels below use this
        // same component and write the result to their own Text.
        string storyToDisplay = storyText.GetComponent<DynamicText>().Translate(chapterHeader + "/" + story);
        storyText.text = storyToDisplay;
        // Saved so the matching Hide method can tell whether typing has finished.
        currentStory = storyToDisplay;
        print("story : " + storyToDisplay);
        storyText.gameObject.SetActive(true);
        mainPanel.SetActive(false);
        // Restarts the typewriter by re-enabling it, clearing finishedTyping and calling Start
        // directly, so each new story types from the beginning.
        storyText.GetComponent<UITextTypeWriter>().enabled = true;
        storyText.GetComponent<UITextTypeWriter>().finishedTyping = false;
        storyText.GetComponent<UITextTypeWriter>().Start();
        
    }
    
    //for chapther 2
    public void ShowStory2(string story, SceneObject.CharExpressions expression)
    {
        // The generic panel is hidden first, because ShowStory may have opened it before sending
        // the call here.
        storyPanel.SetActive(false);

        // Every pose and name plate this panel can show is turned off, so only the one chosen
        // below remains visible.
        KimAnnoyed.SetActive(false);
        KimHappy.SetActive(false);
        KimRegular.SetActive(false);
        KimSad.SetActive(false);
        AaronAngry.SetActive(false);
        AaronHappy.SetActive(false);
        AaronRegular.SetActive(false);
        AaronSad.SetActive(false);
        KimNamePlate.SetActive(false);
        AaronNamePlate.SetActive(false);
        ClementineNamePlate.SetActive(false);

        ClementineNervous.SetActive(false);
        ClementineHappy.SetActive(false);
        ClementineRegular.SetActive(false);
        ClementineThinking.SetActive(false);
        Diary.SetActive(false);


        // Only the four Kim expressions and ClementineNervous have their own name plates. Every
        // other expression, including ones that fall through to ShowStory below, switches on the
        // Aaron plate.
        if (expression == SceneObject.CharExpressions.KimAnnoyed || expression == SceneObject.CharExpressions.KimHappy || expression == SceneObject.CharExpressions.KimRegular || expression == SceneObject.CharExpressions.KimSad)
        {
            KimNamePlate.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.ClementineNervous)
        {
            ClementineNamePlate.SetActive(true);
        }
        else
        {
            AaronNamePlate.SetActive(true);
        }

        if (expression == SceneObject.CharExpressions.KimAnnoyed)
        {
            KimAnnoyed.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.KimHappy)
        {
            KimHappy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.KimRegular)
        {
            KimRegular.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.KimSad)
        {
            KimSad.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.AaronAngry)
        {
            AaronAngry.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.AaronHappy)
        {
            AaronHappy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.AaronRegular)
        {
            AaronRegular.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.AaronSad)
        {
            AaronSad.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.ClementineNervous)
        {
            ClementineNervous.SetActive(true);
        }
        else
        {
            ShowStory(story, expression);
            return;
        }
        
        selectOptionsPanel.SetActive(false);
        story2.SetActive(true);
        // Same room-number formula as ShowStory, here with chapter 4 included: chapter 4 level 2
        // gives "Room14" (12+2).
        string chapterHeader = string.Empty;
        if (GameManager.instance.thisChapterNum == 1)
        {
            chapterHeader = "Room" + GameManager.instance.thisLevelNum;
        }
        if (GameManager.instance.thisChapterNum == 2)
        {
            chapterHeader = "Room" + (4 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 3)
        {
            chapterHeader = "Room" + (8 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 4)
        {
            chapterHeader = "Room" + (12 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 5)
        {
            chapterHeader = "Room" + (17 + GameManager.instance.thisLevelNum);
        }
        // Translated through storyText's DynamicText but written to storyText2, which is the text
        // HideStory2 compares.
        string storyToDisplay = storyText.GetComponent<DynamicText>().Translate(chapterHeader + "/" + story);
        storyText2.text = storyToDisplay;
        currentStory = storyToDisplay;
        print("story : " + storyToDisplay);
        storyText2.gameObject.SetActive(true);
        mainPanel.SetActive(false);
        storyText2.GetComponent<UITextTypeWriter>().enabled = true;
        storyText2.GetComponent<UITextTypeWriter>().finishedTyping = false;
        storyText2.GetComponent<UITextTypeWriter>().Start();
    }

    //for chapter3
    public void ShowStory3(string story, SceneObject.CharExpressions expression)
    {
        storyPanel.SetActive(false);
        // The panel is turned off before posing, so a follow-up story re-opens it cleanly.
        story3.SetActive(false);
        print("expression " + expression);

        ClementineNervous.SetActive(false);
        ClementineHappy.SetActive(false);
        ClementineRegular.SetActive(false);
        ClementineThinking.SetActive(false);
        Diary.SetActive(false);
        ClementineNamePlate.SetActive(false);
        DiaryNamePlate.SetActive(false);
        // Every expression except Diary gets the Clementine plate, including expressions that go
        // back to ShowStory below.
        if (expression != SceneObject.CharExpressions.Diary)
        {
            ClementineNamePlate.SetActive(true);
        }
        else
        {
            DiaryNamePlate.SetActive(true);
        }
        if (expression == SceneObject.CharExpressions.ClementineNervous)
        {
            ClementineNervous.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.ClementineHappy)
        {
            ClementineHappy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.ClementineRegular)
        {
            ClementineRegular.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.ClementineThinking)
        {
            ClementineThinking.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.Diary)
        {
            Diary.SetActive(true);
        }
        else
        {
            ShowStory(story, expression);
            return;
        }

        selectOptionsPanel.SetActive(false);
        story3.SetActive(true);
        // Room numbering here covers chapters 1–3 only; other chapters leave the header empty.
        string chapterHeader = string.Empty;
        if (GameManager.instance.thisChapterNum == 1)
        {
            chapterHeader = "Room" + GameManager.instance.thisLevelNum;
        }
        if (GameManager.instance.thisChapterNum == 2)
        {
            chapterHeader = "Room" + (4 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 3)
        {
            chapterHeader = "Room" + (8 + GameManager.instance.thisLevelNum);
        }
        string storyToDisplay = storyText.GetComponent<DynamicText>().Translate(chapterHeader + "/" + story);
        storyText3.text = storyToDisplay;
        currentStory = storyToDisplay;
        print("story : " + storyToDisplay);
        storyText3.gameObject.SetActive(true);
        mainPanel.SetActive(false);
        storyText3.GetComponent<UITextTypeWriter>().enabled = true;
        storyText3.GetComponent<UITextTypeWriter>().finishedTyping = false;
        storyText3.GetComponent<UITextTypeWriter>().Start();
    }

    //for chapter 4
    public void ShowStory4(string story, SceneObject.CharExpressions expression)
    {
        storyPanel.SetActive(false);
        story4.SetActive(false);
        print("expression " + expression);
        Liam_annoyed.SetActive(false);
        Liam_happy.SetActive(false);
        Liam_regular.SetActive(false);
        Liam_sad.SetActive(false);
        Martha_annoyed.SetActive(false);
        Martha_happy.SetActive(false);
        Martha_regular.SetActive(false);
        Martha_sad.SetActive(false);
        MarthaNamePlate.SetActive(false);
        LiamNamePlate.SetActive(false);
        // The four Liam expressions get the Liam plate; every other expression gets the Martha
        // plate.
        if (expression == SceneObject.CharExpressions.LiamAnnoyed || expression == SceneObject.CharExpressions.LiamHappy || expression == SceneObject.CharExpressions.LiamRegular || expression == SceneObject.CharExpressions.LiamSad)
        {
            LiamNamePlate.SetActive(true);
        }
        else
        {
            MarthaNamePlate.SetActive(true);
        }
        if (expression == SceneObject.CharExpressions.LiamAnnoyed)
        {
            Liam_annoyed.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.LiamHappy)
        {
            Liam_happy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.LiamRegular)
        {
            Liam_regular.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.LiamSad)
        {
            Liam_sad.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.MarthaAnnoyed)
        {
            Martha_annoyed.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.MarthaHappy)
        {
            Martha_happy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.MarthaRegular)
        {
            Martha_regular.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.MarthaSad)
        {
            Martha_sad.SetActive(true);
        }
        else
        {
            ShowStory(story, expression);
            return;
        }

        selectOptionsPanel.SetActive(false);
        story4.SetActive(true);
        // Room numbering covers chapters 1–4; chapter 4 level 1 gives "Room13".
        string chapterHeader = string.Empty;
        if (GameManager.instance.thisChapterNum == 1)
        {
            chapterHeader = "Room" + GameManager.instance.thisLevelNum;
        }
        if (GameManager.instance.thisChapterNum == 2)
        {
            chapterHeader = "Room" + (4 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 3)
        {
            chapterHeader = "Room" + (8 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 4)
        {
            chapterHeader = "Room" + (12 + GameManager.instance.thisLevelNum);
        }
        string storyToDisplay = storyText.GetComponent<DynamicText>().Translate(chapterHeader + "/" + story);
        storyText4.text = storyToDisplay;
        currentStory = storyToDisplay;
        print("story : " + storyToDisplay);
        storyText4.gameObject.SetActive(true);
        mainPanel.SetActive(false);
        storyText4.GetComponent<UITextTypeWriter>().enabled = true;
        storyText4.GetComponent<UITextTypeWriter>().finishedTyping = false;
        storyText4.GetComponent<UITextTypeWriter>().Start();
    }
    
    //for the Christmas event
    public void ShowEventStory(string story, SceneObject.CharExpressions expression)
    {
        storyPanel.SetActive(false);
        storyEvent.SetActive(false);
        print("expression " + expression);
     
        Sarah_Regular.SetActive(false);
        Sarah_Happy.SetActive(false);
        Will_Regular.SetActive(false);
        Will_Happy.SetActive(false);
        WillNamePlate1.SetActive(false);
        SarahNamePlate1.SetActive(false);

        // The Sarah expressions get the Sarah plate; every other expression gets the Will plate.
        if (expression == SceneObject.CharExpressions.SarahHappy || expression == SceneObject.CharExpressions.SarahRegular)
        {
            SarahNamePlate1.SetActive(true);
        }
        else
        {
            WillNamePlate1.SetActive(true);
        }
       
        if (expression == SceneObject.CharExpressions.SarahHappy)
        {
            Sarah_Happy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.SarahRegular)
        {
            Sarah_Regular.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.WillHappy)
        {
            Will_Happy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.WillRegular)
        {
            Will_Regular.SetActive(true);
        }
        else
        {
            ShowStory(story, expression);
            return;
        }

        selectOptionsPanel.SetActive(false);
        storyEvent.SetActive(true);
        string chapterHeader = string.Empty;
        // Every event story is looked up under one fixed header instead of a room number.
        chapterHeader = "Christmas Event";
        
        string storyToDisplay = storyText.GetComponent<DynamicText>().Translate(chapterHeader + "/" + story);
        storyTextEvent.text = storyToDisplay;
        currentStory = storyToDisplay;
        print("story : " + storyToDisplay);
        storyTextEvent.gameObject.SetActive(true);
        mainPanel.SetActive(false);
        storyTextEvent.GetComponent<UITextTypeWriter>().enabled = true;
        storyTextEvent.GetComponent<UITextTypeWriter>().finishedTyping = false;
        storyTextEvent.GetComponent<UITextTypeWriter>().Start();
    }

    //for chapter 5
    public void ShowStory5(string story, SceneObject.CharExpressions expression)
    {
        storyPanel.SetActive(false);
        story5.SetActive(false);
        print("expression " + expression);

        reginald_concerned.SetActive(false);
        reginald_general.SetActive(false);
        reginald_happy.SetActive(false);
        reginald_shocked.SetActive(false);
        wolfgang_concerned.SetActive(false);
        wolfgang_general.SetActive(false);
        wolfgang_happy.SetActive(false);
        wolfgang_shocked.SetActive(false);

        reginaldNamePlate1.SetActive(false);
        wolfgangNamePlate1.SetActive(false);

        // The four Bailey expressions get the reginald name plate; every other expression gets the
        // wolfgang plate.
        if (expression == SceneObject.CharExpressions.BaileyConcern || expression == SceneObject.CharExpressions.BaileyHappy || expression == SceneObject.CharExpressions.BaileyRegular || expression == SceneObject.CharExpressions.BaileyShocked)
        {
            reginaldNamePlate1.SetActive(true);
        }
        else
        {
            wolfgangNamePlate1.SetActive(true);
        }

        // The Concern, Regular, Happy and Shocked expressions map to the concerned, general, happy
        // and shocked objects.
        if (expression == SceneObject.CharExpressions.BaileyConcern)
        {
            reginald_concerned.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.BaileyRegular)
        {
            reginald_general.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.BaileyHappy)
        {
            reginald_happy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.BaileyShocked)
        {
            reginald_shocked.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.WolfgangConcern)
        {
            wolfgang_concerned.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.WolfgangRegular)
        {
            wolfgang_general.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.WolfgangHappy)
        {
            wolfgang_happy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.WolfgangShocked)
        {
            wolfgang_shocked.SetActive(true);
        }
        else
        {
            ShowStory(story, expression);
            return;
        }

        selectOptionsPanel.SetActive(false);
        story5.SetActive(true);

        // Room numbering covers chapters 1–5; chapter 5 level 2 gives "Room19" (17+2).
        string chapterHeader = string.Empty;
        if (GameManager.instance.thisChapterNum == 1)
        {
            chapterHeader = "Room" + GameManager.instance.thisLevelNum;
        }
        if (GameManager.instance.thisChapterNum == 2)
        {
            chapterHeader = "Room" + (4 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 3)
        {
            chapterHeader = "Room" + (8 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 4)
        {
            chapterHeader = "Room" + (12 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 5)
        {
            chapterHeader = "Room" + (17 + GameManager.instance.thisLevelNum);
        }
        
        string storyToDisplay = storyText.GetComponent<DynamicText>().Translate(chapterHeader + "/" + story);
        storyText5.text = storyToDisplay;
        currentStory = storyToDisplay;
        print("story : " + storyToDisplay);
        storyText5.gameObject.SetActive(true);
        mainPanel.SetActive(false);
        storyText5.GetComponent<UITextTypeWriter>().enabled = true;
        storyText5.GetComponent<UITextTypeWriter>().finishedTyping = false;
        storyText5.GetComponent<UITextTypeWriter>().Start();
    }

    //for chapter 6
    public void ShowStory6(string story, SceneObject.CharExpressions expression)
    {
        storyPanel.SetActive(false);
        story6.SetActive(false);
        print("expression " + expression);

        racheal_annoyed.SetActive(false);
        racheal_happy.SetActive(false);
        racheal_concerned.SetActive(false);
        racheal_regular.SetActive(false);
        racheal_sad.SetActive(false);
        michael_happy.SetActive(false);
        michael_annoyed.SetActive(false);
        michael_concerned.SetActive(false);
        michael_regular.SetActive(false);

        rachaelNamePlate1.SetActive(false);
        michaelNamePlate1.SetActive(false);

        // The four Michael expressions get the michael name plate; every other expression gets the
        // rachael plate.
        if (expression == SceneObject.CharExpressions.MichaelAnnoyed || expression == SceneObject.CharExpressions.MichaelConcerned || expression == SceneObject.CharExpressions.MichaelHappy || expression == SceneObject.CharExpressions.MichaelRegular)
        {
            michaelNamePlate1.SetActive(true);
        }
        else
        {
            rachaelNamePlate1.SetActive(true);
        }

        if (expression == SceneObject.CharExpressions.MichaelAnnoyed)
        {
            michael_annoyed.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.MichaelConcerned)
        {
            michael_concerned.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.MichaelHappy)
        {
            michael_happy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.MichaelRegular)
        {
            michael_regular.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.RachaelAnnoyed)
        {
            racheal_annoyed.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.RachaelConcerned)
        {
            racheal_concerned.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.RachaelHappy)
        {
            racheal_happy.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.RachaelRegular)
        {
            racheal_regular.SetActive(true);
        }
        else if (expression == SceneObject.CharExpressions.RachaelSad)
        {
            racheal_sad.SetActive(true);
        }
        else
        {
            ShowStory(story, expression);
            return;
        }

        selectOptionsPanel.SetActive(false);
        story6.SetActive(true);

        // Room numbering covers chapters 1–6; chapter 6 level 3 gives "Room25" (22+3).
        string chapterHeader = string.Empty;
        if (GameManager.instance.thisChapterNum == 1)
        {
            chapterHeader = "Room" + GameManager.instance.thisLevelNum;
        }
        if (GameManager.instance.thisChapterNum == 2)
        {
            chapterHeader = "Room" + (4 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 3)
        {
            chapterHeader = "Room" + (8 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 4)
        {
            chapterHeader = "Room" + (12 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 5)
        {
            chapterHeader = "Room" + (17 + GameManager.instance.thisLevelNum);
        }
        if (GameManager.instance.thisChapterNum == 6)
        {
            chapterHeader = "Room" + (22 + GameManager.instance.thisLevelNum);
        }
        
        string storyToDisplay = storyText.GetComponent<DynamicText>().Translate(chapterHeader + "/" + story);
        storyText6.text = storyToDisplay;
        currentStory = storyToDisplay;
        print("story : " + storyToDisplay);
        storyText6.gameObject.SetActive(true);
        mainPanel.SetActive(false);
        storyText6.GetComponent<UITextTypeWriter>().enabled = true;
        storyText6.GetComponent<UITextTypeWriter>().finishedTyping = false;
        storyText6.GetComponent<UITextTypeWriter>().Start();
    }

    /// <summary>
    /// Called on each tap or Space press while the chapter 6 panel is open. A press while text is
    /// still typing shows the full text at once. A later press shows the next queued follow-up
    /// story, and a press with nothing queued closes the panel.
    /// </summary>
    public void HideStory6()
    {
        storyPanel.SetActive(false);
        // Typed text that differs from currentStory means typing is still running; skipping and
        // then writing the full text keeps the two equal for the next press.
        if (storyText6 != null && storyText6.text != currentStory && currentStory != null)
        {
            storyText6.GetComponent<UITextTypeWriter>().SkipTyping();
            storyText6.text = currentStory.ToString();
        }
        else if (showStory2 && GameManager.instance.currentSelectedObject.story2 != string.Empty)
        {
            ShowStory6(GameManager.instance.currentSelectedObject.story2, GameManager.instance.currentSelectedObject.story2Expression);
            showStory2 = false;
        }
        else if (showStory3 && GameManager.instance.currentSelectedObject.story3 != string.Empty)
        {
            ShowStory6(GameManager.instance.currentSelectedObject.story3, GameManager.instance.currentSelectedObject.story3Expression);
            showStory3 = false;
        }
        else if (showStory4 && GameManager.instance.currentSelectedObject.story4 != string.Empty)
        {
            ShowStory6(GameManager.instance.currentSelectedObject.story4, GameManager.instance.currentSelectedObject.story4Expression);
            showStory4 = false;
        }
        else
        {
            showStory4 = false;
            showStory3 = false;
            showStory2 = false;
            selectOptionsPanel.SetActive(false);
            story6.SetActive(false);
            mainPanel.SetActive(true);
            // The room-complete popup opens here, after the dialog, when UpdateObjectsLeftToUnlock
            // has marked the reward available.
            if (GameManager.instance.RewardAvailable == 1)
            {

                UIManager.instance.ShowRoomCompletedPopUp();
            }
        }
    }

    /// <summary>
    /// Same press sequence as HideStory6 for the chapter 5 panel: finish typing, then show queued
    /// follow-ups, then close.
    /// </summary>
    public void HideStory5()
    {
        storyPanel.SetActive(false);
        if (storyText5 != null && storyText5.text != currentStory && currentStory != null)
        {
            storyText5.GetComponent<UITextTypeWriter>().SkipTyping();
            storyText5.text = currentStory.ToString();
        }
        else if (showStory2 && GameManager.instance.currentSelectedObject.story2 != string.Empty)
        {
            ShowStory5(GameManager.instance.currentSelectedObject.story2, GameManager.instance.currentSelectedObject.story2Expression);
            showStory2 = false;
        }
        else if (showStory3 && GameManager.instance.currentSelectedObject.story3 != string.Empty)
        {
            ShowStory5(GameManager.instance.currentSelectedObject.story3, GameManager.instance.currentSelectedObject.story3Expression);
            showStory3 = false;
        }
        else if (showStory4 && GameManager.instance.currentSelectedObject.story4 != string.Empty)
        {
            ShowStory5(GameManager.instance.currentSelectedObject.story4, GameManager.instance.currentSelectedObject.story4Expression);
            showStory4 = false;
        }
        else
        {
            showStory4 = false;
            showStory3 = false;
            showStory2 = false;
            selectOptionsPanel.SetActive(false);
            story5.SetActive(false);
            mainPanel.SetActive(true);
            if (GameManager.instance.RewardAvailable == 1)
            {

                UIManager.instance.ShowRoomCompletedPopUp();
            }
        }
    }

    /// <summary>
    /// Same press sequence for the chapter 100 panel; follow-ups are shown through ShowEventStory.
    /// </summary>
    public void HideEventStory()
    {
        storyPanel.SetActive(false);
        if (storyTextEvent != null && storyTextEvent.text != currentStory && currentStory != null)
        {
            storyTextEvent.GetComponent<UITextTypeWriter>().SkipTyping();
            storyTextEvent.text = currentStory.ToString();
        }
        else if (showStory2 && GameManager.instance.currentSelectedObject.story2 != string.Empty)
        {
            ShowEventStory(GameManager.instance.currentSelectedObject.story2, GameManager.instance.currentSelectedObject.story2Expression);
            showStory2 = false;
        }
        else if (showStory3 && GameManager.instance.currentSelectedObject.story3 != string.Empty)
        {
            ShowEventStory(GameManager.instance.currentSelectedObject.story3, GameManager.instance.currentSelectedObject.story3Expression);
            showStory3 = false;
        }
        else if (showStory4 && GameManager.instance.currentSelectedObject.story4 != string.Empty)
        {
            ShowEventStory(GameManager.instance.currentSelectedObject.story4, GameManager.instance.currentSelectedObject.story4Expression);
            showStory4 = false;
        }
        else
        {
            showStory4 = false;
            showStory3 = false;
            showStory2 = false;
            selectOptionsPanel.SetActive(false);
            storyEvent.SetActive(false);
            mainPanel.SetActive(true);
            if (GameManager.instance.RewardAvailable == 1)
            {

                UIManager.instance.ShowRoomCompletedPopUp();
            }
        }
    }

    /// <summary>
    /// Same press sequence for the chapter 4 panel.
    /// </summary>
    public void HideStory4()
    {
        storyPanel.SetActive(false);
        if (storyText4 != null && storyText4.text != currentStory && currentStory != null)
        {
            storyText4.GetComponent<UITextTypeWriter>().SkipTyping();
            storyText4.text = currentStory.ToString();
        }
        else if (showStory2 && GameManager.instance.currentSelectedObject.story2 != string.Empty)
        {
            ShowStory4(GameManager.instance.currentSelectedObject.story2, GameManager.instance.currentSelectedObject.story2Expression);
            showStory2 = false;
        }
        else if (showStory3 && GameManager.instance.currentSelectedObject.story3 != string.Empty)
        {
            ShowStory4(GameManager.instance.currentSelectedObject.story3, GameManager.instance.currentSelectedObject.story3Expression);
            showStory3 = false;
        }
        else if (showStory4 && GameManager.instance.currentSelectedObject.story4 != string.Empty)
        {
            ShowStory4(GameManager.instance.currentSelectedObject.story4, GameManager.instance.currentSelectedObject.story4Expression);
            showStory4 = false;
        }
        else
        {
            showStory4 = false;
            showStory3 = false;
            showStory2 = false;
            selectOptionsPanel.SetActive(false);
            story4.SetActive(false);
            mainPanel.SetActive(true);
            if (GameManager.instance.RewardAvailable == 1)
            {

                UIManager.instance.ShowRoomCompletedPopUp();
            }
        }
    }

    /// <summary>
    /// Same press sequence for the chapter 3 panel.
    /// </summary>
    public void HideStory3()
    {
        storyPanel.SetActive(false);
        if (storyText3 != null && storyText3.text != currentStory && currentStory != null)
        {
            storyText3.GetComponent<UITextTypeWriter>().SkipTyping();
            storyText3.text = currentStory.ToString();
        }
        else if (showStory2 && GameManager.instance.currentSelectedObject.story2 != string.Empty)
        {
            ShowStory3(GameManager.instance.currentSelectedObject.story2, GameManager.instance.currentSelectedObject.story2Expression);
            showStory2 = false;
        }
        else if (showStory3 && GameManager.instance.currentSelectedObject.story3 != string.Empty)
        {
            ShowStory3(GameManager.instance.currentSelectedObject.story3, GameManager.instance.currentSelectedObject.story3Expression);
            showStory3 = false;
        }
        else if (showStory4 && GameManager.instance.currentSelectedObject.story4 != string.Empty)
        {
            ShowStory3(GameManager.instance.currentSelectedObject.story4, GameManager.instance.currentSelectedObject.story4Expression);
            showStory4 = false;
        }
        else
        {
            showStory4 = false;
            showStory3 = false;
            showStory2 = false;
            selectOptionsPanel.SetActive(false);
            story3.SetActive(false);
            mainPanel.SetActive(true);
            if (GameManager.instance.RewardAvailable == 1)
            {

                UIManager.instance.ShowRoomCompletedPopUp();
            }
        }
    }

    /// <summary>
    /// Same press sequence for the chapter 2 panel.
    /// </summary>
    public void HideStory2()
    {
        storyPanel.SetActive(false);
        if (storyText2 != null && storyText2.text != currentStory && currentStory != null)
        {
            storyText2.GetComponent<UITextTypeWriter>().SkipTyping();
            storyText2.text = currentStory.ToString();
        }
        else if (showStory2 && GameManager.instance.currentSelectedObject.story2 != string.Empty)
        {
            ShowStory2(GameManager.instance.currentSelectedObject.story2, GameManager.instance.currentSelectedObject.story2Expression);
            showStory2 = false;
        }
        else if (showStory3 && GameManager.instance.currentSelectedObject.story3 != string.Empty)
        {
            ShowStory2(GameManager.instance.currentSelectedObject.story3, GameManager.instance.currentSelectedObject.story3Expression);
            showStory3 = false;
        }
        else if (showStory4 && GameManager.instance.currentSelectedObject.story4 != string.Empty)
        {
            ShowStory2(GameManager.instance.currentSelectedObject.story4,GameManager.instance.currentSelectedObject.story4Expression);
            showStory4 = false;
        }
        else
        {
            showStory4 = false;
            showStory3 = false;
            showStory2 = false;
            selectOptionsPanel.SetActive(false);
            story2.SetActive(false);
            mainPanel.SetActive(true);
            if (GameManager.instance.RewardAvailable == 1)
            {

                UIManager.instance.ShowRoomCompletedPopUp();
            }
        }
    }

    /// <summary>
    /// Same press sequence for the generic panel. Unlike the chapter versions, this one hides
    /// storyPanel only in the closing branch, so a press that finishes typing leaves the panel
    /// open.
    /// </summary>
    public void HideStory()
    {
        if (storyText != null && storyText.text != currentStory && currentStory != null)
        {
            storyText.GetComponent<UITextTypeWriter>().SkipTyping();
            storyText.text = currentStory.ToString();
        }
        else if (showStory2 && GameManager.instance.currentSelectedObject.story2 != string.Empty)
        {
            ShowStory(GameManager.instance.currentSelectedObject.story2, GameManager.instance.currentSelectedObject.story2Expression);
            showStory2 = false;
        }
        else if (showStory3 && GameManager.instance.currentSelectedObject.story3 != string.Empty)
        {
            ShowStory(GameManager.instance.currentSelectedObject.story3, GameManager.instance.currentSelectedObject.story3Expression);
            showStory3 = false;
        }
        else if (showStory4 && GameManager.instance.currentSelectedObject.story4 != string.Empty)
        {
            ShowStory(GameManager.instance.currentSelectedObject.story4, GameManager.instance.currentSelectedObject.story4Expression);
            showStory4 = false;
        }
        else
        {
            showStory4 = false;
            showStory3 = false;
            showStory2 = false;
            selectOptionsPanel.SetActive(false);
            storyPanel.SetActive(false);
            mainPanel.SetActive(true);
            if (GameManager.instance.RewardAvailable == 1)
            {

                UIManager.instance.ShowRoomCompletedPopUp();
            }
        }
    }

    /// <summary>
    /// Returns to the main panel unless the room-complete popup is open. It also refreshes deals
    /// and may open the rating prompt.
    /// </summary>
    public void ShowMainPanel()
    {
        if (roomCompletePanel.activeSelf)
        {
            return;
        }
        mainPanel.SetActive(true);
        SpecialDeals.instance.ProcessDeals();
        // The rating scene opens additively when the launch counter equals exactly 3 and the
        // "rated" key for this app version is still 0. A counter above 3 is reset to 0, so it can
        // count up to 3 again.
        if (GameConstants.GameLaunchCounterForRate == 3 && PlayerPrefs.GetInt("rated" + Application.version, 0) == 0)
        {
            SceneManager.LoadScene("RateApp", LoadSceneMode.Additive);
        }
        if (GameConstants.GameLaunchCounterForRate > 3)
        {
            GameConstants.GameLaunchCounterForRate = 0;
        }
        Debug.Log("specialfoodtimer :" + PlayerPrefs.GetInt("specialfoodtimer"));
    }

    // Shows select option panel
    public void ShowSelectOptions()
    {

        // Opens the options panel for the current object. The snapshot for cancelling is taken
        // only at the start of a new selection; highlights are updated after the snapshot, so they
        // show the object's temp option.
        if (selectingNewObject)
        {
            // Sprite and position are read before SetNativeSize, so the snapshot keeps the
            // object's original placement.
            oldSelectedOption = GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().sprite;
            oldSelectedPosition = GameManager.instance.currentSelectedObject.transform.GetComponent<RectTransform>().anchoredPosition;

            GameManager.instance.currentSelectedObject.transform.GetComponent<Image>().SetNativeSize();
            selectingNewObject = false;

            //must put this after getting original position
            UpdateButtonHighlights(GameManager.instance.currentSelectedObject.transform.GetComponent<SceneObject>().tempSelectedOption);
        }
        storyPanel.SetActive(false);
        selectOptionsPanel.SetActive(true);
        mainPanel.SetActive(false);
    }

    /// <summary>
    /// Closing the options panel always returns to the main panel.
    /// </summary>
    public void HideSelectOptions()
    {
        selectOptionsPanel.SetActive(false);
        mainPanel.SetActive(true);
    }

    /// <summary>
    /// Showing the panel also plays the not-enough sound when an AudioManager exists; hiding is
    /// silent.
    /// </summary>
    public void ShowNotEnoughCoins(bool show)
    {
        if (show)
        {
            if (AudioManager.instance != null)
            {
                AudioManager.instance.PlayOneShot(AudioManager.AllSounds.NOTENOUGHCOINSGEMS);
            }
            notEnoughCoinsPanel.SetActive(true);
        }
        else
        {
            notEnoughCoinsPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Ends the tutorial state and shows the info buttons again. It then blocks the start when
    /// every match-3 level is done or no lives remain, and otherwise leaves for the game or the
    /// event panel.
    /// </summary>
    public void StartGame()
    {
        GameConstants.playingEvent = false;
        isShowingTutorial = false;
        // Unlike the guarded calls elsewhere, this call assumes AudioManager.instance exists.
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        for (int i = 0; i < infoPopupButtons.Length; i++)
        {
            infoPopupButtons[i].SetActive(true);
        }
        // Levels past maxNumberOfMatch3Levels show the all-complete panel instead of loading a
        // game.
        if (GameConstants.Level > GameConstants.maxNumberOfMatch3Levels)
        {
            allLevelCompletePanel.SetActive(true);
        }
        else if (GameConstants.lifes < 1)
        {
            notEnoughLivesPanel.SetActive(true);
        }
        else
        {
            mainPanel.SetActive(false);
            notEnoughCoinsPanel.SetActive(false);
            
            // The event overlay's canvas is hidden before leaving, and a ScreenshotNow instance,
            // if present, takes its capture at this point.
            if (EventRewardSystem.instance != null)
            {
                EventRewardSystem.instance.GetComponent<Canvas>().enabled = false;
            }
            if (ScreenshotNow.inst != null)
            {
                ScreenshotNow.inst.CallTakeScreenShot_func();
            }
            // Chapter 100 does not load a scene here; it opens the event system's main panel,
            // which needs EventRewardSystem.instance.
            if (GameManager.instance.thisChapterNum == 100)
            {
                EventRewardSystem.instance.ShowHideMainPanel(true);
            }
            else
            {
                if (GameManager.instance.thisChapterNum != 100)
                {
                    GameConstants.isPlayingEventLevel = 0;
                }
                else
                {
                    GameConstants.isPlayingEventLevel = 1;
                }
                // Started by name, so LoadScene must keep that exact method name.
                StartCoroutine("LoadScene");
            }
        }
    }

    /// <summary>
    /// Shows the loading overlay, then loads "Game" in single mode with activation held back.
    /// Activation is released once progress reaches 0.9, the point where async loading stops while
    /// allowSceneActivation is false.
    /// </summary>
    IEnumerator LoadScene()
    {
        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
        // Waiting one frame gives the additive Loading scene time to create Loading.instance,
        // which the loop below uses on every frame.
        yield return null;
        var asyncOperation = SceneManager.LoadSceneAsync("Game");
        asyncOperation.allowSceneActivation = false;
        Debug.Log("Pro :" + asyncOperation.progress);

        while (!asyncOperation.isDone)
        {
            Loading.instance.UpdateLoading(asyncOperation.progress);
            
            if (asyncOperation.progress >= 0.9f)
            {
                asyncOperation.allowSceneActivation = true;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Maps the chapter number to its level-select scene. Chapters 1–6 load "LevelSelect",
    /// "LevelSelect2" up to "LevelSelect6", and 100 also switches music first; any other number
    /// loads nothing.
    /// </summary>
    public void BackToLevelSelect()
    {
        if (isShowingTutorial)
        {
            return;
        }
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        if (GameManager.instance.thisChapterNum == 1)
        {
            SceneManager.LoadScene("LevelSelect");
        }
        if (GameManager.instance.thisChapterNum == 2)
        {
            SceneManager.LoadScene("LevelSelect2");
        }
        if (GameManager.instance.thisChapterNum == 3)
        {
            SceneManager.LoadScene("LevelSelect3");
        }
        if (GameManager.instance.thisChapterNum == 4)
        {
            SceneManager.LoadScene("LevelSelect4");
        }
        if (GameManager.instance.thisChapterNum == 5)
        {
            SceneManager.LoadScene("LevelSelect5");
        }
        if (GameManager.instance.thisChapterNum == 6)
        {
            SceneManager.LoadScene("LevelSelect6");
        }
        if (GameManager.instance.thisChapterNum == 100)
        {
            AudioManager.instance.PlayMusic(AudioManager.AllMusics.ROOM);
            SceneManager.LoadScene("LevelSelectChristmas");
        }
    }

    /// <summary>
    /// Moves the level by num with no bounds: level 5 with num -1 gives 4. Only the label is
    /// refreshed.
    /// </summary>
    public void ShiftLevel(int num)
    {
        GameConstants.Level += num;
        levelText.text = GameConstants.Level.ToString();

    }

    /// <summary>
    /// The store is loaded additively the first time and afterwards re-shown by enabling its
    /// canvas, so its state carries over between visits.
    /// </summary>
    public void LoadStore()
    {
        if (isShowingTutorial)
        {
            return;
        }
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
       
        if (Store.instance == null)
        {
            SceneManager.LoadScene("Store", LoadSceneMode.Additive);
        }
        else
        {
            Store.instance.GetComponent<Canvas>().enabled = true;
        }
    }

    /// <summary>
    /// At five or more lives, the timer is hidden and the separate full label is shown; below five,
    /// the remaining-time string is shown instead.
    /// </summary>
    public void UpdateLives(string remainingTime)
    {
        if (GameConstants.lifes >= 5)
        {
            livesTimer.text = "FULL";
            livesTimer.gameObject.SetActive(false);
            fullText.SetActive(true);
        }
        else
        {
            livesTimer.text = remainingTime;
            livesTimer.gameObject.SetActive(true);
            fullText.SetActive(false);
        }
    }

    public void UpdateDealsTimer(string timer)
    {
        dealsTimerText.text = timer;
    }

    /// <summary>
    /// Loads the settings scene additively once and afterwards only re-enables its canvas, like
    /// LoadStore.
    /// </summary>
    public void OpenSettings()
    {
        if (isShowingTutorial)
        {
            return;
        }
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON );
        if (Settings.instance == null)
        {
            SceneManager.LoadScene("Settings", LoadSceneMode.Additive);
        }
        else
        {
            Settings.instance.GetComponent<Canvas>().enabled = true;
        }
    }

    /// <summary>
    /// Swaps the main panel for the room-complete popup; ShowMainPanel refuses to run while this
    /// popup stays open.
    /// </summary>
    public void ShowRoomCompletedPopUp()
    {
        mainPanel.SetActive(false);
        roomCompletePanel.SetActive(true);
    }

    /// <summary>
    /// Same chapter-to-scene mapping as BackToLevelSelect, without the tutorial guard or sound.
    /// </summary>
    public void GoToLevelSelectAfterCompletion()
    {
        if (GameManager.instance.thisChapterNum == 1)
        {
            SceneManager.LoadScene("LevelSelect");
        }
        else if (GameManager.instance.thisChapterNum == 2)
        {
            SceneManager.LoadScene("LevelSelect2");
        }
        else if (GameManager.instance.thisChapterNum == 3)
        {
            SceneManager.LoadScene("LevelSelect3");
        }
        else if (GameManager.instance.thisChapterNum == 4)
        {
            SceneManager.LoadScene("LevelSelect4");
        }
        else if (GameManager.instance.thisChapterNum == 5)
        {
            SceneManager.LoadScene("LevelSelect5");
        }
        else if (GameManager.instance.thisChapterNum == 6)
        {
            SceneManager.LoadScene("LevelSelect6");
        }
        else if (GameManager.instance.thisChapterNum == 100)
        {
            SceneManager.LoadScene("LevelSelectChristmas");
        }
    }

    /// <summary>
    /// The first press while the level-end story is still typing only finishes it; the next press
    /// hides the continue button, turns on the new room image and starts the timed reward sequence.
    /// </summary>
    public void ShowRewardScreen()
    {
        if (!levelEndStoryText.GetComponent<UITextTypeWriter>().finishedTyping)
        {
            levelEndStoryText.GetComponent<UITextTypeWriter>().SkipTyping();
        }
        else
        {
            continueButton.gameObject.SetActive(false);
            missingStoryPanel.SetActive(false);
            GameManager.instance.newRoom.enabled = true;
            StartCoroutine(ShowFinalRewards());
        }
    }

    /// <summary>
    /// Timed reveal: particles after 1 s, the reward panel 6 s later, and the final reward screen 8
    /// s after that, 15 s after the start in total. It stops if this component's object is disabled
    /// first.
    /// </summary>
    IEnumerator ShowFinalRewards()
    {
        yield return new WaitForSeconds(1f);
        Instantiate(DontDestroy.instance.beforeAfterParticles , GameManager.instance.newRoom.transform.parent);
        yield return new WaitForSeconds(6f);
        rewardPanel.SetActive(true);
        yield return new WaitForSeconds(3f);
        yield return new WaitForSeconds(5f);
        finalRewardScreen.SetActive(true);
    }
    
    /// <summary>
    /// Logs a claim event, sets the unlock flag tied to the last room of the chapter, grants the
    /// gems and marks the reward as used, so the popup does not open again.
    /// </summary>
    public void ClaimReward()
    {
        if (GameConstants.isPlayingEventLevel != 1)
        {
            // Checks "Story1" to "Story17" against levelToStart and logs the matching event;
            // "Story5" logs "claim_05" and "Story12" logs "claim_012", because the "0" prefix is
            // always added.
            for (int i = 1; i < 18; i++)
            {
                if (GameConstants.levelToStart == "Story" + i)
                {
                    FacebookCombo.logEvent("claim_0" + i, null);
                }
            }
        }
        else
        {
            FacebookCombo.logEvent("Christ_claim" , null);
        }
        // Each chapter's last level sets one unlock flag: level 4 in chapters 1–3, level 5 in
        // chapters 4–6, and level 1 in chapter 100.
        if (GameManager.instance.thisChapterNum == 1 && GameManager.instance.thisLevelNum == 4)
        {
            GameConstants.EvaUnlocked = 1;
        }
        if (GameManager.instance.thisChapterNum == 2 && GameManager.instance.thisLevelNum == 4)
        {
            GameConstants.ThreeUnlocked = 1;
        }
        if (GameManager.instance.thisChapterNum == 3 && GameManager.instance.thisLevelNum == 4)
        {
            GameConstants.FourUnlocked = 1;
        }
        if (GameManager.instance.thisChapterNum == 4 && GameManager.instance.thisLevelNum == 5)
        {
            GameConstants.FiveUnlocked = 1;
        }
        if (GameManager.instance.thisChapterNum == 5 && GameManager.instance.thisLevelNum == 5)
        {
            GameConstants.RachelUnlocked = 1;
        }
        if (GameManager.instance.thisChapterNum == 6 && GameManager.instance.thisLevelNum == 5)
        {
            GameConstants.SevenUnlocked = 1;
        }
        if (GameManager.instance.thisChapterNum == 100 && GameManager.instance.thisLevelNum == 1)
        {
            GameConstants.ChristmasCompleted = 1;
        }
        x2RewardButton.interactable = false;
        GameManager.instance.LevelComplete = 1;
        GameManager.instance.Rewarded = 1;
        // An ad watched at level end doubles the grant to 40 gems and resets the flag; otherwise
        // the grant is 20.
        if (GameConstants.WatchedAdOnLevelEnd == 1)
        {
            GameConstants.Gems += 40;
            GameConstants.WatchedAdOnLevelEnd = 0;
        }
        else
        {
            GameConstants.Gems += 20;
        }
        GameManager.instance.RewardAvailable = 0;
        claimButton.interactable = false;

        // Continue appears only after claiming and then goes to level select through
        // ContinueOnReward.
        continueButton.gameObject.SetActive(true);
        continueButton.interactable = true;
    }

    /// <summary>
    /// Starts the rewarded ad through DontDestroy. The doubling itself is recorded in
    /// GameConstants.WatchedAdOnLevelEnd, which ClaimReward reads; the button locks at once to
    /// prevent a second request.
    /// </summary>
    public void DoubleReward()
    {
        if (GameConstants.isPlayingEventLevel == 1)
        {
            FacebookCombo.logEvent("Christ_reward" , null);
        }
        DontDestroy.instance.showRewardedAdVideoLevelComplete();
        doubleRewardButton.interactable = false;
    }

    public void ContinueOnReward()
    {
        GoToLevelSelectAfterCompletion();        
    }

    /// <summary>
    /// The first open loads the SpecialDeal scene additively. Later opens reset its panels to the
    /// store view, with the three popups hidden, and re-enable its canvas.
    /// </summary>
    public void ShowDeals()
    {
        if (isShowingTutorial)
        {
            return;
        }
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);

        if (specialDeal == null)
        {
            SceneManager.LoadScene("SpecialDeal", LoadSceneMode.Additive);
        }
        else
        {
            specialDeal.GetComponent<SpecialDeal>().storePanel.SetActive(true);
            specialDeal.GetComponent<SpecialDeal>().youReceivedGemsPopup.SetActive(false);
            specialDeal.GetComponent<SpecialDeal>().youPurchasedNoAdsPopup.SetActive(false);
            specialDeal.GetComponent<SpecialDeal>().storewaitPopUp.SetActive(false);
            specialDeal.GetComponent<Canvas>().enabled = true;
        }
    }

    /// <summary>
    /// Jumps to the final reward screen. The typewriter is skipped first for every language except
    /// Arabic.
    /// </summary>
    public void FinishFinalStoryAndShowRewards()
    {
        if (GameConstants.Language != "Arabic")
        {
            finalStoryText.SkipTyping();
        }
        finalRewardScreen.SetActive(true);
    }

    /// <summary>
    /// The counter shows 3 minus the stored AdsRemainingToShow value; a stored 1 shows "2 / 3". At
    /// 3 or more, the Gary variant replaces the normal one.
    /// </summary>
    public void ShowWatchAdPanel(bool show)
    {
        if (isShowingTutorial)
        {
            return;
        }

        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        if (show)
        {
            watchAdPanel.SetActive(true);
            watchAdPanelText.text = (3 - SaveData.instance.GetInt("AdsRemainingToShow", 0)) + " / 3";
            if (SaveData.instance.GetInt("AdsRemainingToShow", 0) < 3)
            {
                watchAdPanelNormal.SetActive(true);
                watchAdPanelGary.SetActive(false);
            }
            else
            {
                watchAdPanelGary.SetActive(true);
                watchAdPanelNormal.SetActive(false);
            }
        }
        else
        {
            watchAdPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Starts the rewarded ad; the result comes back through ShowGemsReceived or
    /// ShowNoAdsAvailable.
    /// </summary>
    public void WatchAd()
    {
        DontDestroy.instance.showRewardedAdVideo();
    }

    /// <summary>
    /// Shows the granted amount and closes the watch-ad panel. The closing call plays a button
    /// sound and does nothing during the tutorial.
    /// </summary>
    public void ShowGemsReceived(int gemsReceived)
    {
        rewardedGemsValueText.text = gemsReceived.ToString();
        gemsReceivedPanel.SetActive(true);
        ShowWatchAdPanel(false);
    }

    public void ShowNoAdsAvailable()
    {
        noAdsAvailablePanel.SetActive(true);
        ShowWatchAdPanel(false);
    }

    /// <summary>
    /// A life costs 90 gems. With 90 or more, the gems are taken and lives rise by one up to the
    /// cap of 5; at 5 lives the gems are still taken and the count does not rise. With fewer gems,
    /// the store opens instead.
    /// </summary>
    public void BuyLife()
    {
        if (GameConstants.Gems >= 90)
        {
            GameConstants.Gems -= 90;
            gemsValueText.text = GameConstants.Gems.ToString();
            if (GameConstants.lifes<5)
            {
                GameConstants.lifes++;
            }
            
            UpdateCoinsBalance();
            notEnoughLivesPanel.SetActive(false);
            lifeBoughtPanel.SetActive(true);
        }
        else
        {
            AudioManager.instance.PlayOneShot(AudioManager.AllSounds.NOTENOUGHCOINSGEMS);
            notEnoughLivesPanel.SetActive(false);
            LoadStore();
        }
    }

    /// <summary>
    /// Toggles the settings pop-out. The Animator is enabled for the clip, and after pop-in it is
    /// disabled 0.3 s later by DisableSettings.
    /// </summary>
    public void SettingsPopInOut()
    {
        if (isShowingTutorial)
        {
            return;
        }
        settingsPopout.GetComponent<Animator>().enabled = true;
        if (!isSettingsPoped)
        {
            settingsPopCloseButton.SetActive(true);
            settingsPopout.Play("SettingsPopout");
            isSettingsPoped = true;
        }
        else
        {
            settingsPopCloseButton.SetActive(false);
            settingsPopout.Play("SettingsPopin");
            isSettingsPoped = false;
            Invoke("DisableSettings", 0.3f);

        }
    }

    void DisableSettings()
    {
        settingsPopout.GetComponent<Animator>().enabled = false;
    }
    
    /// <summary>
    /// Hands the request to LeaderboardManager, which needs its instance present.
    /// </summary>
    public void ShowLeaderboard()
    {
        LeaderboardManager.instance.ShowLeaderboard();
    }


    /// <summary>
    /// Enters screenshot mode. It collects the buttons, hide-marked objects and eligible-but-locked
    /// scene objects, hides them all, slides the bottom panel away and toggles the settings
    /// pop-out.
    /// </summary>
    public void Screenshot()
    {
        allOutlineSceneObjects = new List<SceneObject>();
        allButtons = GameObject.FindObjectsOfType<UnlockButton>();
        allObjToHide = GameObject.FindObjectsOfType<ToHideForScreenshot>();
        allSceneObjects = GameObject.FindObjectsOfType<SceneObject>();
        for (int i = 0; i < allSceneObjects.Length; i++)
        {
            // An outline object is one that can be unlocked but is not yet unlocked; such objects
            // are hidden so the capture shows only finished decor.
            if (allSceneObjects[i].isUnlocked != 1 && allSceneObjects[i].isEligibleToUnlock == 1)
            {
                allOutlineSceneObjects.Add(allSceneObjects[i]);
            }
        }

        ShowHideInitialUnlockButton(false);

        ShowHideAllUnlockButtons(false);
        
        tutorialAnimator.enabled = true;
        tutorialAnimator.Play("HideBottomPanel");

        SettingsPopInOut();
        

        cancelScreenshotButton.SetActive(true);
        screenshotButton.SetActive(true);
    }

    /// <summary>
    /// Uses the first scene flow found, searching in order from Scene5Flow to Scene27Flow, and
    /// toggles its initial buy button; in scenes with none of these types it does nothing.
    /// </summary>
    private void ShowHideInitialUnlockButton(bool show)
    {
        if (FindObjectOfType<Scene5Flow>() != null)
        {
            FindObjectOfType<Scene5Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene6Flow>() != null)
        {
            FindObjectOfType<Scene6Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene7Flow>() != null)
        {
            FindObjectOfType<Scene7Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene8Flow>() != null)
        {
            FindObjectOfType<Scene8Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene9Flow>() != null)
        {
            FindObjectOfType<Scene9Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene10Flow>() != null)
        {
            FindObjectOfType<Scene10Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene11Flow>() != null)
        {
            FindObjectOfType<Scene11Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene12Flow>() != null)
        {
            FindObjectOfType<Scene12Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene13Flow>() != null)
        {
            FindObjectOfType<Scene13Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene14Flow>() != null)
        {
            FindObjectOfType<Scene14Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene15Flow>() != null)
        {
            FindObjectOfType<Scene15Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene16Flow>() != null)
        {
            FindObjectOfType<Scene16Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene17Flow>() != null)
        {
            FindObjectOfType<Scene17Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene18Flow>() != null)
        {
            FindObjectOfType<Scene18Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene19Flow>() != null)
        {
            FindObjectOfType<Scene19Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene20Flow>() != null)
        {
            FindObjectOfType<Scene20Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene21Flow>() != null)
        {
            FindObjectOfType<Scene21Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene22Flow>() != null)
        {
            FindObjectOfType<Scene22Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene23Flow>() != null)
        {
            FindObjectOfType<Scene23Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene24Flow>() != null)
        {
            FindObjectOfType<Scene24Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene25Flow>() != null)
        {
            FindObjectOfType<Scene25Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene26Flow>() != null)
        {
            FindObjectOfType<Scene26Flow>().ShowHideInitialBuyButton(show);
        }
        else if (FindObjectOfType<Scene27Flow>() != null)
        {
            FindObjectOfType<Scene27Flow>().ShowHideInitialBuyButton(show);
        }
    }

    /// <summary>
    /// Leaves screenshot mode by reversing Screenshot. It needs the arrays Screenshot filled, so
    /// calling it first would find allButtons unset.
    /// </summary>
    public void CancelScreenshot()
    {
        ShowHideInitialUnlockButton(true);
        ShowHideAllUnlockButtons(true);
        tutorialAnimator.enabled = true;
        tutorialAnimator.Play("ShowBottomPanel");
        cancelScreenshotButton.SetActive(false);
        screenshotButton.SetActive(false);
        screenshotPanel.SetActive(false);
    }

    /// <summary>
    /// Storage permission is requested when missing, but the capture starts in both cases; the play
    /// button is hidden first so it is not in the image.
    /// </summary>
    public void ClickScreenshot()
    {
        if (!EtceteraAndroid.checkSelfPermission("android.permission.WRITE_EXTERNAL_STORAGE"))
        {
            print("permission not asked!");
            EtceteraAndroid.requestPermissions(new string[] { "android.permission.WRITE_EXTERNAL_STORAGE" }, 575757);
        }
        else
        {
            print("permission asked");
        }
        screenshotButton.SetActive(false);
        StartCoroutine(takeScreenShot());
    }

    public void ShareScreenshot()
    {
        StartCoroutine(SaveAndShare());
    }

    /// <summary>
    /// Waits for the end of the frame, then shares the PNG that takeScreenShot wrote at the same
    /// persistentDataPath location.
    /// </summary>
    IEnumerator SaveAndShare()
    {
        yield return new WaitForEndOfFrame();
        var path = Application.persistentDataPath + "/screenshot.png";
        EtceteraAndroid.shareWithNativeShareIntent("Check out this Home Design Dream game! You'll love it! - http://share.example/game", string.Empty, "Share", path);
    }

    /// <summary>
    /// Without permission, the first call only asks for it and a second call is needed to save.
    /// With permission, it saves saveBytes from the last capture and shows a confirmation for 2 s.
    /// </summary>
    public void SaveToGallery()
    {
        if (NativeGallery.CheckPermission(false) != NativeGallery.Permission.Granted)
        {
            NativeGallery.RequestPermission(false);
        }
        else
        {
            NativeGallery.SaveImageToGallery(saveBytes, "Home Design Dreams", "HDD{0}.png", null);
            screenshotSavedConfirmation.SetActive(true);
            Invoke("HideScreenshotSaved", 2);
        }

        print("Saved to gallery");
    }

    private void HideScreenshotSaved()
    {
        screenshotSavedConfirmation.SetActive(false);
    }


    /// <summary>
    /// Reading pixels is valid only after rendering, hence the wait for the end of frame. The full
    /// screen is copied as RGB24 and PNG-encoded; the bytes are kept for the gallery, written to
    /// disk for sharing, and reloaded for the preview.
    /// </summary>
    public IEnumerator takeScreenShot()
    {
        yield return new WaitForEndOfFrame();
        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0,false);
        tex.Apply();
        var bytes = tex.EncodeToPNG();
        saveBytes = bytes;
        // The capture texture is destroyed once encoded; the preview uses a separate texture made
        // in RetriveImage_func.
        Destroy(tex);
        File.WriteAllBytes(Application.persistentDataPath + "/screenshot.png", bytes);

        screenshotImage.sprite = RetriveImage_func();
        screenshotImage.preserveAspect = true;
        screenshotPanel.SetActive(true);
        print(Application.persistentDataPath);
    }

    /// <summary>
    /// Builds the preview sprite from the saved file. LoadImage resizes the texture to the PNG's
    /// own size, and the pivot is centred.
    /// </summary>
    public Sprite RetriveImage_func()
    {
        string path = Application.persistentDataPath + "/screenshot.png";
        byte[] bytes = File.ReadAllBytes(path);
        // The previous preview's sprite and texture are released before the next is made.
        if (screenshot != null)
        {
            Destroy(screenshotImage.sprite);
            Destroy(screenshot);
        }
        Texture2D tex = new Texture2D(Screen.width, Screen.height);
        screenshot = tex;
        tex.LoadImage(bytes);
        return Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }

    /// <summary>
    /// Applies one visibility to all three collections from Screenshot. The outline list is
    /// null-checked, but the two arrays must already be filled.
    /// </summary>
    private void ShowHideAllUnlockButtons(bool show)
    {
        for (int i = 0; i < allButtons.Length; i++)
        {
            allButtons[i].gameObject.SetActive(show);
        }
        for (int i = 0; i < allObjToHide.Length; i++)
        {
            allObjToHide[i].gameObject.SetActive(show);
        }
        if (allOutlineSceneObjects != null)
        {
            for (int i = 0; i < allOutlineSceneObjects.Count; i++)
            {
                allOutlineSceneObjects[i].gameObject.SetActive(show);
            }
        }
    }
    
}
