/*
 * Keeps one screenshot component alive across scene loads. On the P key or a public call it
 * captures the full screen to a fixed PNG in persistent storage, and RetriveImage_func can later
 * load that file back as a sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

using UnityEngine.UI;

public class ScreenshotNow : MonoBehaviour
{

    public static ScreenshotNow inst;

    void Awake()
    {
        // The first instance becomes inst and survives scene loads; any later copy destroys its
        // own GameObject.
        if (inst == null)
        {
            //If I am the first instance, make me the Singleton
            inst = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            //If a Singleton already exists and you find
            //another reference in scene, destroy it!
            Destroy(gameObject);
        }
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            CallTakeScreenShot_func();
        }
    }

    public void CallTakeScreenShot_func()
    {
        StartCoroutine(takeScreenShot());
    }

    public IEnumerator takeScreenShot()
    {
        // ReadPixels needs the finished frame, so the capture waits until rendering for this frame
        // is done.
        yield return new WaitForEndOfFrame();

        Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);

        tex.Apply();

        byte[] bytes = tex.EncodeToPNG();

        Destroy(tex);

        // Each capture overwrites the same file that RetriveImage_func reads.
        File.WriteAllBytes(Application.persistentDataPath + "/screenshot_no_0.png", bytes);

        // After saving, the EventRewardSystem canvas is re-enabled if that object exists.
        if (EventRewardSystem.instance != null)
        {
            EventRewardSystem.instance.GetComponent<Canvas>().enabled = true;
        }
    }

    public Sprite RetriveImage_func()
    {
        string path = Application.persistentDataPath + "/screenshot_no_0.png";
        byte[] bytes = File.ReadAllBytes(path);
        // LoadImage resizes the texture to the stored image, so the screen-size arguments only set
        // its starting size.
        Texture2D tex = new Texture2D(Screen.width, Screen.height);
        tex.LoadImage(bytes);

        return Sprite.Create(tex,
        new Rect(0, 0, tex.width, tex.height),
        new Vector2(0.5f, 0.5f));
    }

}
