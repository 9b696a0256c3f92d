/*
 * Keeps the left and right pillow images in step with a main SceneObject and with each side's own
 * SceneObject, and rechecks this every frame from Update. Start caches each image's parent
 * RectTransform, the parent's Image and the image's Button, and UpdateAllDependencies relies on
 * those caches. Each frame, mainPillow.isUnlocked chooses between the outline sprites and the
 * pillow sprites. mainPillow.tempSelectedOption chooses one of three pillow array sets, and each
 * side's tempSelectedOption chooses the index within it. The chosen sprite is loaded from
 * Resources, shown at native size and copied onto the parent Image, and the parent is moved to the
 * matching position.
 */
using UnityEngine;
using UnityEngine.UI;

public class DependencyManagerRoom1 : MonoBehaviour
{
    /// <summary>
    /// Three things on this object are read: its Image's enabled state switches the side images on,
    /// isUnlocked chooses outline or pillow sprites, and tempSelectedOption chooses among the three
    /// pillow array sets.
    /// </summary>
    public SceneObject mainPillow;
    /// <summary>
    /// Resources paths used while mainPillow.isUnlocked is not 1, indexed by
    /// left.tempSelectedOption. Indices 0 to 2 are read, so at least three entries are needed, and
    /// leftCouchOutlinePos must line up with it index for index.
    /// </summary>
    public string[] leftCouchOutlineNames;
    public Vector2[] leftCouchOutlinePos;
    /// <summary>
    /// Only its tempSelectedOption is read here; it is the index into whichever left array set is
    /// active.
    /// </summary>
    public SceneObject left;
    public Image leftPillow;
    /// <summary>
    /// Used when mainPillow.isUnlocked is 1 and mainPillow.tempSelectedOption is 0; the pairs
    /// ending in 1 and 2 serve options 1 and 2. Each names array pairs with the Pos array of the
    /// same suffix and needs indices 0 to 2.
    /// </summary>
    public string[] leftPillowNames;
    public Vector2[] leftPillowPos;
    public string[] leftPillowNames1;
    public Vector2[] leftPillowPos1;
    public string[] leftPillowNames2;
    public Vector2[] leftPillowPos2;
    /// <summary>
    /// Mirror of the left fields, read the same way but indexed by right.tempSelectedOption.
    /// </summary>
    public string[] rightCouchOutlineNames;
    public Vector2[] rightCouchOutlinePos;
    public SceneObject right;
    public Image rightPillow;
    public string[] rightPillowNames;
    public Vector2[] rightPillowPos;
    public string[] rightPillowNames1;
    public Vector2[] rightPillowPos1;
    public string[] rightPillowNames2;
    public Vector2[] rightPillowPos2;

    /// <summary>
    /// The pillow images' parents: their anchoredPosition places each pillow, and their Image shows
    /// a copy of the pillow sprite.
    /// </summary>
    private RectTransform leftParent;
    private RectTransform rightParent;

    private Image leftParentImage;
    private Image rightParentImage;

    private Button leftButton;
    private Button rightButton;

    private void Start()
    {
        // Fills the caches that UpdateAllDependencies reads every frame. Each pillow image needs a
        // parent carrying RectTransform and Image, and needs its own SceneObject and Button
        // components, because GetComponent returns null for a missing one and later calls then
        // fail.
        leftParent = leftPillow.transform.parent.GetComponent<RectTransform>();
        rightParent = rightPillow.transform.parent.GetComponent<RectTransform>();

        leftParentImage = leftParent.GetComponent<Image>();
        rightParentImage = rightParent.GetComponent<Image>();

        // A present unlock button stays active but is moved to world position (10000, 10000).
        if (leftPillow.GetComponent<SceneObject>().unlockButton != null)
            leftPillow.GetComponent<SceneObject>().unlockButton.transform.position = Vector2.one * 10000;
        if (rightPillow.GetComponent<SceneObject>().unlockButton != null)
            rightPillow.GetComponent<SceneObject>().unlockButton.transform.position = Vector2.one * 10000;

        leftButton = leftPillow.GetComponent<Button>();
        rightButton = rightPillow.GetComponent<Button>();
    }

    void Update()
    {
        // The whole pass runs every frame, so Resources.Load and SetNativeSize are called each
        // frame even when no option has changed.
        UpdateAllDependencies();
    }

