// Stand-in for the Facebook SDK (Facebook.Unity): no network. It keeps whether it is initialized,
// writes a line where the SDK would report an app activation, and keeps the game's hide delegate so
// that the host can hide and show the game, as the SDK's overlay does.
using System;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static HideUnityDelegate OnHideUnity { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            OnHideUnity = onHideUnity;
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Console.WriteLine("FB.ActivateApp: app activated");
        }
    }
}
