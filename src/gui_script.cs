/*
 * Runs the match-three scene's UI and flow: pause, quit, restart, win and lose panels, audio
 * toggles and life purchases, with the instance reachable through a static field set in Awake.
 * GameConstants is the shared state that most methods read and write, and values are copied to and
 * from CurrentUser.main to keep coins, lives and boosters in step. Scene changes run in coroutines
 * that add a Loading scene and hold the next scene's activation until its progress reaches 0.9.
 * Completing a level advances either the main or the event level counter before a coin reward is
 * picked by level band, so that order sets which band applies.
 */
using System;
using Prime31;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;
using Yurowm.GameCore;

public class gui_script : MonoBehaviour 
{
	public bool clear_all;
	/// <summary>
	/// Holds the most recently awakened instance; BackToRoom and other scripts reach the panels
	/// through it.
	/// </summary>
	public static gui_script ins;
	public GameObject play_match3_panel;						//level fail/ success panel used in match 3
	public bool levelStart_bool;
	public bool gameOver_bool;
	public int minCoinReward;									//this is the minimum number of coin that can be given on completing each level
	public int maxCoinsReward;									//this is the maximum number of coin that can be given on completing each level
	public int extraMovesBonus_int;								//for buying extra moves
	public int currentMovesLeft_int;							//moves left for current stage in match3 game
	public Text currentCoins_text;								//current coins you have
	public GameObject livesBar;									//Lives panel at the bottom

	public GameObject livesPanel;								// used when you have 0 lives
	public GameObject skipButton;								//skip tutorial button
	public GameObject notificationPanel;						//notification panel activated during story telling in tutorial
	public Text nofiticationText;								//notification text in notification panel
	public Image bg;											//background image sequence is played over this background in story telling in tutorials
	public Image blurredBg;										//blurred out background
	public Material frostedMat;									// the blurring material

	public GameObject quitConfirmation;							//are you sure quit panel
	public GameObject quitConfirmationHeartForever;				//are you sure quit panel when hearts forever is purchased
	public GameObject pausePanel;								//pause panel
	public Transform pauseLayout;								//pause panel layout
	public Text quitPanelLevelnum;								//level number text in the pause panel
	public Text outOfMovesLevelNum;								//level number text in the out of moves panel
	public GameObject sfxOnButton;
	public GameObject sfxOffButton;
	public GameObject musicOnButton;
	public GameObject musicOffButton;

	public GameObject notEnoughLivesPanel;						//panel to activate when clicking on lives and not having enough lives to play
	public RectTransform loseRestartButton;						//button at level lose screen
	public RectTransform loseExitButton;						//button at level lose screen

	public GameObject pauseButton;
	public GameObject notificationPermissionPanel;				//ask for push notif permission panel

	public RectTransform gameWinExitButton;
	public RectTransform gameWinContinueButton;

	public GameObject endMoreGames;
	public GameObject pauseOverlayButton;						// button text for "PAUSE" during game is somewhere you shouldn't press pause
	public GameObject newLevelComingSoon;

	/// <summary>
	/// Event level numbers whose completion makes ActiveEndScreen_func centre the exit button and
	/// move the continue button far off-screen.
	/// </summary>
	int[] exitLevelNumbers = new int[] {547, 551, 555, 559, 563, 567, 571, 575, 579, 583,588,589 };

	#region Unity lifecycle

