/*
 * Reveals a UI Text one character every 0.05 seconds. Start captures the text, clears it and runs
 * the PlayText coroutine, which sets finishedTyping when done. For Arabic it only right-aligns the
 * text and disables itself. On low-end devices it leaves the text as it is and marks typing
 * finished. SkipTyping and ForceSkip stop the coroutine and restore the whole text, so callers can
 * poll finishedTyping.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using EasyAlphabetArabic;
public class UITextTypeWriter : MonoBehaviour
{
    Text txt;
    string story;
    [HideInInspector]
    public bool finishedTyping;
    [HideInInspector]
    public bool skipByDefault;
    private string storyInitial;
    char[] charArray;
    private TextAnchor originalAnchor;
    private bool originalAnchorRecorded;
    private bool isArabic;


    void Awake()
    {
    }
    // Use this for initialization
    public void Start()
    {
        //Typing motion....
        print("current language " + GameConstants.Language);

        if (GameConstants.Language == "Arabic")
        {
            //Check if the language is Arabic...
            //Disable this script and display text only...
            txt = this.GetComponent<Text>();

            // The first alignment is recorded once, so later Start calls don't save an already
            // changed alignment.
            if (!originalAnchorRecorded)
            {
                originalAnchor = txt.alignment;
                originalAnchorRecorded = true;
            }

            finishedTyping = true;
            txt.alignment = TextAnchor.MiddleRight;
            this.enabled = false;
            return;
        }
        if (GameConstants.isLowEndDevice())
        {
            //If low-end device, skip typing...
            SkipTyping();
            return;
        }


        // With skipByDefault the text stays as authored and finishedTyping keeps its current
        // value.
        if (skipByDefault)
        {
            //Skip typing...
            return;
        }

        txt = this.GetComponent<Text>();
        if (!originalAnchorRecorded)
        {
            originalAnchor = txt.alignment;
            originalAnchorRecorded = true;
        }
        story = txt.text;

        if (GameConstants.Language != "Arabic")
            txt.alignment = originalAnchor;

        txt.text = string.Empty;
        finishedTyping = false;
        print(gameObject.transform.parent.parent.name);

        // It is started by name so that StopCoroutine("PlayText") in SkipTyping and ForceSkip can
        // stop it.
        StartCoroutine("PlayText");
    }

    void ShowArabic()
    {
        GetComponent<Text>().alignment = TextAnchor.UpperRight;
        isArabic = true;
        print("story : "+story);
        this.txt.text = EasyAlphabetArabic.EasyArabicCore.CorrectWithLineWrapping(this.story, this.txt, 1);
    }

    public string Reverse(string s)
    {
        char[] charArray = s.ToCharArray();
        Array.Reverse(charArray);
        return new string(charArray);
    }
    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator PlayText()
    {

        foreach (char c in story)
        {
            txt.text += c;
            yield return new WaitForSeconds(0.05f);
        }

        finishedTyping = true;
    }

    public void SkipTyping()
    {
        StopCoroutine("PlayText");
        if (txt != null)
        {
            txt.text = story;
        }
        finishedTyping = true;
    }

    public void ForceSkip()
    {
        StopCoroutine("PlayText");
        // It fetches the Text itself because Start may have returned before assigning txt.
        txt = this.GetComponent<Text>();
        txt.text = story;
        finishedTyping = true;
    }
}
