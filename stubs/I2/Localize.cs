// Stand-in for the I2 Localization components: Localize writes its term's translation into the Text on
// its GameObject (when the term is set, when enabled, when the language changes); RegisterGlobalParameters
// supplies [PARAM] values while enabled.
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        // The last translation any Localize wrote.
        public static string MainTranslation;

        public string mTerm = string.Empty;

        public string Term
        {
            get { return mTerm; }
            set { SetTerm(value); }
        }

        public void SetTerm(string primary)
        {
            mTerm = primary;
            OnLocalize();
        }

        public void OnEnable()
        {
            OnLocalize();
        }

        // A term missing from the data leaves the text as it is.
        public void OnLocalize()
        {
            string translation;
            if (string.IsNullOrEmpty(mTerm) || !LocalizationManager.TryGetTranslation(mTerm, LocalizationManager.CurrentLanguage, out translation))
            {
                return;
            }
            MainTranslation = translation;
            Text text = GetComponent<Text>();
            if (text != null)
            {
                text.text = translation;
            }
        }
    }

    public class RegisterGlobalParameters : MonoBehaviour
    {
        public virtual void OnEnable()
        {
            if (!LocalizationManager.parameterSources.Contains(this))
            {
                LocalizationManager.parameterSources.Add(this);
            }
        }

        public virtual void OnDisable()
        {
            LocalizationManager.parameterSources.Remove(this);
        }

        // The value of a [ParamName] parameter, or null when this source has none.
        public virtual string GetParameterValue(string ParamName)
        {
            return null;
        }
    }
}
