using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The room's controller, on the room scene's object that also carries the room's SceneNFlow.
/// Holds the room's numbers and rewards, the piece being styled and its three options, and the
/// room's completion saved per chapter and level.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    // Chapter 1 = rooms 1-4, 2 = 5-8, 3 = 9-12, 4 = 13-17, 5 = 18-22, 6 = 23-27, 100 = the event room.
    public int thisChapterNum;
    public int thisLevelNum;
    public int totalNumOfObjectsToBeUnlocked;
    public GameObject unlockButton;
    public Behaviour newRoom;

    public string levelEndStory;
    public string levelEndRewardStory;
    public int levelEndRewardGems;
    public int levelEndRewardMagicBall;
    public int levelEndRewardHammer;
    public int levelEndRewardBlower;

    [HideInInspector]
    public SceneObject currentSelectedObject;
    [HideInInspector]
    public int totalUnlockedObjects;
    [HideInInspector]
    public string currentOption1, currentOption2, currentOption3;
    [HideInInspector]
    public Vector2 positionOption1, positionOption2, positionOption3;

    public int LevelComplete { get { return GetRoomInt("LevelComplete"); } set { SetRoomInt("LevelComplete", value); } }
    public int Rewarded { get { return GetRoomInt("Rewarded"); } set { SetRoomInt("Rewarded", value); } }
    public int RewardAvailable { get { return GetRoomInt("RewardAvailable"); } set { SetRoomInt("RewardAvailable", value); } }

    int GetRoomInt(string name)
    {
        return SaveData.instance.GetInt(name + "_" + thisChapterNum + "_" + thisLevelNum, 0);
    }

    void SetRoomInt(string name, int value)
    {
        SaveData.instance.SetInt(name + "_" + thisChapterNum + "_" + thisLevelNum, value);
        PlayerPrefs.Save();
    }

    void Awake()
    {
        instance = this;
        // The match-three scene goes back to this room by its scene name.
        GameConstants.levelToStart = gameObject.scene.name;
    }

    /// <summary>
    /// Keeps the three styles offered for the selected piece and shows them on the option buttons.
    /// </summary>
    public void ShowOptionButtons(string option1, string option2, string option3, Vector2 position1, Vector2 position2, Vector2 position3)
    {
        currentOption1 = option1;
        currentOption2 = option2;
        currentOption3 = option3;
        positionOption1 = position1;
        positionOption2 = position2;
        positionOption3 = position3;
        UIManager.instance.optionButton1.GetComponent<Image>().sprite = LoadSprite(option1);
        UIManager.instance.optionButton2.GetComponent<Image>().sprite = LoadSprite(option2);
        UIManager.instance.optionButton3.GetComponent<Image>().sprite = LoadSprite(option3);
    }

    Sprite LoadSprite(string spriteName)
    {
        if (ImagesLibrary.instance == null)
        {
            return Resources.Load<Sprite>(spriteName);
        }
        return ImagesLibrary.instance.GetSpriteByName(spriteName);
    }
}
