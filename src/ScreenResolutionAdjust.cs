/*
 * Reads the screen size once when the object starts and logs the width-to-height ratio; nothing
 * runs per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenResolutionAdjust : MonoBehaviour
{
    float width;
    float height;
    
    void Start ()
    {
        width = Screen.width;
        height = Screen.height;
        float ratio = width / height;
        print("aspect ration : " + ratio);
        
    }
	void Update ()
    {
		
	}
}
