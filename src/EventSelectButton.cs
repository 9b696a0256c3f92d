/*
 * Shows the main menu button for the Christmas event, with its lock state taken from
 * GameConstants.isChristmasEventOn. A value of 1 shows it unlocked, 2 hides it unless the event
 * was completed, and any other value shows it locked. On enable it refreshes the status every five
 * seconds. After one second it plays one-time reveals: the level select slider eases toward x -606
 * for three seconds, and once the event is on, the unlock animation starts a second later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EventSelectButton : MonoBehaviour {
    public string eventName;
    public Sprite lockedImage;
    public Image mainImage;
    public GameObject lockIcon, lockedText, unlockedText;
    bool snap;

    public Animator unlockAnime;

    void OnEnable() {
        // Cancelled in OnDisable, so re-enabling does not stack repeats.
        InvokeRepeating("UpdateStatus", 0, 5);
        Invoke("CheckFirst", 1f);
        if(GameConstants.isChristmasEventOn >= 1) {
            unlockedText.SetActive(true);
            lockedText.SetActive(false);
        }else {
            lockedText.SetActive(true);
            unlockedText.SetActive(false);
        }

        if(GameConstants.isChristmasEventOn == 2 && GameConstants.ChristmasCompleted != 1) {
            gameObject.SetActive(false);
        }
    }

    void OnDisable() {
        CancelInvoke("UpdateStatus");
    }

    void Update() {
        if (snap) {
            // Covers 3 * deltaTime of the remaining distance each frame, about 5% at 60 fps, so
            // the slide slows as it nears -606.
            MainMenu.instance.levelSelectSlider.anchoredPosition = new Vector2(Mathf.Lerp(MainMenu.instance.levelSelectSlider.anchoredPosition.x, -606, 3 * Time.deltaTime), MainMenu.instance.levelSelectSlider.anchoredPosition.y);
        }
    }

    void CheckFirst() {    
        // Each reveal sets its own flag before running, so it happens once; the locked reveal and
        // the unlocked reveal are tracked separately.
        if (GameConstants.isChristmasEventOn == 0 && GameConstants.ShowedChristmasStoryUnlockAnimationBefore != 1) {
            GameConstants.ShowedChristmasStoryUnlockAnimationBefore = 1;
            snap = true;
            StartCoroutine("SnapToEnd");
        }

        if (GameConstants.isChristmasEventOn > 0 && GameConstants.ShowedChristmasStoryUnlockAnimation != 1) {
            Invoke("Unlock", 1f);
            GameConstants.ShowedChristmasStoryUnlockAnimation = 1;
            snap = true;
            StartCoroutine("SnapToEnd");
        }
    }

    IEnumerator SnapToEnd() {
        yield return new WaitForSeconds(3);
        snap = false;
    }

    void Unlock() {
        unlockAnime.enabled = true;
    }

    public void UpdateStatus() {
        // Until the unlock reveal is flagged, the labels keep what OnEnable set.
        if (GameConstants.ShowedChristmasStoryUnlockAnimation != 1) return;
        if (GameConstants.isChristmasEventOn == 2) {
            if (GameConstants.ChristmasCompleted != 1) {
                gameObject.SetActive(false);
            }

            lockIcon.SetActive(false);
            lockedText.SetActive(false);
            unlockedText.SetActive(false);
        } else {

            if (GameConstants.isChristmasEventOn == 1) {
                lockIcon.SetActive(false);
                unlockedText.SetActive(true);
                lockedText.SetActive(false);
            } else {
                mainImage.sprite = lockedImage;
                lockedText.SetActive(true);
                unlockedText.SetActive(false);
                lockIcon.SetActive(true);
            }
        }
    }

    public void StartEvent() {
        if (GameConstants.EvaUnlocked != 1) {
            MainMenu.instance.completeCooperFirstForChristmasEventPanel.SetActive(true);
            return;
        }
        if (GameConstants.isChristmasEventOn >= 1) {
            SceneManager.LoadScene("LevelSelectChristmas");
        }
    }
}
