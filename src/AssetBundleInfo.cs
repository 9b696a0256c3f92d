/// <summary>One downloadable room bundle as listed on AssetBundleGUI (name = the room's scene name).</summary>
[System.Serializable]
public class AssetBundleInfo
{
    public string name;
    public string url;
    public int version = 1;
    public float sizsToDownloadInMB;
    public bool isAssetBundleDownloaded;
}
