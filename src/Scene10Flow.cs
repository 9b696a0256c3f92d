using UnityEngine;

/// <summary>
/// Controller for room 10: only the bed's initial buy button, which the screenshot mode hides.
/// </summary>
public class Scene10Flow : MonoBehaviour
{
    public GameObject bedPurchaseButton;

    /// <summary>
    /// Passing true shows the button only while the bed is unbought. Passing false always hides it.
    /// </summary>
    public void ShowHideInitialBuyButton(bool show)
    {
        if (SaveData.instance.GetInt("bedPurchased_room10") != 1 && show)
        {
            bedPurchaseButton.SetActive(true);
        }
        else if (!show)
        {
            bedPurchaseButton.SetActive(false);
        }
    }
}
