using UnityEngine;

/// <summary>
/// The main menu's references used by the event button.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public static MainMenu instance;
    public RectTransform levelSelectSlider;
    public GameObject completeCooperFirstForChristmasEventPanel;

    void Awake()
    {
        instance = this;
    }
}
