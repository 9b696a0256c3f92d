using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    /// <summary>
    /// Switches to Spanish when available and puts the translation of "Color/Intro1" into name.
    /// </summary>
    public class CallbackNotification : MonoBehaviour
    {
        public Text name;

        private int counter = 0;

        void Awake()
        {
            // prevents the script from breaking if the MainTranslation is not assigned
            if (string.IsNullOrEmpty(Localize.MainTranslation))
            {
                return;
            }

            // switch to Spanish if that language is available
            if (LocalizationManager.HasLanguage("Spanish"))
            {
                // If Spanish is missing, the current language stays. The lookup below then uses
                // that language.
                LocalizationManager.CurrentLanguage = "Spanish";
            }

            // The lookup runs after the switch, so it returns text in the newly chosen language.
            string s = LocalizationManager.GetTranslation("Color/Intro1");
            print(s);
            name.text = s;
        }
        /// <summary>
        /// Repeats the Spanish switch without touching the name text.
        /// </summary>
        public void OnModifyLocalization()
        {
            // prevents the script from breaking if the MainTranslation is not assigned
            if (string.IsNullOrEmpty(Localize.MainTranslation))
            {
                return;
            }

            // switch to Spanish if that language is available
            if (LocalizationManager.HasLanguage("Spanish"))
            {
                LocalizationManager.CurrentLanguage = "Spanish";
            }
        }
       
        
    }
}
