// Stand-in for the TGSDK ad service (Together.TGSDK): no ads are fetched. An ad can show once the
// service is initialized and preloaded; ShowAd then "plays" it and calls AdRewardFailedCallback, or
// AdRewardSuccessCallback when the host set NextAdWatched.
using System;

namespace Together
{
    public static class TGSDK
    {
        private static bool initialized;
        private static bool preloaded;

        public static Action<string> AdRewardSuccessCallback;
        public static Action<string> AdRewardFailedCallback;

        /// <summary>Host setting: the next ad shown is watched to its end; else it is not paid.</summary>
        public static bool NextAdWatched;

        /// <summary>How many ads were shown (the host reads it).</summary>
        public static int AdsShown { get; private set; }

        public static void Initialize(string appId, string channelId) => initialized = true;

        public static void PreloadAd() => preloaded = initialized;

        public static bool CouldShowAd(string sceneId) => initialized && preloaded;

        public static void ShowAd(string sceneId)
        {
            if (!CouldShowAd(sceneId)) return;
            AdsShown++;
            bool watched = NextAdWatched;
            NextAdWatched = false;
            if (watched) AdRewardSuccessCallback?.Invoke(sceneId);
            else AdRewardFailedCallback?.Invoke(sceneId);
        }

        internal static void Reset()
        {
            initialized = preloaded = NextAdWatched = false;
            AdsShown = 0;
            AdRewardSuccessCallback = AdRewardFailedCallback = null;
        }
    }
}
