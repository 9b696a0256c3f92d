using UnityEngine;
using Prime31;

/// <summary>
/// Persistent from the main menu: opens the game service's leaderboards.
/// </summary>
public class LeaderboardManager : MonoBehaviour
{
    public static LeaderboardManager instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowLeaderboard()
    {
        PlayGameServices.showLeaderboards();
    }
}
