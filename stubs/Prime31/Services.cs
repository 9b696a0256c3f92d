// Stand-in for the Prime31 device plug-ins (FacebookCombo analytics, EtceteraAndroid, PlayGameServices,
// AdMob): nothing leaves the machine; each call is kept where the tests and the player can read it.
using System.Collections.Generic;

namespace Prime31
{
    public static class FacebookCombo
    {
        // Stand-in only: every event logged, in order, with its parameters (null when none).
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> events =
            new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static void logEvent(string eventName, Dictionary<string, object> parameters = null)
        {
            events.Add(new KeyValuePair<string, Dictionary<string, object>>(eventName, parameters));
        }
    }

    public static class EtceteraAndroid
    {
        // Stand-in only: the permission state, what was requested, and what the user answers.
        public static readonly HashSet<string> grantedPermissions = new HashSet<string>();
        public static readonly List<string> requestedPermissions = new List<string>();
        public static bool userGrantsRequests = true;
        // Stand-in only: the last share asked for: text, subject, chooser title, image path.
        public static string[] lastShare;
        public static int inlineWebViewCloseCount;

        public static bool checkSelfPermission(string permission)
        {
            return grantedPermissions.Contains(permission);
        }

        public static void requestPermissions(string[] permissions, int requestCode)
        {
            foreach (string permission in permissions)
            {
                requestedPermissions.Add(permission);
                if (userGrantsRequests)
                {
                    grantedPermissions.Add(permission);
                }
            }
        }

        public static void shareWithNativeShareIntent(string text, string subject, string chooserTitle, string imagePath)
        {
            lastShare = new string[] { text, subject, chooserTitle, imagePath };
        }

        public static void inlineWebViewClose()
        {
            inlineWebViewCloseCount++;
        }
    }

    public static class PlayGameServices
    {
        static bool signedIn;
        // Stand-in only: the leaderboards shown, in order ("" for the list of all).
        public static readonly List<string> shownLeaderboards = new List<string>();

        public static bool isSignedIn()
        {
            return signedIn;
        }

        // Plain sign-in stand-in: signs in locally.
        public static void authenticate()
        {
            signedIn = true;
        }

        public static void signOut()
        {
            signedIn = false;
        }

        public static void showLeaderboards()
        {
            shownLeaderboards.Add(string.Empty);
        }
    }

    public static class AdMob
    {
        // Stand-in only: the ad unit ids of every interstitial request (android, iOS), in order.
        public static readonly List<string[]> interstitialRequests = new List<string[]>();

        public static void requestInterstitial(string androidAdUnitId, string iosAdUnitId)
        {
            interstitialRequests.Add(new string[] { androidAdUnitId, iosAdUnitId });
        }
    }
}

namespace Prime31.ZestKit
{
    // The tween kit the scripts import but do not call: the namespace only.
    internal static class ZestKitNamespace
    {
    }
}
