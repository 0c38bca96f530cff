// A plain stand-in for the AdMob ad plug-in, not the real thing: it shows no ad and only prints what
// the game asked for.
using System;

public static class AdMob
{
    public static void destroyBanner() => Console.WriteLine("AdMob: banner dropped (no ad here)");

    public static void requestInterstital(string adUnitId, string otherAdUnitId) =>
        Console.WriteLine("AdMob: interstitial requested (no ad here)");

    public static void displayInterstital() => Console.WriteLine("AdMob: interstitial shown (no ad here)");
}
