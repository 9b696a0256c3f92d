/*
 * Rotates through a list of promoted games, moving one step each time this component starts, and
 * opens the current entry's Android link on request. The position is kept in PlayerPrefs under
 * "endMoreGames", so it survives restarts.
 */
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class EndMoreGames : MonoBehaviour {

    public MoreGamesInfo[] allGamesInfo;
    public Image gameIcon;

    public int Counter {
        get {
            return PlayerPrefs.GetInt("endMoreGames", 0);
        }
        set {
            PlayerPrefs.SetInt("endMoreGames", value);
            PlayerPrefs.Save();
        }
    }
	
	void Start () {
        Counter++;

        // Wraps to the first entry after the last; e.g. with 3 games, a stored 2 becomes 3 and
        // resets to 0.
        if (Counter >= allGamesInfo.Length) {
            Counter = 0;
        }

        gameIcon.sprite = allGamesInfo[Counter].gameIcon;
	}
	
	void Update () {
	
	}

    public void OpenGame() {
        Application.OpenURL(allGamesInfo[Counter].gameUrlAndroid);
    }

}

[System.Serializable]
public class MoreGamesInfo {
    public Sprite gameIcon;
    public string gameUrlAndroid;
    public string gameUrliOS;
    public string gameUrlAmazon;
}
