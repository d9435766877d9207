// Stand-in for the IronSource ad SDK (not the ad service): after init a rewarded video is available
// ("fill"), and showing one raises opened, started, ended, rewarded and closed, or show-failed without
// fill. Banners and interstitials print; an interstitial is ready once loaded.
using System;
using UnityEngine;

public class IronSource
{
    public static IronSource Agent { get; private set; } = new IronSource();

    bool initialized, fill = true, interstitialLoaded;

    public void init(string appKey)
    {
        initialized = true;
        Debug.Log("IronSource.init " + appKey);
    }

    public void setAdaptersDebug(bool enabled) { }
    public void shouldTrackNetworkState(bool track) { }
    public void validateIntegration() { }
    public void onApplicationPause(bool isPaused) { }

    public bool isRewardedVideoAvailable() { return initialized && fill; }

    public void showRewardedVideo(string placementName)
    {
        Debug.Log("IronSource.showRewardedVideo " + placementName);
        if (!isRewardedVideoAvailable())
        {
            IronSourceEvents.onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError(509, "no fill"));
            return;
        }
        IronSourceEvents.onRewardedVideoAdOpenedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAdStartedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAdEndedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement(placementName));
        IronSourceEvents.onRewardedVideoAdClosedEvent?.Invoke();
    }

    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position) { Debug.Log("IronSource banner " + size + " at " + position); }
    public void destroyBanner() { Debug.Log("IronSource banner destroyed"); }

    public void loadInterstitial() { interstitialLoaded = true; }
    public bool isInterstitialReady() { return interstitialLoaded; }

    public void showInterstitial()
    {
        interstitialLoaded = false;
        Debug.Log("IronSource interstitial shown");
    }

    /// <summary>For a test's own call: turns the video fill on or off and reports the availability.</summary>
    public void SetFill(bool available)
    {
        fill = available;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent?.Invoke(available);
    }

    internal static void Reset()
    {
        Agent = new IronSource();
        IronSourceEvents.onRewardedVideoAdOpenedEvent = IronSourceEvents.onRewardedVideoAdClosedEvent = null;
        IronSourceEvents.onRewardedVideoAdStartedEvent = IronSourceEvents.onRewardedVideoAdEndedEvent = null;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent = null;
        IronSourceEvents.onRewardedVideoAdRewardedEvent = null;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent = null;
    }
}

public static class IronSourceEvents
{
    public static Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent;
    public static Action onRewardedVideoAdStartedEvent, onRewardedVideoAdEndedEvent;
    public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
}

public class IronSourcePlacement
{
    readonly string placementName;

    public IronSourcePlacement(string placementName) { this.placementName = placementName; }

    public string getPlacementName() { return placementName; }

    public override string ToString() { return placementName; }
}

public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int code, string description)
    {
        this.code = code;
        this.description = description;
    }

    public override string ToString() { return code + " : " + description; }
}