	private void Awake()
	{
		ins = this;
		// Forces timeScale back to 1 so the scene never starts frozen, before any Start runs.
		Time.timeScale = 1;
		if (ScreenshotNow.inst != null) 
		{
			// When a ScreenshotNow instance exists, its stored image becomes the background
			// sprite.
			bg.sprite = ScreenshotNow.inst.RetriveImage_func();
		}
		print(GameConstants.Language + " ----------------------------------");
		// Maps GameConstants.Language to a fixed index in LocalizationAssistant.main.languages, so
		// that list's order must match these indexes; any unmatched name, including null, falls
		// back to index 0.
		if (GameConstants.Language == "French") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [2]);
		} else if (GameConstants.Language == "Russian") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [1]);
		} else if (GameConstants.Language == "Portuguese") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [3]);
		} else if (GameConstants.Language == "German") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [4]);
		} else if (GameConstants.Language == "Spanish") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [5]);
		} else if (GameConstants.Language == "Indonesian") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [6]);
		} else if (GameConstants.Language == "Italian") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [7]);
		} else if (GameConstants.Language == "Japanese") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [8]);
		} else if (GameConstants.Language == "Arabic") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [9]);
		} else if (GameConstants.Language == "ChineseTraditional") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [10]);
		} else if (GameConstants.Language == "Chinese") {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [11]);
		} else {
			LocalizationAssistant.main.LearnLanguage (LocalizationAssistant.main.languages [0]);
		}
	}
	private void Start()
	{
		Time.timeScale = 1;
		GameConstants.InsideRoom = 0;

		print("level ------------------------------------------------------------------------------------- " + GameConstants.CurrentChristmasLevel);
		// The coin item mirrors GameConstants.Gems; AddMoves and BuyExtraLives copy Gems into it
		// the same way after changing it.
		CurrentUser.main[ItemID.coin] = GameConstants.Gems;
		quitPanelLevelnum.text = "LEVEL " + GameConstants.Level;
		outOfMovesLevelNum.text = "LEVEL " + GameConstants.Level;
		AudioManager.instance.PlayMusic (AudioManager.AllMusics.MATCHTHREE);
		UpdateSfxAndMusicButtons ();

		// On the first run, while the FreshMatchThree flag is unset, booster counts already in
		// CurrentUser.main are copied into GameConstants so the unconditional copy back below
		// keeps them. On later runs GameConstants is the source.
		if (PlayerPrefs.GetInt("FreshMatchThree") != 1) 
		{
			PlayerPrefs.SetInt ("FreshMatchThree", 1);
			if (CurrentUser.main [ItemID.glove] > 0 || CurrentUser.main [ItemID.tornado] > 0 || CurrentUser.main [ItemID.firework] > 0) 
			{
				GameConstants.glove = CurrentUser.main [ItemID.glove];
				GameConstants.tornado = CurrentUser.main [ItemID.tornado];
				GameConstants.fireworks = CurrentUser.main [ItemID.firework];
			}
		}
		CurrentUser.main [ItemID.glove] = GameConstants.glove;
		CurrentUser.main [ItemID.tornado] = GameConstants.tornado;
		CurrentUser.main [ItemID.firework] = GameConstants.fireworks;

		// An interstitial is requested only while the purchasednoads value is 0, which is also its
		// default when absent; the same check guards every later request.
		if(SaveData.instance.GetInt("purchasednoads",0) == 0)
		{
			AdMob.requestInterstitial("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID", "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
		}

		// Every second, after a one-second delay, copies booster counts from CurrentUser.main back
		// into GameConstants so boosters spent in play are kept. The method is found by name, so
		// renaming RefreshBoosters stops it without any error.
		InvokeRepeating("RefreshBoosters",1,1);
	}
	private void RefreshBoosters()
	{
		GameConstants.glove = CurrentUser.main [ItemID.glove];
		GameConstants.tornado = CurrentUser.main [ItemID.tornado];
		GameConstants.fireworks = CurrentUser.main [ItemID.firework];
	}
	public void ShowHidePlayButton(bool show)
	{
		// Shows or hides pauseButton to match the argument.
		if(show){
			pauseButton.SetActive(true);
		}else{
			pauseButton.SetActive(false);
		}
	}
	private void Update () 
	{
		// Each frame the life item is overwritten from GameConstants.lifes and the lives bar is
		// kept active, so a change to lifes made elsewhere shows within one frame. Keys 1, 3 and 2
		// add 10 coins, burn a move, and select the current level's design and start it.
		CurrentUser.main [ItemID.life] = GameConstants.lifes;
		livesBar.SetActive (true); 
		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			CurrentUser.main[ItemID.coin] += 10;
			ItemCounter.refresh();
		}
		if(Input.GetKeyDown(KeyCode.Alpha3))
		{
			SessionInfo.current.BurnMove();
			ItemCounter.refresh();
		}
		if(Input.GetKeyDown(KeyCode.Alpha2))
		{
			LevelAssistant.SelectDesign(GameConstants.Level);
			StartLevelButton.ins.OnClick();
		}
	}
	#endregion
	//----------------------------------------------------------------------------
	public void ShowHidePauseButton(bool show){
		// Inverted: show=true hides pauseOverlayButton and show=false shows it.
		if(show){
			pauseOverlayButton.SetActive(false);
		}else{
			pauseOverlayButton.SetActive(true);
		}
	}
	public  void ShowNotification(string msg)
	{
		nofiticationText.text = msg;
		notificationPanel.SetActive(true);
		AudioManager.instance.PlayOneShot (AudioManager.AllSounds.FIVEMOVESLEFT);
		// HideNotification runs by name 2 seconds later. A second call within that time does not
		// cancel the first Invoke, so the panel can close sooner than 2 seconds after the newer
		// message.
		Invoke ("HideNotification", 2);
	}
	public void ShowNotificationPermission()
	{
		// Shows the permission panel only while the AskedPermission key is absent; the key is
		// written and saved at once, so quitting before answering still counts as asked.
		if(!PlayerPrefs.HasKey("AskedPermission")) 
		{
			notificationPermissionPanel.SetActive(true);
			PlayerPrefs.SetInt ("AskedPermission", 1);
			PlayerPrefs.Save ();
		}
	}
	public void HideNotification()
	{
		notificationPanel.SetActive(false);
	}
	//----------------------------------------------------------------------------
	//-- RESTARTS LEVEL
	public void RestartLevel()
	{
		// Restores full pause panel scale, which YesOnQuit leaves at zero.
		pausePanel.transform.localScale = Vector2.one;
		pauseLayout.localScale = Vector2.one;
		// The saved session is removed even when no reload follows, so with zero lives it is still
		// discarded.
		SessionInfo.RemoveSavedSession();
		// Restarting needs at least one life; with none, notEnoughLivesPanel opens instead, and
		// BuyExtraLives closes it.
		if (GameConstants.lifes > 0) {
			StartCoroutine (LoadScene ());

		} else {
			notEnoughLivesPanel.SetActive (true);
		}
		if(SaveData.instance.GetInt("purchasednoads",0) == 0)
		{
			AdMob.requestInterstitial("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID", "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
		}
	}
	/// <summary>
	/// Adds the Loading scene, waits one frame, then loads Game in single mode with activation held
	/// back. Unity stops async progress at 0.9 while activation is disallowed, so allowing it at
	/// 0.9 lets the load finish; each frame the progress is passed to Loading.instance.
	/// </summary>
	private IEnumerator LoadScene()
	{
		SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
		yield return null;
		AsyncOperation async = SceneManager.LoadSceneAsync("Game");
		async.allowSceneActivation = false;
		Debug.Log("Pro :" + async.progress);

		while (!async.isDone)
		{
			Loading.instance.UpdateLoading(async.progress);
			if(async.progress >= 0.9f)
			{
				async.allowSceneActivation = true;
			}
			yield return null;
		}
	}
	//------------------------------------------------------------------------------
	public void StartLevelNext()
	{
		// Clears Project delegates and the saved session. With Level below maxNumberOfMatch3Levels
		// it reloads through RestartLevel; otherwise it hides all pages, shows newLevelComingSoon
		// and refreshes the level labels.
		Project.ClearDelegates();
		SessionInfo.RemoveSavedSession();

		if (GameConstants.Level < GameConstants.maxNumberOfMatch3Levels) {
			RestartLevel ();
			if(SaveData.instance.GetInt("purchasednoads",0) == 0)
			{
				AdMob.requestInterstitial("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID", "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
			}
		} else {
			UIAssistant.main.HideAll (false);
			newLevelComingSoon.SetActive (true);
			quitPanelLevelnum.text = "LEVEL " + GameConstants.Level;
			outOfMovesLevelNum.text = "LEVEL " + GameConstants.Level;
			if(SaveData.instance.GetInt("purchasednoads",0) == 0)
			{
				AdMob.requestInterstitial("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID", "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
			}
		}
	}
	//------------------------------------------------------------------------------
	public void OkayOnNewLevelsComingSoon()
	{
		// Unloads this scene and loads the scene named by levelToStart in single mode.
		SceneManager.UnloadSceneAsync (gameObject.scene);
		SceneManager.LoadScene (GameConstants.levelToStart);
	}
	//------------------------------------------------------------------------------
	public void ShowQuitConfirmation()
	{
		pausePanel.SetActive(false);
		// A HeartForeverPurchased value of 1 selects the alternate panel. NoOnQuit and YesOnQuit close
		// both.
		if (GameConstants.HeartForeverPurchased == 1) {
			quitConfirmationHeartForever.SetActive(true);
		} else {
			quitConfirmation.SetActive(true);
		}
	}
	//------------------------------------------------------------------------------
	public void YesOnQuit()
	{
		// Moves Dialogue, and a second named object only when Dialogue exists, far off-screen
		// instead of disabling them. Each Find searches the hierarchy again.
		if (GameObject.Find ("Dialogue") != null) {
			GameObject.Find ("Dialogue").transform.position = new Vector2 (10000, 0);
			if (GameObject.Find ("Agnes") != null) {
				GameObject.Find ("Agnes").transform.position = new Vector2 (-20000, 0);
			}
		}
		// Shows the Field page, then fails the session through play_match3_panel_true.
		UIAssistant.main.ShowPage ("Field");
		play_match3_panel_true ();
		Time.timeScale = 1;
		pausePanel.SetActive(true);
		// The pause panel is left active but scaled to zero, which hides it. RestartLevel and
		// ActiveEndScreen_func set it back to scale one.
		pausePanel.transform.localScale = Vector2.zero;
		pauseLayout.localScale = Vector2.one;
		quitConfirmation.SetActive(false);
		quitConfirmationHeartForever.SetActive(false);
	}
	//------------------------------------------------------------------------------
	public void NoOnQuit()
	{
		// Returns to the pause panel and closes both quit variants, whichever was shown.
		pausePanel.SetActive(true);
		quitConfirmation.SetActive(false);
		quitConfirmationHeartForever.SetActive(false);
	}
	//------------------------------------------------------------------------------
	public void play_match3_panel_true()
	{
		// Restores timeScale and refreshes the level labels that the lose panels show.
		Time.timeScale = 1;

		quitPanelLevelnum.text = "LEVEL " + GameConstants.Level;
		outOfMovesLevelNum.text = "LEVEL " + GameConstants.Level;
		// Without a current SessionInfo there is no rule to fail, so the scene is swapped for the
		// levelToStart scene.
		if (SessionInfo.current != null)
		{
			SessionInfo.current.rule.Fail ();
		}
		else
		{
			SceneManager.UnloadSceneAsync (gameObject.scene);
			SceneManager.LoadScene (GameConstants.levelToStart);
		}
	}

	//--------------------------------------------------------------------------

	//-- skip button on success panel
	public void Skip()
	{
		// Started by name, so only StopCoroutine with the same string can stop it.
		StartCoroutine("SkipRoutine");
	}
	//------------------------------------------------------------------------------
	IEnumerator SkipRoutine()
	{
		// Reads SessionInfo.current's event keys, so a current session must exist. The completion
		// and end callbacks run before ClearDelegates is called.
		UserUtils.WriteProfileOnDevice (CurrentUser.main);
		BerryAnalytics.Event("Level Session Complete", SessionInfo.current.SessionEventKeys());
		Project.onLevelComplete();
		Project.onLevelEnd();
		Project.ClearDelegates ();
		SessionInfo.RemoveSavedSession();

		AudioAssistant.Shot ("YouWin");

		SaveData.instance.SetInt ("FirstPass", 1);
		// Waits one frame before hiding all pages and showing YouWin.
		yield return 0;
		UIAssistant.main.HideAll (true);
		UIAssistant.main.ShowPage ("YouWin");
		GameConstants.MiddleOfGame = 0;
	}
	//------------------------------------------------------------------------------
	public void ExitBeforeStarting()
	{
		ExitToRoom ();
	}
	//------------------------------------------------------------------------------
	IEnumerator LoadSceneRoom()
	{
		// Uses the same held-activation loading as LoadScene, but unloads Game first and targets
		// the levelToStart scene.
		SceneManager.UnloadSceneAsync ("Game");
		SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
		yield return null;
		AsyncOperation async = SceneManager.LoadSceneAsync(GameConstants.levelToStart);
		async.allowSceneActivation = false;
		Debug.Log("Pro :" + async.progress);

		while (!async.isDone)
		{
			Loading.instance.UpdateLoading(async.progress);
			if(async.progress >= 0.9f)
			{
				async.allowSceneActivation = true;
			}
			yield return null;
		}
	}
	//------------------------------------------------------------------------------
	public void ExitToRoom()
	{
		// For an event run, scene 0 is loaded at once. The flag is then cleared, and BackToRoom
		// starts in either case.
		if (GameConstants.playingEvent == true) {
			SceneManager.LoadScene (0);
		}
		GameConstants.playingEvent = false;
		print ("should exit to room");
		StartCoroutine("BackToRoom");
	}
	//------------------------------------------------------------------------------
	IEnumerator BackToRoom()
	{
		
		// On low-end devices the Game scene is unloaded and Loading is added first, then one frame
		// passes.
		if (GameConstants.isLowEndDevice ()) {
			SceneManager.UnloadSceneAsync ("Game");
			SceneManager.LoadScene ("Loading", LoadSceneMode.Additive);
			yield return null;
		}

		// For these levelToStart names, visitingAssetBundleRoom is set and AssetBundleGUI selects
		// and starts that room before the scene swap below.
		if (GameConstants.levelToStart == "Story5" ||
		    GameConstants.levelToStart == "Story6" ||
		    GameConstants.levelToStart == "Story7" ||
		    GameConstants.levelToStart == "Story8" ||
		    GameConstants.levelToStart == "Story9" ||
		    GameConstants.levelToStart == "Story10" ||
		    GameConstants.levelToStart == "Story11" ||
		    GameConstants.levelToStart == "Story12" ||
		    GameConstants.levelToStart == "Story13" ||
		    GameConstants.levelToStart == "Story14" ||
		    GameConstants.levelToStart == "Story15" ||
		    GameConstants.levelToStart == "Story16" ||
		    GameConstants.levelToStart == "Story17" ||
		    GameConstants.levelToStart == "Story18" ||
		    GameConstants.levelToStart == "Story19" ||
		    GameConstants.levelToStart == "Story20" ||
		    GameConstants.levelToStart == "Story21" ||
		    GameConstants.levelToStart == "Story22" || GameConstants.levelToStart == "Event01") {
			GameConstants.visitingAssetBundleRoom = true;
			AssetBundleGUI.instance.SelectRoomToDownload (GameConstants.levelToStart);
			AssetBundleGUI.instance.StartRoom ();
		}

		// WaitForSeconds(0) still yields, so the code below runs on a later frame.
		yield return new WaitForSeconds (0);
		gui_script.ins.livesPanel.SetActive (false);
		GameConstants.MiddleOfGame = 0;
		SceneManager.UnloadSceneAsync (gameObject.scene);
		// If levelToStart cannot be loaded as a scene, scene index 0 is loaded instead.
		if (!Application.CanStreamedLevelBeLoaded (GameConstants.levelToStart)) {
			SceneManager.LoadScene (0);
		} else {
			SceneManager.LoadScene (GameConstants.levelToStart);
		}
	}
	//------------------------------------------------------------------------------
	public void ActivateLoseScreen()
	{
		// A failed level spends a life, unless hearts forever was bought.
		if (GameConstants.HeartForeverPurchased != 1 && GameConstants.lifes > 0) {
			GameConstants.lifes--;
		}
		// The lifes > 0 guard keeps the count from going negative. At zero lives the restart
		// button is hidden and the exit button is centred horizontally, keeping its y.
		CurrentUser.main [ItemID.life] = GameConstants.lifes;
		if(CurrentUser.main[ItemID.life] == 0)
		{
			loseRestartButton.gameObject.SetActive(false);
			loseExitButton.anchoredPosition = new Vector2(0,loseExitButton.anchoredPosition.y);
		}
	}
	//------------------------------------------------------------------------------
	//-- GAME SUCCESS PANEL
	//-- IT ACTIVATES THE SUCCESS PANEL/LEVEL COMPLETE PANEL
	public void ActiveEndScreen_func()
	{	
		int coinCount = UnityEngine.Random.Range (minCoinReward, maxCoinsReward);
		
		print ("count left - " + currentMovesLeft_int);

		// Restores full scale to the pause panel and layout, undoing YesOnQuit's zero scale.
		pausePanel.transform.localScale = Vector2.one;
		pauseLayout.localScale = Vector2.one;
		
		//--------------------------------------------------
		//------ FACEBOOK ANALYTICS - Level Complete
		if (GameConstants.isChristmasEventOn != 1) {
			// Both event names are built before the counter increment below, so they name the
			// level just finished.
			FacebookCombo.logEvent ("level_" + GameConstants.Level + "_complete");
		} else {
			FacebookCombo.logEvent ("christ_level_" + GameConstants.CurrentChristmasLevel + "_complete");
		}
		//--------------------------------------------------


		for (int i = 0; i < exitLevelNumbers.Length; i++) {
			// Each entry is checked; the buttons move only during an event play whose
			// CurrentChristmasLevel matches.
			if (GameConstants.isPlayingEventLevel == 1 && GameConstants.CurrentChristmasLevel == exitLevelNumbers [i]) {
				gameWinExitButton.anchoredPosition = new Vector2 (0, gameWinExitButton.anchoredPosition.y);
				gameWinContinueButton.anchoredPosition = new Vector2 (10000, 10000);
			} 
		}
		// Exactly one counter is incremented. The reward band is chosen from the new Level, so
		// finishing level 21 gives Level 22 and the 555 band.
		if (GameConstants.isPlayingEventLevel != 1) {
			GameConstants.Level++;	
		} else {
			GameConstants.CurrentChristmasLevel++;
		}
		ShowMoreGames (4);

		//-- ADD REWARD COINS HERE

		int rewardCoins = 0;
		// Unity's int Random.Range excludes its max, so a band yields min to max-1, e.g. 550 to
		// 619. Each band's range is 5 higher than the one before. A Level outside 0 to
		// maxNumberOfMatch3Levels takes the final else, which draws from the same range as the
		// last band.
		if(GameConstants.Level >= 0 && GameConstants.Level <= 21)
		{
			rewardCoins = UnityEngine.Random.Range(550,620);
		}
		else if(GameConstants.Level >= 22 && GameConstants.Level <= 46)
		{
			rewardCoins = UnityEngine.Random.Range(555,625);
		}
		else if(GameConstants.Level >= 47 && GameConstants.Level <= 81)
		{
			rewardCoins = UnityEngine.Random.Range(560,630);
		}
		else if(GameConstants.Level >= 82 && GameConstants.Level <= 104)
		{
			rewardCoins = UnityEngine.Random.Range(565,635);
		}
		else if(GameConstants.Level >= 105 && GameConstants.Level <= 140)
		{
			rewardCoins = UnityEngine.Random.Range(570,640);
		}
		else if(GameConstants.Level >= 141 && GameConstants.Level <= 173)
		{
			rewardCoins = UnityEngine.Random.Range(575,645);
		}
		else if(GameConstants.Level >= 174 && GameConstants.Level <= 209)
		{
			rewardCoins = UnityEngine.Random.Range(580,650);
		}
		else if(GameConstants.Level >= 210 && GameConstants.Level <= 239)
		{
			rewardCoins = UnityEngine.Random.Range(585,655);
		}
		else if(GameConstants.Level >= 240 && GameConstants.Level <= 272)
		{
			rewardCoins = UnityEngine.Random.Range(590,660);
		}
		else if(GameConstants.Level >= 273 && GameConstants.Level <= 299)
		{
			rewardCoins = UnityEngine.Random.Range(595,665);
		}
		else if(GameConstants.Level >= 300  && GameConstants.Level <= 332)
		{
			rewardCoins = UnityEngine.Random.Range(600,670);
		}
		else if(GameConstants.Level >= 333  && GameConstants.Level <= GameConstants.maxNumberOfMatch3Levels)
		{
			rewardCoins = UnityEngine.Random.Range(605,675);
		}
		else
		{
			rewardCoins = UnityEngine.Random.Range(605,675);
		}

		// Event plays discard the band value and credit 500 to 569 to ChristmasCoins instead; the
		// text shows whichever amount was credited.
		if (GameConstants.isPlayingEventLevel != 1) {
			GameConstants.Coins += rewardCoins;
		} else {
			rewardCoins = UnityEngine.Random.Range(500,570);
			GameConstants.ChristmasCoins += rewardCoins;
		}

		currentCoins_text.text = rewardCoins.ToString();
		SessionInfo.RemoveSavedSession();
	}
	//------------------------------------------------------------------------------
	public void ShowMoreGames(float delay)
	{
		// The more-games panel appears only once Level, already incremented, is above 20, after
		// delay seconds through an Invoke by name.
		if (GameConstants.Level > 20) {
			Invoke ("ShowMoreGamesDelayed", delay); 
		}
	}
	//------------------------------------------------------------------------------
	private void ShowMoreGamesDelayed()
	{
		endMoreGames.SetActive (true);
	}
	//------------------------------------------------------------------------------
	public void AddExtraBonus_func()
	{
		SessionInfo.current.GetMovesCount ();
	}
	//------------------------------------------------------------------------------
	public void AddMoves(int value)
	{
		// A value of 1 adds a move; any other value burns one. Gems then change by 100 times
		// value, so 1 also adds 100 gems and -1 removes 100.
		if (value == 1) 
		{
			SessionInfo.current.AddMove ();
		} 
		else 
		{
			SessionInfo.current.BurnMove ();
		}  
		GameConstants.Gems += 100*value;
		CurrentUser.main [ItemID.coin] = GameConstants.Gems;
		ItemCounter.refresh ();
	}
	//------------------------------------------------------------------------------
	public void Cheat()
	{
		// Adds fixed amounts of several items and sets bestScore to 1 on every design not yet
		// complete, then saves the profile and refreshes the map and counters.
		CurrentUser.main[ItemID.coin] += 10;
		CurrentUser.main[ItemID.pearl] += 10;
		CurrentUser.main[ItemID.life] += 10;
		CurrentUser.main[ItemID.tornado] += 5;
		foreach (var ls in LevelAssistant.main.designs)
		{ 
			CurrentUser.main.UpdateLevelStatistic(ls.number, x =>
				{
					if(!x.complete)
						x.bestScore = 1;
				});
		}
		UserUtils.WriteProfileOnDevice(CurrentUser.main);
		LevelMapDisplayer.RefreshAll();
		ItemCounter.refresh();
	}
	//------------------------------------------------------------------------------
	public void UpdateSfxAndMusicButtons()
	{ 
		// A stored volume at or below 0.05, or a missing key (GetFloat returns 0), shows the off
		// button.
		if (PlayerPrefs.GetFloat ("Music Volume") <= 0.05f) {
			musicOffButton.SetActive (true);
			musicOnButton.SetActive (false);
		} else {
			musicOffButton.SetActive (false);
			musicOnButton.SetActive (true);
		}

		if (PlayerPrefs.GetFloat ("SFX Volume") <= 0.05f) {
			sfxOffButton.SetActive (true);
			sfxOnButton.SetActive (false);
		} else { 
			sfxOffButton.SetActive (false);
			sfxOnButton.SetActive (true);
		}
	}
	//------------------------------------------------------------------------------
	public void ToggleSFX()
	{
		// Flips between 1 and 0, and any other stored value becomes 1. Both AudioManager and
		// AudioAssistant receive the new volume before the buttons are redrawn.
		if (GameConstants.SFXVolume == 1) {
			GameConstants.SFXVolume = 0;
		} else {
			GameConstants.SFXVolume = 1;
		}
		AudioManager.instance.UpdateSFXVolume ();
		AudioAssistant.main.ChangeSFXVolume (GameConstants.SFXVolume);
		UpdateSfxAndMusicButtons ();
	}
	//------------------------------------------------------------------------------
	public void ToggleMusic()
	{
		// Flips music between 1 and 0 the same way; only AudioManager is told.
		if (GameConstants.MusicVolume == 1) {
			GameConstants.MusicVolume = 0;
		} else {
			GameConstants.MusicVolume = 1;
		}	
		AudioManager.instance.UpdateMusicVolume ();
		UpdateSfxAndMusicButtons ();
	}
	//-----------------------------------------------------------------------
	public void BuyExtraLives(){
		// Costs 90 gems; lives are capped at 5, so at 5 lives the gems are still spent. With fewer
		// than 90 gems the Store scene is added over this one.
		if(GameConstants.Gems >= 90){
			GameConstants.Gems -= 90;
			CurrentUser.main [ItemID.coin] = GameConstants.Gems;
			if (GameConstants.lifes < 5) {
				GameConstants.lifes++;
			}
			notEnoughLivesPanel.SetActive (false);
		}else{
			notEnoughLivesPanel.SetActive (false);
			SceneManager.LoadScene ("Store", LoadSceneMode.Additive);
		}
	}
	//-----------------------------------------------------------------------
	public void AcceptNotification()
	{
		// Accepting and declining both only hide the panel; AskedPermission was already saved when
		// it opened.
		notificationPermissionPanel.SetActive (false);
	}
	//-----------------------------------------------------------------------
	public void DeclinePermission()
	{
		notificationPermissionPanel.SetActive (false);
	}
	//-----------------------------------------------------------------------
}
