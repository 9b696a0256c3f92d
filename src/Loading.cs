using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The loading screen of the additive "Loading" scene; shows the progress of the scene being loaded.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading instance;
    public Slider progressSlider;
    public Text progressText;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// progress runs from 0 to 0.9 while activation is held back, so it is shown against 0.9.
    /// </summary>
    public void UpdateLoading(float progress)
    {
        float shown = progress >= 0.9f ? 1 : progress / 0.9f;
        if (progressSlider != null)
        {
            progressSlider.value = shown;
        }
        if (progressText != null)
        {
            progressText.text = (int)(shown * 100) + "%";
        }
    }
}