    public void UpdateAllDependencies()
    {
        // This step only turns the side buttons and images on; nothing in this method turns them
        // off again when the main Image is disabled.
        if (mainPillow.GetComponent<Image>().enabled)
        {
            leftButton.interactable = true;
            rightButton.interactable = true;
            leftPillow.enabled = true;
            rightPillow.enabled = true;
        }
        // Any isUnlocked value other than exactly 1, such as 0 or 2, selects the outline sprites.
        if (mainPillow.isUnlocked != 1)
        {
            // An option outside 0 to 2 matches no branch, so the left sprite, position and parent
            // Image keep whatever the previous frame set.
            if (left.tempSelectedOption == 0)
            {
                leftParent.anchoredPosition = leftCouchOutlinePos[0];
                // If nothing exists at the path, Resources.Load returns null and the image ends up
                // with no sprite.
                leftPillow.sprite = Resources.Load<Sprite>(leftCouchOutlineNames[0]);
                leftPillow.SetNativeSize();

                leftParentImage.sprite = leftPillow.sprite;
                leftParentImage.SetNativeSize();
            }
            if (left.tempSelectedOption == 1)
            {
                leftParent.anchoredPosition = leftCouchOutlinePos[1];
                leftPillow.sprite = Resources.Load<Sprite>(leftCouchOutlineNames[1]);
                leftPillow.SetNativeSize();

                leftParentImage.sprite = leftPillow.sprite;
                leftParentImage.SetNativeSize();
            }
            if (left.tempSelectedOption == 2)
            {
                leftParent.anchoredPosition = leftCouchOutlinePos[2];
                leftPillow.sprite = Resources.Load<Sprite>(leftCouchOutlineNames[2]);
                leftPillow.SetNativeSize();

                leftParentImage.sprite = leftPillow.sprite;
                leftParentImage.SetNativeSize();
            }
        }
        else
        {
            // Example: with mainPillow option 1 and left option 2, the code loads
            // leftPillowNames1[2] and moves the parent to leftPillowPos1[2]. A mainPillow option
            // outside 0 to 2 leaves the left side untouched.
            if (mainPillow.tempSelectedOption == 0)
            {
                if (left.tempSelectedOption == 0)
                {
                    leftPillow.sprite = Resources.Load<Sprite>(leftPillowNames[0]);
                    leftParent.anchoredPosition = leftPillowPos[0];
                }
                if (left.tempSelectedOption == 1)
                {
                    leftPillow.sprite = Resources.Load<Sprite>(leftPillowNames[1]);
                    leftParent.anchoredPosition = leftPillowPos[1];
                }
                if (left.tempSelectedOption == 2)
                {
                    leftPillow.sprite = Resources.Load<Sprite>(leftPillowNames[2]);
                    leftParent.anchoredPosition = leftPillowPos[2];
                }
                // This still runs when left.tempSelectedOption is outside 0 to 2. In that case it
                // only resizes and recopies the sprite that is already set.
                leftPillow.SetNativeSize();

                // After this step the parent Image shows the same sprite as the pillow, each at
                // its own native size.
                leftParentImage.sprite = leftPillow.sprite;
                leftParentImage.SetNativeSize();
            }
            if (mainPillow.tempSelectedOption == 1)
            {
                if (left.tempSelectedOption == 0)
                {
                    leftPillow.sprite = Resources.Load<Sprite>(leftPillowNames1[0]);
                    leftParent.anchoredPosition = leftPillowPos1[0];
                }
                if (left.tempSelectedOption == 1)
                {
                    leftPillow.sprite = Resources.Load<Sprite>(leftPillowNames1[1]);
                    leftParent.anchoredPosition = leftPillowPos1[1];
                }
                if (left.tempSelectedOption == 2)
                {
                    leftPillow.sprite = Resources.Load<Sprite>(leftPillowNames1[2]);
                    leftParent.anchoredPosition = leftPillowPos1[2];
                }
                leftPillow.SetNativeSize();

                leftParentImage.sprite = leftPillow.sprite;
                leftParentImage.SetNativeSize();
            }
            if (mainPillow.tempSelectedOption == 2)
            {
                if (left.tempSelectedOption == 0)
                {
                    leftPillow.sprite = Resources.Load<Sprite>(leftPillowNames2[0]);
                    leftParent.anchoredPosition = leftPillowPos2[0];
                }
                if (left.tempSelectedOption == 1)
                {
                    leftPillow.sprite = Resources.Load<Sprite>(leftPillowNames2[1]);
                    leftParent.anchoredPosition = leftPillowPos2[1];
                }
                if (left.tempSelectedOption == 2)
                {
                    leftPillow.sprite = Resources.Load<Sprite>(leftPillowNames2[2]);
                    leftParent.anchoredPosition = leftPillowPos2[2];
                }
                leftPillow.SetNativeSize();

                leftParentImage.sprite = leftPillow.sprite;
                leftParentImage.SetNativeSize();
            }
        }

        // The right side repeats the left logic with the right arrays and
        // right.tempSelectedOption, still gated by mainPillow's isUnlocked and tempSelectedOption.
        if (mainPillow.isUnlocked != 1)
        {
            // An option outside 0 to 2 leaves the right side as the previous frame left it.
            if (right.tempSelectedOption == 0)
            {
                rightParent.anchoredPosition = rightCouchOutlinePos[0];
                rightPillow.sprite = Resources.Load<Sprite>(rightCouchOutlineNames[0]);
                rightPillow.SetNativeSize();

                rightParentImage.sprite = rightPillow.sprite;
                rightParentImage.SetNativeSize();
            }
            if (right.tempSelectedOption == 1)
            {
                rightParent.anchoredPosition = rightCouchOutlinePos[1];
                rightPillow.sprite = Resources.Load<Sprite>(rightCouchOutlineNames[1]);
                rightPillow.SetNativeSize();

                rightParentImage.sprite = rightPillow.sprite;
                rightParentImage.SetNativeSize();
            }
            if (right.tempSelectedOption == 2)
            {
                rightParent.anchoredPosition = rightCouchOutlinePos[2];
                rightPillow.sprite = Resources.Load<Sprite>(rightCouchOutlineNames[2]);
                rightPillow.SetNativeSize();

                rightParentImage.sprite = rightPillow.sprite;
                rightParentImage.SetNativeSize();
            }
        }
        else
        {
            // Example: with mainPillow option 0 and right option 1, the code loads
            // rightPillowNames[1] and moves the parent to rightPillowPos[1].
            if (mainPillow.tempSelectedOption == 0)
            {
                if (right.tempSelectedOption == 0)
                {
                    rightPillow.sprite = Resources.Load<Sprite>(rightPillowNames[0]);
                    rightParent.anchoredPosition = rightPillowPos[0];
                }
                if (right.tempSelectedOption == 1)
                {
                    rightPillow.sprite = Resources.Load<Sprite>(rightPillowNames[1]);
                    rightParent.anchoredPosition = rightPillowPos[1];
                }
                if (right.tempSelectedOption == 2)
                {
                    rightPillow.sprite = Resources.Load<Sprite>(rightPillowNames[2]);
                    rightParent.anchoredPosition = rightPillowPos[2];
                }
                rightPillow.SetNativeSize();

                rightParentImage.sprite = rightPillow.sprite;
                rightParentImage.SetNativeSize();
            }
            if (mainPillow.tempSelectedOption == 1)
            {
                if (right.tempSelectedOption == 0)
                {
                    rightPillow.sprite = Resources.Load<Sprite>(rightPillowNames1[0]);
                    rightParent.anchoredPosition = rightPillowPos1[0];
                }
                if (right.tempSelectedOption == 1)
                {
                    rightPillow.sprite = Resources.Load<Sprite>(rightPillowNames1[1]);
                    rightParent.anchoredPosition = rightPillowPos1[1];
                }
                if (right.tempSelectedOption == 2)
                {
                    rightPillow.sprite = Resources.Load<Sprite>(rightPillowNames1[2]);
                    rightParent.anchoredPosition = rightPillowPos1[2];
                }
                rightPillow.SetNativeSize();

                rightParentImage.sprite = rightPillow.sprite;
                rightParentImage.SetNativeSize();
            }
            if (mainPillow.tempSelectedOption == 2)
            {
                if (right.tempSelectedOption == 0)
                {
                    rightPillow.sprite = Resources.Load<Sprite>(rightPillowNames2[0]);
                    rightParent.anchoredPosition = rightPillowPos2[0];
                }
                if (right.tempSelectedOption == 1)
                {
                    rightPillow.sprite = Resources.Load<Sprite>(rightPillowNames2[1]);
                    rightParent.anchoredPosition = rightPillowPos2[1];
                }
                if (right.tempSelectedOption == 2)
                {
                    rightPillow.sprite = Resources.Load<Sprite>(rightPillowNames2[2]);
                    rightParent.anchoredPosition = rightPillowPos2[2];
                }
                // This runs for any right option once mainPillow.tempSelectedOption is 2, so an
                // out-of-range right option just recopies the current sprite.
                rightPillow.SetNativeSize();

                rightParentImage.sprite = rightPillow.sprite;
                rightParentImage.SetNativeSize();
            }
        }
    }
}
