// Stand-in for the ad service behind rewarded videos (UnityEngine.Advertisements): a requested ad
// plays to its end (Finished) at once; a test may set adsReady false so none is ready.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        // Stand-in only: whether an ad is ready to show, and the placements of the ads shown.
        public static bool adsReady = true;
        public static readonly List<string> shownPlacements = new List<string>();

        public static bool IsReady(string placementId = null)
        {
            return adsReady;
        }

        public static void Show(string placementId = null, ShowOptions showOptions = null)
        {
            ShowResult result = ShowResult.Failed;
            if (adsReady)
            {
                shownPlacements.Add(placementId);
                result = ShowResult.Finished;
            }
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(result);
            }
        }
    }
}
