/*
 * Drives a language picker. Each Select method plays the button sound, stores the language name in
 * GameConstants.Language, switches the I2 localization language when I2 reports having it, then
 * refreshes the buttons. UpdateButtons enables every button and then disables the one matching the
 * stored language, so the current choice can't be picked again. Exit unloads the Language scene,
 * which Settings.SelectLanguage loads additively.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using I2.Loc;

public class SelectLanguage : MonoBehaviour
{
    /// <summary>
    /// Order matters: index 0 English, 1 French, 2 Portuguese, 3 German, 4 Spanish, 5 Indonesian, 6
    /// Italian, 7 Russian, 8 Japanese, 9 Arabic, 10 ChineseTraditional, 11 Chinese, and the stored
    /// language's index must exist in the array.
    /// </summary>
    public Button[] allButtons;

    void Start()
    {
        UpdateButtons();
    }

    void Update()
    {

    }

    public void UpdateButtons()
    {
        // Reset all first so the previously chosen language's button becomes usable again.
        for (int i = 0; i < allButtons.Length; i++)
        {
            allButtons[i].interactable = true;
        }

        // The comparison is exact and case-sensitive; a stored name outside these twelve leaves
        // every button enabled.
        if (GameConstants.Language == "English")
        {
            allButtons[0].interactable = false;
        }
        else if (GameConstants.Language == "French")
        {
            allButtons[1].interactable = false;
        }
        else if (GameConstants.Language == "Portuguese")
        {
            allButtons[2].interactable = false;
        }
        else if (GameConstants.Language == "German")
        {
            allButtons[3].interactable = false;
        }
        else if (GameConstants.Language == "Spanish")
        {
            allButtons[4].interactable = false;
        }
        else if (GameConstants.Language == "Indonesian")
        {
            allButtons[5].interactable = false;
        }
        else if (GameConstants.Language == "Italian")
        {
            allButtons[6].interactable = false;
        }
        else if (GameConstants.Language == "Russian")
        {
            allButtons[7].interactable = false;
        }
        else if (GameConstants.Language == "Japanese")
        {
            allButtons[8].interactable = false;
        }
        else if (GameConstants.Language == "Arabic")
        {
            allButtons[9].interactable = false;
        }
        else if (GameConstants.Language == "ChineseTraditional")
        {
            allButtons[10].interactable = false;
        }
        else if (GameConstants.Language == "Chinese")
        {
            allButtons[11].interactable = false;
        }

        // Logs the stored name after each refresh.
        print(GameConstants.Language);
    }

    public void SelectFrench()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // The stored name is set even when I2 lacks the language, so the buttons follow the choice
        // while the displayed text may stay in the old language.
        GameConstants.Language = "French";
        if (I2.Loc.LocalizationManager.HasLanguage("French", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "French";
        }
        // Refresh after the change so French's button becomes the disabled one.
        UpdateButtons();
    }
    public void SelectEnglish()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Same sequence as SelectFrench, with English tied to button 0.
        GameConstants.Language = "English";
        if (I2.Loc.LocalizationManager.HasLanguage("English", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "English";
        }
        UpdateButtons();
    }
    public void SelectPortuguese()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Portuguese maps to button 2 in UpdateButtons.
        GameConstants.Language = "Portuguese";
        if (I2.Loc.LocalizationManager.HasLanguage("Portuguese", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "Portuguese";
        }
        UpdateButtons();
    }
    public void SelectGerman()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        GameConstants.Language = "German";
        if (I2.Loc.LocalizationManager.HasLanguage("German", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "German";
        }
        UpdateButtons();
    }
    public void SelectSpanish()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        GameConstants.Language = "Spanish";
        if (I2.Loc.LocalizationManager.HasLanguage("Spanish", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "Spanish";
        }
        UpdateButtons();
    }
    public void SelectIndonesian()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        GameConstants.Language = "Indonesian";
        if (I2.Loc.LocalizationManager.HasLanguage("Indonesian", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "Indonesian";
        }
        UpdateButtons();
    }
    public void SelectItalian()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        GameConstants.Language = "Italian";
        if (I2.Loc.LocalizationManager.HasLanguage("Italian", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "Italian";
        }
        UpdateButtons();
    }
    public void SelectRussian()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Russian maps to button 7 in UpdateButtons.
        GameConstants.Language = "Russian";
        if (I2.Loc.LocalizationManager.HasLanguage("Russian", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "Russian";
        }
        UpdateButtons();
    }
    public void SelectJapanese()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        GameConstants.Language = "Japanese";
        if (I2.Loc.LocalizationManager.HasLanguage("Japanese", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "Japanese";
        }
        UpdateButtons();
    }
    public void SelectArabic()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Arabic maps to button 9 in UpdateButtons.
        GameConstants.Language = "Arabic";
        if (I2.Loc.LocalizationManager.HasLanguage("Arabic", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "Arabic";
        }
        UpdateButtons();
    }
    public void SelectTraditionalChinese()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // The GameConstants name has no space while the I2 language name has one, and
        // UpdateButtons matches the spaceless form to button 10.
        GameConstants.Language = "ChineseTraditional";
        if (I2.Loc.LocalizationManager.HasLanguage("Chinese Traditional", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "Chinese Traditional";
        }
        UpdateButtons();
    }
    public void SelectChinese()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Plain Chinese is a separate entry from the traditional one and maps to button 11.
        GameConstants.Language = "Chinese";
        if (I2.Loc.LocalizationManager.HasLanguage("Chinese", true, true, true))
        {
            LocalizationManager.CurrentLanguage = "Chinese";
        }
        UpdateButtons();
    }

    public void Exit()
    {
        AudioManager.instance.PlayOneShot(AudioManager.AllSounds.BUTTON);
        // Removes the additively loaded Language scene and returns at once; the unload finishes
        // asynchronously.
        SceneManager.UnloadSceneAsync("Language");
    }
}
