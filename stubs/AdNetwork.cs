// Stand-in for the ad network that AdManager fronts: it shows no ads, prints each one asked of it,
// and has ads to give unless the setting GAME_ADS=none says there are none or the device is offline.
using System;
using UnityEngine;

public static class AdNetwork
{
    static bool Filled =>
        Environment.GetEnvironmentVariable("GAME_ADS") != "none"
        && Application.internetReachability != NetworkReachability.NotReachable;

    // Asks for an ad: calls loaded once it has been shown, or failed when none can be had.
    public static void Show(string ad, Action loaded = null, Action failed = null)
    {
        bool filled = Filled;
        Engine.Log("ad: " + ad + (filled ? "" : " (no fill)"));
        if (filled) loaded?.Invoke();
        else failed?.Invoke();
    }

    public static void Hide(string ad) => Engine.Log("ad: " + ad + " closed");
}
