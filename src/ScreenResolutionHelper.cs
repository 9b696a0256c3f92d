/*
 * Picks a layout once at startup from the screen's width-to-height ratio. It sets one uniform
 * scale on bg and before, and shows either the normal or the ipad variant of the wall, ceiling and
 * floor objects, in both their plain and Game copies. The ratio falls into three bands: at least
 * 2, from 1.4 up to 2, and below 1.4, each with its own default scale. Inspector fields can
 * replace a band's default scale, with zero meaning no override.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenResolutionHelper : MonoBehaviour
{
    float width;
    float height;
    /// <summary>
    /// Only read in the below-1.4 band, where it is checked last and so forces a scale of one over
    /// customScaleIpad.
    /// </summary>
    public bool scaleToOne;
    public float customScaleIpad;
    public float customScaleIphone;
    public float customScaleNormalPhone;
    /// <summary>
    /// Makes the 1.4 to 2 band use the normal variants and a phone-style scale, with its own 0.82
    /// default, instead of scale one and the ipad variants.
    /// </summary>
    public bool considerNormalAsIphoneX;

    public GameObject bg;
    public GameObject before;
    public GameObject ipadCrappyWallCeilingFloor;
    public GameObject normalCrappyWallCeilingFloor;
    public GameObject ipadCrappyWallCeilingFloorGame;
    public GameObject normalCrappyWallCeilingFloorGame;


    void Start()
    {
        width = Screen.width;
        height = Screen.height;
        // A zero height with a nonzero width gives infinity, which takes the first band; zero by
        // zero gives NaN, which fails all three tests below, so nothing is changed.
        float ratio = width / height;

        // For example 2436 by 1125 gives about 2.17 and lands here, with scale 0.8 unless
        // customScaleIphone is nonzero.
        if (ratio >= 2)
        {
            bg.transform.localScale = Vector2.one * 0.8f;
            before.transform.localScale = Vector2.one * 0.8f;
            if (customScaleIphone != 0)
            {
                bg.transform.localScale = Vector2.one * customScaleIphone;
                before.transform.localScale = Vector2.one * customScaleIphone;
            }

            normalCrappyWallCeilingFloor.SetActive(true);
            ipadCrappyWallCeilingFloor.SetActive(false);

            normalCrappyWallCeilingFloorGame.SetActive(true);
            ipadCrappyWallCeilingFloorGame.SetActive(false);
        }
        else if (ratio < 2 && ratio >= 1.4f)
        {
            bg.transform.localScale = Vector2.one;
            before.transform.localScale = Vector2.one;
            normalCrappyWallCeilingFloor.SetActive(false);
            ipadCrappyWallCeilingFloor.SetActive(true);

            normalCrappyWallCeilingFloorGame.SetActive(false);
            ipadCrappyWallCeilingFloorGame.SetActive(true);

            if (considerNormalAsIphoneX)
            {
                bg.transform.localScale = Vector2.one * 0.82f;
                before.transform.localScale = Vector2.one * 0.82f;

                if (customScaleIphone != 0)
                {
                    bg.transform.localScale = Vector2.one * customScaleIphone;
                    before.transform.localScale = Vector2.one * customScaleIphone;
                }

                // Checked after customScaleIphone, so when both are nonzero this value wins.
                if (customScaleNormalPhone != 0)
                {
                    bg.transform.localScale = Vector2.one * customScaleNormalPhone;
                    before.transform.localScale = Vector2.one * customScaleNormalPhone;
                }

                normalCrappyWallCeilingFloor.SetActive(true);
                ipadCrappyWallCeilingFloor.SetActive(false);

                normalCrappyWallCeilingFloorGame.SetActive(true);
                ipadCrappyWallCeilingFloorGame.SetActive(false);
            }
        }
        else if (ratio < 1.4f)
        {
            bg.transform.localScale = Vector2.one * 0.95f;
            before.transform.localScale = Vector2.one * 0.95f;

            if (customScaleIpad != 0)
            {
                bg.transform.localScale = Vector2.one * customScaleIpad;
                before.transform.localScale = Vector2.one * customScaleIpad;
            }

            if (scaleToOne)
            {
                bg.transform.localScale = Vector2.one;
                before.transform.localScale = Vector2.one;
            }

            normalCrappyWallCeilingFloor.SetActive(false);
            ipadCrappyWallCeilingFloor.SetActive(true);

            normalCrappyWallCeilingFloorGame.SetActive(false);
            ipadCrappyWallCeilingFloorGame.SetActive(true);

        }
    }
    void Update()
    {
    }
}
