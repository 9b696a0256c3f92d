using UnityEngine;

/// <summary>
/// Saved ints and strings, kept in PlayerPrefs under the same keys. Always available: no scene
/// object is needed.
/// </summary>
public class SaveData
{
    public static readonly SaveData instance = new SaveData();

    public int GetInt(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
}
