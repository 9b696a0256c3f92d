using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Each test starts the game anew, as the player does: a fresh save folder, the player's scene
/// builders, build index 0 loaded. Exceptions that the engine caught in game code fail the test.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string data;
    protected readonly List<string> log = new List<string>();

    protected GameTest()
    {
        data = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Host.Reset(data);
        Host.log = log.Add;
        Prime31.IAP.ResetTestState();
        UnityEngine.Advertisements.Advertisement.adsReady = true;
        Yurowm.GameCore.SessionInfo.current = null;
        Yurowm.GameCore.LevelAssistant.selected = null;
        Yurowm.GameCore.Project.ClearDelegates();
        GameConstants.playingEvent = false;
        Scenes.RegisterAll();
        Load("MainMenu");
    }

    /// <summary>Saved values a player would have before starting (the --data folder's PlayerPrefs).</summary>
    protected void Save(params (string key, int value)[] values)
    {
        foreach (var v in values)
        {
            PlayerPrefs.SetInt(v.key, v.value);
        }
        PlayerPrefs.Save();
    }

    protected void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frames(5);
    }

    protected static GameObject Find(string path)
    {
        GameObject go = Program.Find(path);
        Assert.True(go != null, "no object " + path);
        return go;
    }

    protected static T Get<T>(string path) where T : Component
    {
        return Find(path).GetComponent<T>();
    }

    /// <summary>What a button wired to Component.Method does when pressed, then one frame.</summary>
    protected static void Press<T>(string path, string method, object arg = null) where T : Component
    {
        Host.Invoke(Get<T>(path), method, arg);
        Host.Frame();
    }

    protected static bool Active(string path)
    {
        return Find(path).activeInHierarchy;
    }

    protected static string[] LoadedScenes()
    {
        return Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray();
    }

    public void Dispose()
    {
        string[] errors = log.Where(l => l.StartsWith("Exception")).ToArray();
        try
        {
            Directory.Delete(data, true);
        }
        catch (IOException)
        {
        }
        Assert.True(errors.Length == 0, string.Join("\n", errors));
    }
}
