/*
 * Caches the attached InputField's text in CopyText, and CorrectText writes an
 * EasyArabicCore-corrected copy back, so CopyText must run first or the empty cached string is
 * corrected instead.
 */
using UnityEngine;
using UnityEngine.UI;
using EasyAlphabetArabic;

public class Arabic_UGUI_InputField : MonoBehaviour
{
    public Text myText;
    private string text = string.Empty;

    public void CopyText()
    {
        text = GetComponent<InputField>().text;
    }

    public void CorrectText()
    {

        // Line-wrapping correction is used only when a Text is assigned.
        if (myText != null)
        {
            GetComponent<InputField>().text = EasyArabicCore.CorrectWithLineWrapping(this.text, myText, 1);
        }
        else
        {
            GetComponent<InputField>().text = EasyArabicCore.CorrectString(this.text, 1);
        }
    }

}
