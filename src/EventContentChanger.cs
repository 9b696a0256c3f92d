/*
 * Fills the event balance panel with the memory points sprite, the event level counted past the
 * match-3 levels, and the event coins, but only while an EventRewardSystem instance exists. Awake
 * publishes the static instance so other code can refresh it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EventContentChanger : MonoBehaviour {

    public static EventContentChanger instance;
    public Image memoryPoints;
    public Sprite memoryPointsSprite;
    public Text levelNum;
    public Text coinsValueText;

    void Awake() {
        instance = this;        
    }

	// Use this for initialization
	void Start () {
        UpdateBalance();
	}

    public void UpdateBalance() {
        if (EventRewardSystem.instance != null) {
            memoryPoints.sprite = memoryPointsSprite;
            levelNum.text = (GameConstants.CurrentChristmasLevel - GameConstants.maxNumberOfMatch3Levels).ToString();
            coinsValueText.text = GameConstants.ChristmasCoins.ToString();
        }
    }
}
