// Plain stand-ins for the services: ConsoliAds (ads), GA_Analytics (IronSourceHelper), IAPPlugin
// (billing, which always answers unpaid), and the namespaces ConsoliBase, DoozyUI, TMPro and
// UnityEngine.Advertisements that the scripts import.
using System;
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance { get; } = new ConsoliAds();
    public static event Action onRewardedVideoAdCompletedEvent;

    public void ShowBanner(int sceneIndex) { Engine.Print("Ad: banner " + sceneIndex); }
    public void HideBanner() { Engine.Print("Ad: banner hidden"); }
    public void ShowInterstitial(int sceneIndex) { Engine.Print("Ad: interstitial " + sceneIndex); }
    public bool IsRewardedVideoAvailable(int sceneIndex) { return true; }

    /// <summary>The video "plays" for a few real seconds, then reports it was watched.</summary>
    public void ShowRewardedVideo(int sceneIndex)
    {
        Engine.Print("Ad: rewarded video " + sceneIndex);
        Engine.Later(3, () => onRewardedVideoAdCompletedEvent?.Invoke());
    }
}

public static class IAPPlugin
{
    public static void BuyProduct(string productId) { Engine.Print("Billing: " + productId + " not bought"); }
    public static void RestorePurchases() { Engine.Print("Billing: nothing to restore"); }
}

namespace IronSourceHelper
{
    public static class GA_Analytics
    {
        public static void LogScreen(string screen) { Engine.Print("Analytics: " + screen); }
    }
}

namespace ConsoliBase { public static class Namespace { } }
namespace DoozyUI { public static class Namespace { } }
namespace TMPro { public static class Namespace { } }
namespace UnityEngine.Advertisements { public static class Namespace { } }
