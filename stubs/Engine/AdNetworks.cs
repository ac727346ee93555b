// Stand-ins for the ad networks' plugins (Chartboost, Heyzap, AdMob): a cache or fetch request is
// answered at once through the listener the code attached, and a show prints the network's name.
using System;

public static class Chartboost
{
	public static event Action<string> didCacheInterstitialEvent;

	public static void init(string androidAppId, string androidAppSignature, string iosAppId, string iosAppSignature, bool shouldRequestInterstitialsInTestMode)
		=> Console.WriteLine("Chartboost started for " + androidAppId);

	public static void cacheInterstitial(string location) => didCacheInterstitialEvent?.Invoke(location);
	public static void showInterstitial(string location) => Console.WriteLine("Chartboost shows an interstitial at " + location);
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	internal static Action<string, string> displayListener;

	public static void start(int flags) => Console.WriteLine("Heyzap started");
	public static void setDisplayListener(Action<string, string> listener) => displayListener = listener;
}

public static class HZInterstitialAd
{
	public static void fetch(string tag) => HeyzapAds.displayListener?.Invoke("available", tag);
	public static void show(string tag) => Console.WriteLine("Heyzap shows an interstitial for " + tag);
}

public static class AdMob
{
	public static event Action interstitialReceivedAdEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	static bool ready;

	/// <summary>
	/// A request without an ad unit id fails.
	/// </summary>
	public static void requestInterstital(string androidAdUnitId, string iosAdUnitId)
	{
		ready = !string.IsNullOrEmpty(androidAdUnitId);
		if (ready) interstitialReceivedAdEvent?.Invoke();
		else interstitialFailedToReceiveAdEvent?.Invoke("no ad unit id");
	}

	public static bool isInterstitalReady() => ready;

	public static void displayInterstital()
	{
		ready = false;
		Console.WriteLine("AdMob shows an interstitial");
	}
}
