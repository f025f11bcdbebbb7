// Stand-in for the ad service's Unity plug-in: an ad is always loaded, show keeps what was shown, and
// a rewarded video calls the listener as a watched video does. No ads are served.
using System.Collections.Generic;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool isPrecache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
        void onRewardedVideoFinished(double amount, string name);
    }
}

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 3;
        public const int REWARDED_VIDEO = 128;

        public static readonly List<int> shown = new List<int>();
        static IRewardedVideoAdListener listener;

        public static bool isLoaded(int adTypes) => true;

        public static bool show(int adTypes)
        {
            shown.Add(adTypes);
            if (adTypes == REWARDED_VIDEO && listener != null)
            {
                listener.onRewardedVideoShown();
                listener.onRewardedVideoFinished(0, string.Empty);
                listener.onRewardedVideoClosed(true);
            }
            return true;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener rewardedVideoListener) => listener = rewardedVideoListener;
    }
}
