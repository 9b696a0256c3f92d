/*
 * Drives one download tile for an asset bundle. It shows the bundle's size in MB and labels the
 * button "update" or "download" depending on whether an older bundle version is in Unity's cache.
 * While this bundle is the selected one, it mirrors the shared download progress. Update polls the
 * cache for the current version every frame; once that version is found, it reveals the visit
 * button and moves the tile aside.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DownloadPrefab : MonoBehaviour {
    public string bundleToLoad;
    public Text status;
    public Button myButton;
    public Slider progressBar;
    public Text downloadSizeText;
    public GameObject visitButton;
    float sizeToDownload;

    Vector2 originalPos;
    RectTransform myTransform;

    public string oldBundleUrl;
    public int oldBundleVersion;

    public string oldBundleUrl2;
    public int oldBundleVersion2;

    /// <summary>
    /// Set by Update once the current version is cached; Start keeps the visit button hidden only
    /// while this is still false.
    /// </summary>
    bool bundleDownloaded = false;

	// Use this for initialization
	public void Start () {
        status.text = string.Empty;
        progressBar.value = 0;
        myTransform = GetComponent<RectTransform>();
        originalPos = myTransform.anchoredPosition;
        if(!bundleDownloaded)
            visitButton.SetActive(false);
        
        sizeToDownload = AssetBundleGUI.instance.GetAssetBundleInfoByName(bundleToLoad).sizsToDownloadInMB;
        downloadSizeText.text = sizeToDownload + " MB";

        if (AssetBundleGUI.instance.GetAssetBundleInfoByName(bundleToLoad).isAssetBundleDownloaded) {
            if (Caching.IsVersionCached(AssetBundleGUI.instance.GetAssetBundleInfoByName(bundleToLoad).url, AssetBundleGUI.instance.GetAssetBundleInfoByName(bundleToLoad).version)) {
                visitButton.gameObject.SetActive(true);
                gameObject.SetActive(false);      
            }
        }

        // oldVersionCached is set only for the first old bundle version. It picks the "update"
        // label and stops Start from rescheduling itself.
        bool oldVersionCached = false;
        if (Caching.IsVersionCached(oldBundleUrl, oldBundleVersion)) {
            oldVersionCached = true;
            GetComponentInChildren<Text>().text = DontDestroy.instance.Translate("update");
        } else {
            GetComponentInChildren<Text>().text = DontDestroy.instance.Translate("download");
        }

        // The second old bundle is checked only when it is configured and the first was not
        // cached, and its result overwrites the label. For example, if the first is not cached and
        // the second is cached, the label reads "update", but oldVersionCached stays false, so the
        // once-a-second re-run continues.
        if (oldBundleUrl2 != string.Empty && !oldVersionCached) {
            if (Caching.IsVersionCached(oldBundleUrl2, oldBundleVersion2)) {
                GetComponentInChildren<Text>().text = DontDestroy.instance.Translate("update");
            } else {
                GetComponentInChildren<Text>().text = DontDestroy.instance.Translate("download");
            }
        }

        print("Calling start ----------");

        // Start is both a Unity callback and its own Invoke target, so cancelling first keeps at
        // most one re-run pending.
        CancelInvoke("Start");
        if (!oldVersionCached)
            Invoke("Start", 1);
    }

    void Update()
    {
        if (AssetBundleManager.instance.curDownloadState == AssetBundleManager.DownloadStates.DOWNLOADING) {
            myButton.interactable = false;
        } else {
            myButton.interactable = true;
        }

        if (AssetBundleGUI.instance.curRoomToDownload == bundleToLoad) {
            progressBar.value = AssetBundleManager.instance.GetDownloadProgress();
            // Progress is rounded to two decimals before the percent sign is added, e.g. 0.4567
            // shows as 0.46%.
            status.text = "DOWNLOADING..." + Math.Round(AssetBundleManager.instance.GetDownloadProgress(), 2) + "%";

            if (AssetBundleManager.instance.curDownloadState == AssetBundleManager.DownloadStates.COMPLETE) {
                status.text = "DOWNLOAD COMPLETE!";
            }
        }

        if (Caching.IsVersionCached(AssetBundleGUI.instance.GetAssetBundleInfoByName(bundleToLoad).url, AssetBundleGUI.instance.GetAssetBundleInfoByName(bundleToLoad).version)) {
            visitButton.gameObject.SetActive(true);
            // The tile is moved rather than deactivated, so Update keeps polling and can restore
            // originalPos if the version leaves the cache.
            myTransform.anchoredPosition = new Vector2(1000, 10000);
            bundleDownloaded = true;
        } else {
            myTransform.anchoredPosition = originalPos;     
        }
    }

    public void StartDownload() {
        AssetBundleGUI.instance.SelectRoomToDownload(bundleToLoad);
        AssetBundleGUI.instance.StartDownload();
    }
}
