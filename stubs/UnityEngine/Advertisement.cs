// Stand-in for the Unity Ads service, which is not rebuilt: it is always ready and only says that
// an ad was shown.
using System;

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() { return true; }

        public static void Show() { Console.WriteLine("ad shown"); }
    }
}
