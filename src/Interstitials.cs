/*
 * Fetches an ad-network config on start, then starts the chosen SDKs and keeps interstitials
 * cached. Start launches a WWW coroutine that reads primary, secondary and dailyView from JSON,
 * and then calls InitNetworks whether or not the request worked. InitNetworks sets ready and calls
 * cacheAd. SDK events flip the static cached flags. showAd tries the primary network and falls
 * back to the secondary when the primary has nothing cached. It then bumps a per-day counter and
 * schedules a re-cache on the stored instance.
 */
using UnityEngine;
using System.Collections;
using System;

public class Interstitials : MonoBehaviour
{
	/// <summary>
	/// These flags are static so that the static cacheAd and showAd can read them, while the SDK
	/// callbacks on the component instance set them.
	/// </summary>
	private static bool ready;
	private static bool chartboostCached;
	private static bool admobCached;
	private static bool heyzapCached;

	private static string primary = String.Empty;
	private static string secondary = String.Empty;

	/// <summary>
	/// This stays 0 if the config is never parsed, and then every cache and show call stops at the
	/// daily check.
	/// </summary>
	private static int dailyView;

	private static Interstitials instance;
	
	void OnEnable()
	{
		Debug.Log ("InterstitialsEnable");
		
		Chartboost.didCacheInterstitialEvent += chartBoostReceived;
		HeyzapAds.setDisplayListener(heyzapReceived);
		AdMob.interstitialReceivedAdEvent += admobReceived;
		AdMob.interstitialFailedToReceiveAdEvent += admobDidNotReceived;
	}
	
	void Start()
	{
		Debug.Log ("InterstitialsStart");
		DontDestroyOnLoad (this);

		checkNetworks ();
		gameObject.name = "Interstitials";
		instance = this;
	}

	public static void cacheAd()
	{
		if (!ready) {
			Debug.Log ("cacheReadyDegil");
			return;
		}
		// Views are counted under a key made from the current UTC date, so the count starts again
		// when that date string changes. With dailyView 3, three counted shows on one date block
		// any more caching and showing.
		if (UserPrefs.GetInt (DateTime.UtcNow.ToShortDateString (), 0) >= dailyView) {
			return;
		}

		// A network is requested only when it is named as primary or secondary and has no cached
		// ad yet.
		if (primary.Equals ("chartboost") || secondary.Equals ("chartboost")) {
			if (!chartboostCached) {
				Debug.Log ("cacheChartboost");
				Chartboost.cacheInterstitial ("gameover");
			}
		}

		if (primary.Equals ("heyzap") || secondary.Equals ("heyzap")) {
			if (!heyzapCached) {
				Debug.Log ("cacheHeyzap");
				HZInterstitialAd.fetch ("default");
			}
		}

		if (primary.Equals ("admob") || secondary.Equals ("admob")) {
			if (!admobCached) {
				Debug.Log ("cacheAdmob");
				AdMob.requestInterstital (Setting.admob_android_inter_ad,Setting.admob_ios_inter_ad);
		   }
		}
	}

	void cacheAdInstance()
	{
		cacheAd();
	}

