/*
 * Drives a buy button for a SceneObject. Start shows its cost, tints the button by whether
 * GameConstants.Coins covers it, moves it up one level in the hierarchy, and sets the label to a
 * translation keyed by room and object name. PopInOut toggles the buy panel's animation and closes
 * other open buttons. UnlockMyObject hands the purchase to the object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached with the button gameObject...
/// </summary>
public class UnlockButton : MonoBehaviour
{
    [HideInInspector]
    public SceneObject myObject;
    public Text unlockValueText;
    public Text displayName;
    public Color unlockable, notUnlockable;

    public Animator buyButtonAnim;
    private bool isButtonOut;



    // Use this for initialization
    void Start()
    {
        if (myObject != null)
        {
            unlockValueText.text = myObject.costToUnlock.ToString();
        }

        Image me = GetComponent<Image>();

        // With no object the button counts as unlockable.
        if (myObject != null && GameConstants.Coins < myObject.costToUnlock)
            me.color = notUnlockable;
        else
            me.color = unlockable;



        if (myObject != null)
        {
            // Reparenting to the grandparent happens only when an object is assigned, and since
            // Start runs once the button moves up only one level.
            this.transform.parent = this.transform.parent.parent;
        }


        print("room --------------------------------- " + DontDestroy.instance.GetCurrentRoom() + "/" + displayName);

        // The translation key is "<current room>/<object displayName>"; with no object the label
        // keeps its text.
        string translation = myObject != null ? DontDestroy.instance.Translate(DontDestroy.instance.GetCurrentRoom() + "/" + myObject.displayName) : displayName.text;

        displayName.text = translation;

        if (EventRewardSystem.instance != null)
        {
            Image img = buyButtonAnim.transform.Find("Image").GetComponent<Image>();
            img.sprite = EventRewardSystem.instance.memoryPointsSprite;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void UnlockMyObject()
    {
        myObject.UnlockThisObject();
    }

    public void PopInOut()
    {
        if (!isButtonOut)
        {
            buyButtonAnim.gameObject.SetActive(true);
            buyButtonAnim.Play("popout_buy_button");
            isButtonOut = true;

            AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);


            // Drawing last among siblings keeps the open panel above the other buttons.
            transform.GetComponent<RectTransform>().SetAsLastSibling();

            UnlockButton[] unlockButtons = FindObjectsOfType<UnlockButton>();
            for (int i = 0; i < unlockButtons.Length; i++)
            {
                if (unlockButtons[i] != this && unlockButtons[i].isButtonOut)
                {
                    // isButtonOut is left true so that the PopInOut call takes its else branch and
                    // plays the close animation.
                    unlockButtons[i].isButtonOut = true;
                    unlockButtons[i].PopInOut();
                }
            }
        }
        else
        {
            buyButtonAnim.Play("popin_buy_button");
            isButtonOut = false;

            // The same sound plays on close, so opening one button plays it once more for each
            // other open button.
            AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUYFURNITURE);
        }
    }
}
