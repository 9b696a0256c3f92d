/*
 * Runs the event reward track. Each level in checkpointLevelNums pays the gems in
 * checkpointRewards at the same index, and a PlayerPrefs flag "CollectedEventReward" plus the
 * level number records each payout. Start derives the last completed level, pays a pending reward
 * when a GameManager exists, and sets the progress slider and check marks. While rewardAvailable
 * is true, StartGame, PopOut and Exit return early. StartGame loads Game behind an additive
 * Loading scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Prime31;

public class EventRewardSystem : MonoBehaviour {

    public static EventRewardSystem instance;

    public GameObject mainPanel;
    public string eventName;
    public int startLevelNum;
    public int endLevelNum;
    public int[] checkpointLevelNums;
    public int[] checkpointRewards;
    public Animator[] checkPops;
    public GameObject[] checkMarks;

    /// <summary>
    /// Set in Start to one below GameConstants.CurrentChristmasLevel.
    /// </summary>
    public int lastCompletedLevel;
    /// <summary>
    /// Set by PopLastCompletedLevel and cleared by CollectReward; while true it blocks StartGame,
    /// PopOut and Exit.
    /// </summary>
    bool rewardAvailable;

    public Text winsCountText;
    public Sprite memoryPointsSprite;
    public Slider progressSlider;
    public GameObject darkOverlay, playButton;
    public GameObject[] ui2Checkmarks;
    public GameObject gemsReceivedPop;
    public Text gemsReceivedText;
    Animator lastPopedAnimator;

    public int RewardsCollectedCheckpoint {
        get {
            return SaveData.instance.GetInt("RewardsCollectedCheckpoint" + eventName, 0);
        }
        set {
            SaveData.instance.SetInt("RewardsCollectedCheckpoint" + eventName, value);
            PlayerPrefs.Save();
        }
    }

    void Awake() {
        instance = this;
    }

    // Use this for initialization
    void Start() {
        lastCompletedLevel = GameConstants.CurrentChristmasLevel - 1;
        print("last completed level " + lastCompletedLevel);

        if(lastCompletedLevel >= 589 || LevelSelect.instance != null) {
            playButton.SetActive(false);
        }else {
            playButton.SetActive(true);
        }

        if (darkOverlay != null) {
            darkOverlay.SetActive(false);
        }

        // Both check mark arrays are indexed together, so ui2Checkmarks needs at least as many
        // entries as checkMarks.
        for (int i = 0; i < checkMarks.Length; i++) {
            checkMarks[i].SetActive(false);
            ui2Checkmarks[i].SetActive(false);
        }

        for (int i = 0; i < 12; i++) {
            print(isRewardCollected(i) + " -------------------------------------------");
        }

        // Shows the event level minus the match-3 levels minus one; e.g. 510 with 500 match-3
        // levels shows 9.
        winsCountText.text = (GameConstants.CurrentChristmasLevel - GameConstants.maxNumberOfMatch3Levels - 1).ToString();
        // CollectReward looks up by level number, so for a level that is not a checkpoint it pays
        // nothing but still sets the collected flag and logs a claim.
        if (!isRewardCollected(lastCompletedLevel) && GameManager.instance != null) {                   
            CollectReward(lastCompletedLevel);
        }

        progressSlider.minValue = 0;
        // The slider uses the same scale as the wins count and ends at the event level just before
        // endLevelNum.
        progressSlider.maxValue = endLevelNum - GameConstants.maxNumberOfMatch3Levels - 1;
        progressSlider.value = GameConstants.CurrentChristmasLevel - GameConstants.maxNumberOfMatch3Levels - 1;

        UpdateCheckMarks();
    }

    /// <summary>
    /// A checkpoint not yet collected pops when the last completed level is the one right after
    /// it. Its claim button is enabled, the panel is shown and its reward is collected.
    /// </summary>
    public void PopLastCompletedLevel() {
        rewardAvailable = false;
        for (int i = 0; i < checkpointLevelNums.Length; i++) {
            if (lastCompletedLevel == (checkpointLevelNums[i] + 1) && !isRewardCollected(checkpointLevelNums[i])) {          
                rewardAvailable = true;
                mainPanel.SetActive(true);
                checkPops[i].GetComponentInChildren<Button>().interactable = true;
                checkPops[i].gameObject.SetActive(true);                
                // Because CollectReward runs right away, it sets rewardAvailable back to false and
                // turns every claim button off again before the loop continues.
                CollectReward(checkpointLevelNums[i]);
            }
        }
    }

    public void UpdateCheckMarks() {
        for (int i = 0; i < checkpointLevelNums.Length; i++) {
            if (isRewardCollected(checkpointLevelNums[i])) {
                print(" reward collected " + checkpointLevelNums[i]);
                checkMarks[i].SetActive(true);
                ui2Checkmarks[i].SetActive(true);
            }
        }
    }

    void Update() {
        // Number keys jump the event level to one past a checkpoint. Key 0 uses index 10, key 1
        // uses index 11, and keys 2 to 9 use the same index, so keys 0 and 1 need at least 12
        // checkpoints.
        if (Input.GetKeyDown(KeyCode.Alpha0)) {
            GameConstants.CurrentChristmasLevel = checkpointLevelNums[10] + 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha1)) {
            GameConstants.CurrentChristmasLevel = checkpointLevelNums[11] + 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha2)) {
            GameConstants.CurrentChristmasLevel = checkpointLevelNums[2] + 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha3)) {
            GameConstants.CurrentChristmasLevel = checkpointLevelNums[3] + 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha4)) {
            GameConstants.CurrentChristmasLevel = checkpointLevelNums[4] + 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha5)) {
            GameConstants.CurrentChristmasLevel = checkpointLevelNums[5] + 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha6)) {
            GameConstants.CurrentChristmasLevel = checkpointLevelNums[6] + 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha7)) {
            GameConstants.CurrentChristmasLevel = checkpointLevelNums[7] + 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha8)) {
            GameConstants.CurrentChristmasLevel = checkpointLevelNums[8] + 1;
        }

        if (Input.GetKeyDown(KeyCode.Alpha9)) {
            GameConstants.CurrentChristmasLevel = checkpointLevelNums[9] + 1;
        }
    }

    public void ShowHideMainPanel(bool show) {
        if(show == true) {
            mainPanel.SetActive(true);
        } else {
            mainPanel.SetActive(false);
        }
    }

    public bool isRewardCollected(int rewardNum) {
        print(rewardNum + " =============================");
        // A missing key reads as 0, so a level never paid counts as uncollected.
        if (PlayerPrefs.GetInt("CollectedEventReward" + rewardNum) != 0) {
            return true;
        } else {
            return false;
        }
    }

    public void CollectReward(int rewardNum) {
        
        print("last completed level " + lastCompletedLevel + " " + rewardNum);
        rewardAvailable = false;

        if (darkOverlay != null) {
            darkOverlay.SetActive(false);
        }
        int rewardAmount = 0;
        // Every entry equal to rewardNum pays, so a level listed twice pays once per entry.
        for (int i = 0; i < checkpointLevelNums.Length; i++) {       
            if (checkpointLevelNums[i] == rewardNum) {
                GameConstants.Gems += checkpointRewards[i];
                rewardAmount = checkpointRewards[i];
                mainPanel.SetActive(true);
                gemsReceivedPop.SetActive(true);
                gemsReceivedText.text = rewardAmount.ToString();
            }
        }
        // The analytics name uses rewardNum plus one; e.g. level 505 logs eventreward_claim506.
        FacebookCombo.logEvent("eventreward_claim" + (rewardNum + 1));

        if(UIManager.instance != null)
        UIManager.instance.gemsValueText.text = GameConstants.Gems.ToString();

        for (int i = 0; i < checkpointLevelNums.Length; i++) {
            checkPops[i].GetComponentInChildren<Button>().interactable = false;
        }

        // The flag is written even when no checkpoint matched, which stops Start from paying that
        // level again.
        PlayerPrefs.SetInt("CollectedEventReward" + rewardNum, 1);
        PlayerPrefs.Save();
        UpdateCheckMarks();
    }
    
    public void StartGame() {
        if (rewardAvailable) return;

        GameConstants.isPlayingEventLevel = 1;
        StartCoroutine("LoadScene");
    }

    IEnumerator LoadScene() {

        SceneManager.LoadScene("Loading", LoadSceneMode.Additive);
        yield return null;
        // With activation off, Unity holds async progress at 0.9; activation is allowed there, and
        // Loading gets the progress every frame until the load is done.
        AsyncOperation async = SceneManager.LoadSceneAsync("Game");
        async.allowSceneActivation = false;

        
        Debug.Log("Pro :" + async.progress);
        while (!async.isDone) {

            Loading.instance.UpdateLoading(async.progress);

            if (async.progress >= 0.9f) {
                async.allowSceneActivation = true;
            }

            yield return null;
        }      
    }

    public void PopOut(Animator myAnime)
    {
        if (rewardAvailable) return;

        for (int i = 0; i < checkPops.Length; i++)
        {
            if (checkPops[i] == myAnime)
            {
                // Tapping the same pop twice lowers it again. Tapping another pop raises that one,
                // and the loop lowers any other pop scaled above 1.5.
                if (lastPopedAnimator != myAnime || lastPopedAnimator == null)
                {
                    lastPopedAnimator = myAnime;
                    checkPops[i].gameObject.SetActive(true);
                    checkPops[i].GetComponent<Animator>().Play("eventRewardButtonPop");

                }
                else
                {
                    lastPopedAnimator = null;
                    checkPops[i].gameObject.SetActive(true);
                    checkPops[i].GetComponent<Animator>().Play("eventRewardButtonPopDown");
                }
            }
            else if (checkPops[i].transform.localScale.x > 1.5f)
            {
                checkPops[i].gameObject.SetActive(true);
                checkPops[i].GetComponent<Animator>().Play("eventRewardButtonPopDown");
            }
        }
    }

    public void Exit() {
        if (rewardAvailable) return;

        ShowHideMainPanel(false);
        if (UIManager.instance != null)
            UIManager.instance.ShowMainPanel();
    }

    public void HideGemsReceived() {
        gemsReceivedPop.SetActive(false);
    }
}
