/*
 * Shows one event level button. It turns the inspector level number into a global one by adding
 * the match-3 level count. It then reads PlayerPrefs keyed by event name plus level to show the
 * level as complete, playable or locked. A level is playable when the level before it is complete
 * or it is unlocked by default.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventButton : MonoBehaviour {

    public int levelNum;
    public Text levelNumText, levelStatus;
    public GameObject lockedImage;
    public bool unlockedByDefault;
    bool levelComplete;

	// Use this for initialization
	void Start () {
        levelNumText.text = "Level " + levelNum;
        // From here on levelNum is global; e.g. with 500 match-3 levels, level 3 becomes 503 and
        // its predecessor key uses 502.
        levelNum = GameConstants.maxNumberOfMatch3Levels + levelNum;

        if (unlockedByDefault) {
            levelStatus.text = "Play";
            lockedImage.SetActive(false);
            GetComponent<Button>().interactable = true;
        }
        print("completed level -- " + GameConstants.Level + " " + PlayerPrefs.GetInt(EventsManager.instance.eventName + 371));
        if (PlayerPrefs.GetInt(EventsManager.instance.eventName + levelNum) == 1) {
            levelComplete = true;
            GetComponent<Button>().interactable = true;
            levelStatus.text = "Complete!";
            lockedImage.SetActive(false);
        } else if (PlayerPrefs.GetInt(EventsManager.instance.eventName + (levelNum - 1)) == 1 || unlockedByDefault) {
            GetComponent<Button>().interactable = true;
            levelStatus.text = "Play";
            lockedImage.SetActive(false);
        } else {
            GetComponent<Button>().interactable = false;
            levelStatus.text = "Locked";
            lockedImage.SetActive(true);
        }
	}

    void Update() {
      
    }

    public void StartLevel() {
        // Completed levels stay clickable but do not start again.
        if (!levelComplete) {
            EventsManager.instance.StartEventLevel(levelNum);
        }
    }

}
