// Stand-in for the match-three framework's scene assistants (MonoBehaviourAssistant, UIAssistant,
// AudioAssistant, LocalizationAssistant, BerryAnalytics, LevelMapDisplayer): page objects shown by name,
// sounds and analytics recorded, texts from the game's language data; no board is drawn.
using System;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

namespace Yurowm.GameCore
{
    // The scene's one T, found when first asked for.
    public class MonoBehaviourAssistant<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T instance;

        public static T main
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                return instance;
            }
        }
    }

    public class UIAssistant : MonoBehaviourAssistant<UIAssistant>
    {
        // The page shown (null when all are hidden).
        public string currentPage;
        // Stand-in only: what showing a page runs (the scene builder wires the game's handlers,
        // e.g. "YouWin" -> gui_script.ActiveEndScreen_func, "YouLose" -> gui_script.ActivateLoseScreen).
        public Dictionary<string, Action> pageHandlers = new Dictionary<string, Action>();
        // Stand-in only: the page objects (the scene builder lists them), shown by their names.
        public List<GameObject> pages = new List<GameObject>();

        public void ShowPage(string pageName)
        {
            currentPage = pageName;
            foreach (GameObject page in pages)
            {
                page.SetActive(page.name == pageName);
            }
            Action handler;
            if (pageHandlers.TryGetValue(pageName, out handler) && handler != null)
            {
                handler();
            }
        }

        public void HideAll(bool immediate)
        {
            currentPage = null;
            foreach (GameObject page in pages)
            {
                page.SetActive(false);
            }
        }
    }

    public class AudioAssistant : MonoBehaviourAssistant<AudioAssistant>
    {
        // Stand-in only: the names of the sounds shot, in order.
        public static readonly List<string> shots = new List<string>();
        public float sfxVolume = 1;

        public static void Shot(string clip)
        {
            shots.Add(clip);
        }

        public void ChangeSFXVolume(float volume)
        {
            sfxVolume = volume;
        }
    }

    public class LocalizationAssistant : MonoBehaviourAssistant<LocalizationAssistant>
    {
        // In the order gui_script picks them by index.
        public List<SystemLanguage> languages = new List<SystemLanguage>
        {
            SystemLanguage.English, SystemLanguage.Russian, SystemLanguage.French, SystemLanguage.Portuguese,
            SystemLanguage.German, SystemLanguage.Spanish, SystemLanguage.Indonesian, SystemLanguage.Italian,
            SystemLanguage.Japanese, SystemLanguage.Arabic, SystemLanguage.ChineseTraditional, SystemLanguage.Chinese
        };
        public SystemLanguage language = SystemLanguage.English;

        public void LearnLanguage(SystemLanguage newLanguage)
        {
            language = newLanguage;
        }

        // The text of key in the learned language (the game's language data; empty when missing).
        public string this[string key]
        {
            get
            {
                string text;
                return LocalizationManager.TryGetTranslation(key, language.ToString(), out text) ? text : string.Empty;
            }
        }
    }

    public static class BerryAnalytics
    {
        // Stand-in only: every event, in order, with its arguments.
        public static readonly List<KeyValuePair<string, string[]>> events = new List<KeyValuePair<string, string[]>>();

        public static void Event(string eventName, params string[] args)
        {
            events.Add(new KeyValuePair<string, string[]>(eventName, args));
        }
    }

    public static class LevelMapDisplayer
    {
        // The stand-in has no level map, so there is nothing to redraw.
        public static void RefreshAll()
        {
        }
    }
}
