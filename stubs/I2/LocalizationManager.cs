// Stand-in for the I2 Localization package: languages and terms read from the game's language data
// file (Languages.csv beside the program), the current language (kept in PlayerPrefs), and
// translations with [PARAM] global parameters filled from active RegisterGlobalParameters components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string LanguageKey = "I2Loc.CurrentLanguage";
        static List<string> languages;
        static Dictionary<string, string[]> terms;
        internal static readonly List<RegisterGlobalParameters> parameterSources = new List<RegisterGlobalParameters>();

        public static string CurrentLanguage
        {
            get
            {
                Load();
                string saved = PlayerPrefs.GetString(LanguageKey, string.Empty);
                // With no saved language, this stub takes the first CSV column; I2 first tries to
                // match the device's system language.
                return languages.Contains(saved) ? saved : (languages.Count > 0 ? languages[0] : string.Empty);
            }
            set
            {
                Load();
                if (!languages.Contains(value) || value == CurrentLanguage)
                {
                    return;
                }
                PlayerPrefs.SetString(LanguageKey, value);
                PlayerPrefs.Save();
                foreach (Localize localize in UnityEngine.Object.FindObjectsOfType<Localize>())
                {
                    localize.OnLocalize();
                }
            }
        }

        /// <summary>
        /// This stub ignores all three flags and matches only the exact name; in I2,
        /// allowDiscartingRegion also matches a language that differs only by region.
        /// </summary>
        public static bool HasLanguage(string language, bool allowDiscartingRegion = true, bool initialize = true, bool skipDisabled = true)
        {
            Load();
            return languages.Contains(language);
        }

        public static string GetTranslation(string term)
        {
            string translation;
            return TryGetTranslation(term, CurrentLanguage, out translation) ? translation : string.Empty;
        }

        // An empty cell falls back to the first language's text.
        internal static bool TryGetTranslation(string term, string language, out string translation)
        {
            Load();
            translation = null;
            string[] row;
            if (term == null || !terms.TryGetValue(term, out row))
            {
                return false;
            }
            int column = languages.IndexOf(language);
            translation = column >= 0 && column < row.Length ? row[column] : string.Empty;
            if (string.IsNullOrEmpty(translation) && row.Length > 0)
            {
                translation = row[0];
            }
            translation = ApplyParameters(translation);
            return true;
        }

        static string ApplyParameters(string text)
        {
            int start = text.IndexOf('[');
            while (start >= 0)
            {
                int end = text.IndexOf(']', start + 1);
                if (end < 0)
                {
                    break;
                }
                string value = null;
                string name = text.Substring(start + 1, end - start - 1);
                foreach (RegisterGlobalParameters source in parameterSources)
                {
                    value = source != null ? source.GetParameterValue(name) : null;
                    if (value != null)
                    {
                        break;
                    }
                }
                if (value != null)
                {
                    text = text.Substring(0, start) + value + text.Substring(end + 1);
                    end = start + value.Length - 1;
                }
                start = text.IndexOf('[', end + 1);
            }
            return text;
        }

        static void Load()
        {
            if (terms != null)
            {
                return;
            }
            languages = new List<string>();
            terms = new Dictionary<string, string[]>();
            string path = Path.Combine(AppContext.BaseDirectory, "Languages.csv");
            if (!File.Exists(path))
            {
                Debug.LogError("Language data file not found: " + path);
                return;
            }
            List<List<string>> rows = ParseCsv(File.ReadAllText(path));
            if (rows.Count == 0)
            {
                return;
            }
            languages.AddRange(rows[0].GetRange(1, rows[0].Count - 1));
            for (int i = 1; i < rows.Count; i++)
            {
                if (rows[i].Count > 1 && rows[i][0].Length > 0)
                {
                    terms[rows[i][0]] = rows[i].GetRange(1, rows[i].Count - 1).ToArray();
                }
            }
        }

        // RFC 4180: fields split by commas, quoted fields may hold commas, "" and line breaks.
        static List<List<string>> ParseCsv(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    row.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\n' || c == '\r')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
                    {
                        i++;
                    }
                    row.Add(field.ToString());
                    field.Clear();
                    rows.Add(row);
                    row = new List<string>();
                }
                else
                {
                    field.Append(c);
                }
            }
            if (field.Length > 0 || row.Count > 0)
            {
                row.Add(field.ToString());
                rows.Add(row);
            }
            return rows;
        }
    }
}
