/*
 * Downloads room bundles into Unity's cache and reports a state and progress for the menu to poll.
 * AssetBundleGUI.StartDownload passes an info to Download, which starts DownloadBundle unless one
 * is already running; the coroutine waits frame by frame, then marks the info downloaded and sets
 * COMPLETE, or logs the error and sets FAILED.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Downloads one room bundle at a time through UnityWebRequestAssetBundle; a finished download is in the
/// engine's cache (Caching.IsVersionCached). Persistent from the main menu.
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
    public static AssetBundleManager instance;

    public enum DownloadStates
    {
        IDLE,
        DOWNLOADING,
        COMPLETE,
        FAILED
    }

    public DownloadStates curDownloadState = DownloadStates.IDLE;
    UnityWebRequest request;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>0..1 of the current download.</summary>
    public float GetDownloadProgress()
    {
        // COMPLETE reports 1; otherwise the current request's progress, or 0 before any request.
        if (curDownloadState == DownloadStates.COMPLETE)
        {
            return 1;
        }
        return request == null ? 0 : request.downloadProgress;
    }

    public void Download(AssetBundleInfo info)
    {
        // COMPLETE or FAILED allow a new download, which replaces request.
        if (curDownloadState != DownloadStates.DOWNLOADING)
        {
            StartCoroutine(DownloadBundle(info));
        }
    }

    IEnumerator DownloadBundle(AssetBundleInfo info)
    {
        curDownloadState = DownloadStates.DOWNLOADING;
        // The same url and version that AssetBundleGUI checks with Caching.IsVersionCached; crc 0
        // skips the CRC check.
        request = UnityWebRequestAssetBundle.GetAssetBundle(info.url, (uint)info.version, 0);
        AsyncOperation operation = request.SendWebRequest();
        while (!operation.isDone)
        {
            yield return null;
        }
        if (string.IsNullOrEmpty(request.error))
        {
            info.isAssetBundleDownloaded = true;
            curDownloadState = DownloadStates.COMPLETE;
        }
        else
        {
            Debug.Log("bundle download failed: " + info.name + " " + request.error);
            curDownloadState = DownloadStates.FAILED;
        }
    }
}
