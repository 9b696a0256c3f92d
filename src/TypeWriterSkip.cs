/*
 * Skip control for a UITextTypeWriter that hides itself when typing finishes or when Skip forces
 * the text to finish. It also hides half a second after Start if the writer is disabled and
 * disableIfWriterIsOff is set.
 */
using UnityEngine;

public class TypeWriterSkip : MonoBehaviour {
    public UITextTypeWriter writer;
    public bool disableIfWriterIsOff;

    // Use this for initialization
    void Start () {
        Invoke("CheckDelayedWriter", 0.5f);
    }

    void CheckDelayedWriter()
    {
        if(disableIfWriterIsOff && !writer.enabled)
        {
            gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!writer.finishedTyping) return;
        gameObject.SetActive(false);
    }

    public void Skip()
    {
        writer.SkipTyping();
        gameObject.SetActive(false);
    }
}
