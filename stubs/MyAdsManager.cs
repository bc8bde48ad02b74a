// Stand-in for the game's ad SDK wrapper UnityEngine.UI.MyAdsManager (ad service): logs, and never shows an ad.
using System;

namespace UnityEngine.UI
{
    public enum MyAdsTypes
    {
        Interstitial
    }

    public class MyAdsManager
    {
        public static MyAdsManager Instance = new MyAdsManager();

        public void LogError(string message)
        {
            Debug.Log(message);
        }

        public void showTips(string tip)
        {
            Debug.Log("Tip: " + tip);
        }

        public void ShowAd(MyAdsTypes type, string placement, Action<bool> callback)
        {
            Debug.Log("No ad shown: " + type + " " + placement);
            callback(false);
        }
    }
}