	public static void showAd()
	{
		if (!ready) {
			Debug.Log ("readyDegil");
			return;
		}
		if (UserPrefs.GetInt (DateTime.UtcNow.ToShortDateString (),0) >= dailyView) {
			return;
		}
		// secCall records that the primary network had nothing ready, so the secondary gets one
		// attempt.
		bool secCall = false;

		if (primary.Equals ("chartboost")) {
			Debug.Log("showChartboost");
			if (chartboostCached) {
				Chartboost.showInterstitial ("gameover");
				chartboostCached = false;
			} else {
				secCall = true;
			}
		}

		if (primary.Equals ("heyzap")) {
			Debug.Log("showHeyzap");
			if (heyzapCached) {
				HZInterstitialAd.show ("default");
				heyzapCached = false;
			} else {
				secCall = true;
			}
		}

		if (primary.Equals ("admob")) {
			Debug.Log("showAdmob");
			// AdMob needs both the event flag and the SDK's own ready check before it will
			// display.
			if (admobCached && AdMob.isInterstitalReady ()) {
				AdMob.displayInterstital ();
				admobCached = false;
			} else {
				secCall = true;
			}
		}

		if (secCall) {
			if (secondary.Equals ("chartboost")) {
				Debug.Log("showChartboost");
				if (chartboostCached) {
					Chartboost.showInterstitial ("gameover");
					chartboostCached = false;
				}
			}
			
			if (secondary.Equals ("heyzap")) {
				Debug.Log("showHeyzap");
				if (heyzapCached) {
					HZInterstitialAd.show ("default");
					heyzapCached = false;
				}
			}
			
			if (secondary.Equals ("admob")) {
				Debug.Log("showAdmob");
				if (admobCached && AdMob.isInterstitalReady ()) {
					AdMob.displayInterstital ();
					admobCached = false;
				}
			}
		}
		// The day's count goes up on every call that passes the two early checks, whether or not
		// any network showed an ad.
		UserPrefs.SetInt (DateTime.UtcNow.ToShortDateString (),UserPrefs.GetInt (DateTime.UtcNow.ToShortDateString (),0) + 1);
		// Invoke finds the method by name on an instance, which is why the wrapper cacheAdInstance
		// exists. The fetch runs 10 seconds later. Start assigns instance before ready can become
		// true.
		instance.Invoke ("cacheAdInstance", 10);
	}
	
	private static void InitNetworks()
	{
		Debug.Log ("initNetworks");
		if (primary.Equals ("chartboost") || secondary.Equals ("chartboost")) {
			Debug.Log("chartboostInit");
			Chartboost.init ("CHARTBOOST_APP_ID", "CHARTBOOST_APP_SIGNATURE", "CHARTBOOST_APP_ID", "CHARTBOOST_APP_SIGNATURE", true);
		}
		if (primary.Equals ("heyzap") || secondary.Equals ("heyzap")) {
			Debug.Log("heyzapInit");
			HeyzapAds.start (HeyzapAds.FLAG_NO_OPTIONS);
		}
		// ready is set even when the config request failed, so later calls go on to the daily
		// check.
		ready = true;
		cacheAd ();
	}
	
	IEnumerator WaitForAdNetworksInfo(WWW www) {
		// This waits for the request to finish. A failed request or a parse error still reaches
		// InitNetworks below.
		yield return www;
		if(www.error == null) {
			try{
			
				object sonuc = OldPrime31.Json.jsonDecode (www.text);
				if(sonuc is Hashtable){
					primary = (string)((Hashtable)sonuc)["primary"];
					secondary = (string)((Hashtable)sonuc)["secondary"];
					
					// dailyView must arrive as a string. A missing key or non-numeric text throws,
					// the exception is logged, and dailyView keeps its old value while primary and
					// secondary keep their new ones.
					dailyView = int.Parse((string)((Hashtable)sonuc)["dailyView"]);
					
					Debug.Log ("primary: "+primary);
					Debug.Log ("secondary: "+secondary);
				}
			}catch (Exception e) {
				Debug.Log(e.ToString ()); //Log exception
			}
		}
		InitNetworks ();
	}

	void checkNetworks()
	{
		Debug.Log ("checkNetworks");
		WWW www = new WWW ("http://gamecenter.example/parkingmadness/index.php?cmd=adnetworks&v=" + Setting.gameVersionCode);
		StartCoroutine(WaitForAdNetworksInfo(www));
	}
	
	public void chartBoostReceived(string name)
	{
		Debug.Log("chartBoostReceived");
		chartboostCached = true;
	}
	
	public void admobReceived()
	{
		Debug.Log("admobReceived");
		admobCached = true;
	}
	
	public void admobDidNotReceived(string error)
	{
		Debug.Log("admobReceived");
		admobCached = false;
	}
	
	public void heyzapReceived(string state, string tag)
	{
		Debug.Log("heyzapReceived");
		// Only the "available" state marks a Heyzap ad as cached.
		if (state.Equals ("available")) {
			Debug.Log("heyzapReceived2");
			heyzapCached = true;
		}
	}
}
