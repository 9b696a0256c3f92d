using UnityEngine;

namespace I2.Loc
{
    /// <summary>
    /// Attach me with a button.
    /// Set me up like you want...
    /// </summary>
    public class Example_ChangeLanguage : MonoBehaviour
    {
        #region Public Functions


        //Switch languages...

        public void SetLanguage_English()
        {
            SetLanguage("English");
        }

        public void SetLanguage_French()
        {
            SetLanguage("French");
        }

        public void SetLanguage_Spanish()
        {
            SetLanguage("Spanish");
        }

        public void SetLanguage(string LangName)
        {
            // Names the source does not contain are ignored, and the current language stays.
            if (LocalizationManager.HasLanguage(LangName))
            {
                LocalizationManager.CurrentLanguage = LangName;
            }
        }

        #endregion
    }
}
