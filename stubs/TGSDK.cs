// Stand-in for the TGSDK ad SDK (Together.TGSDK): no ad network and no ads. It keeps whether it is
// initialized and an ad preloaded, and writes a line naming the ad scene it would show. Like the real
// network it never answers inside ShowAd: the host calls the callback the game registered.
using System;

namespace Together
{
    public static class TGSDK
    {
        static bool initialized, preloaded;
        public static Action<string> PreloadAdSuccessCallback, PreloadAdFailedCallback, AdCloseCallback, AdRewardSuccessCallback;

        public static void Initialize(string appKey, string channelId)
        {
            initialized = true;
        }

        public static void PreloadAd()
        {
            preloaded = initialized;
        }

        public static bool CouldShowAd(string sceneId)
        {
            return initialized && preloaded;
        }

        public static void ShowAd(string sceneId)
        {
            Console.WriteLine("TGSDK.ShowAd: " + sceneId);
        }
    }
}
