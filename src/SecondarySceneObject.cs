/*
 * Shows a companion image tied to a main SceneObject. It stays hidden until the main object is
 * eligible to unlock and its image is showing. Once unlocked, it takes the sprite and parent
 * position for the main object's chosen option.
 */
using UnityEngine;
using UnityEngine.UI;

public class SecondarySceneObject : MonoBehaviour
{
    public SceneObject mainSceneObject;
    Image myImage;
    public string[] objName;
    public Vector2[] objPos;
    RectTransform parentTransform;
    Image mainSceneObjectImage;

    void Awake()
    {
        myImage = GetComponent<Image>();
        // Hidden first, so the image appears only after the checks in UpdateObj or Update pass.
        myImage.enabled = false;
        parentTransform = transform.parent.GetComponent<RectTransform>();
        mainSceneObjectImage = mainSceneObject.GetComponent<Image>();
        UpdateObj();
    }
    void Update()
    {
        // Polled each frame so the image appears as soon as the main object becomes eligible and
        // visible.
        if (mainSceneObject.isEligibleToUnlock == 1 && mainSceneObjectImage.enabled == true)
        {
            myImage.enabled = true;
        }
    }

    public void UpdateObj()
    {
        if (GetComponent<Animator>() != null)
        {
            GetComponent<Animator>().enabled = true;
            GetComponent<Animator>().Play("");
        }
        if (mainSceneObject.isEligibleToUnlock == 1 && mainSceneObjectImage.enabled == true)
        {
            myImage.enabled = true;
            if (mainSceneObject.isUnlocked == 1)
            {
                // tempSelectedOption indexes both objName and objPos, so the two arrays must line
                // up and cover every option.
                int nextSelect = mainSceneObject.tempSelectedOption;
                myImage.sprite = ImagesLibrary.instance.GetSpriteByName(objName[nextSelect]);
                myImage.SetNativeSize();
                parentTransform.anchoredPosition = objPos[nextSelect];
            }
        }
    }

}
