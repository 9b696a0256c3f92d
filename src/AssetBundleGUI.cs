using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The room bundles (Story5-Story22, Event01) and which one is selected; persistent from the main menu.
/// An info with no url gets baseUrl + "/" + name (baseUrl: a local folder or a server on this machine).
/// </summary>
public class AssetBundleGUI : MonoBehaviour
{
    public static AssetBundleGUI instance;

    public string baseUrl = "";
    public List<AssetBundleInfo> assetBundles = new List<AssetBundleInfo>();
    public string curRoomToDownload;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        foreach (AssetBundleInfo info in assetBundles)
        {
            if (string.IsNullOrEmpty(info.url))
            {
                info.url = baseUrl.TrimEnd('/') + "/" + info.name;
            }
            info.isAssetBundleDownloaded = Caching.IsVersionCached(info.url, info.version);
        }
    }

    public AssetBundleInfo GetAssetBundleInfoByName(string name)
    {
        return assetBundles.Find(info => info.name == name);
    }

    public void SelectRoomToDownload(string name)
    {
        curRoomToDownload = name;
    }

    public void StartDownload()
    {
        AssetBundleInfo info = GetAssetBundleInfoByName(curRoomToDownload);
        if (info != null)
        {
            AssetBundleManager.instance.Download(info);
        }
    }

    public void StartRoom()
    {
        SceneManager.LoadScene(curRoomToDownload);
    }
}
