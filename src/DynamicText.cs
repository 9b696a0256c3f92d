/*
 * Sets a UI text to the localized string for keyId when the component wakes, unless the
 * localization manager has an Arabic language. Translate looks up any other key the same way.
 */
using UnityEngine;
using I2.Loc;
using UnityEngine.UI;
using Prime31.ZestKit;

public class DynamicText : MonoBehaviour {

    public Text name;
    public string keyId;

    [HideInInspector]
    public string translatedText;

	int counter;

    void Awake() {
        if (LocalizationManager.HasLanguage("Arabic")) return;

        string translation = LocalizationManager.GetTranslation(keyId);

        print(translation);

        name.text = translation;
    }

    public string Translate(string key) {
        string translation = LocalizationManager.GetTranslation(key);
        
        print(key + " " + translation);

        return translation;
    }
}
