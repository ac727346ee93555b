/*
 * Holds compile-time game and service constants plus static fields that scenes share at runtime.
 * Popup and OtherGamesAdController use the advertise URLs and game identifiers to build their
 * forms. The iconAd* fields carry an activated house ad from OtherGamesAdController.activeAd to
 * later calls of refresh. adShowed keeps Popup from asking for an ad more than once per session.
 * The class is never instantiated, and its statics last only while the app runs.
 */
using UnityEngine;

public class Setting  
{
	
	//BU SURUME AIT BILGILER
	
	public const string gameName = "Parking Madness";
	public const string gameCode = "parkingmadness";
	public const string gameBundle = "net.solnozo.parkingmadness";
	public const string gameVersion = "1.04";
	/// <summary>
	/// Sent as the "version" form field in every advertise request, instead of the gameVersion
	/// text.
	/// </summary>
	public const int gameVersionCode = 6; 
	public const string SecureCode = "YOUR_SECURE_CODE";
	public const string ProductHash = "YOUR_PRODUCT_HASH";

	public const string advBannerURL = "http://promo.example/advertise/advertise_banner.php";
	public const string advertiseURL = "http://promo.example/advertise/advertise.php";
	/// <summary>
	/// Image file names from the ad reply are appended directly to this prefix, so it must end with
	/// a slash.
	/// </summary>
	public const string advertiseIMG = "http://promo.example/advertise/img/";
	
	public const string tokenURL =    "http://promo.example/token_v2.php";
	
	public const string adnetworkURL =    "http://games.example/real_basketball/adnetworks.php";
	
    public static string admob_ios_pubid = "YOUR_ADMOB_IOS_PUBLISHER_ID";
    public static string admob_android_pubid = "YOUR_ADMOB_ANDROID_PUBLISHER_ID";

	public static string admob_ios_inter_ad = string.Empty;
    public static string admob_android_inter_ad = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

	public static string admob_ios_banner_ad = string.Empty;
    public static string admob_android_banner_ad = "YOUR_ADMOB_ANDROID_BANNER_ID";
	
	public static string admob_android_exit_ad = "YOUR_ADMOB_ANDROID_EXIT_ID";
	
	/// <summary>
	/// Set by activeAd and reapplied by refresh. Null until an ad is activated.
	/// </summary>
	public static Texture iconAdTexture;
	/// <summary>
	/// Guards refresh: until true, the other iconAd* fields are not applied.
	/// </summary>
	public static bool iconAdshowed= false;
	public static string iconAdvertiseIMG= string.Empty;
	public static string iconAdvertiseClickUrl = string.Empty;
	public static string iconAdvertiseLabel = string.Empty;
	/// <summary>
	/// Popup sets this from the reply's "id", and buttonClicked reads it, so button reports use the
	/// last ad received.
	/// </summary>
	public static string adId = string.Empty;
	
	
	public const string chartboost_android_appid 	=	 "YOUR_CHARTBOOST_APP_ID";
	public const string chartboost_android_secret 	=	 "YOUR_CHARTBOOST_APP_SIGNATURE";
	public const string chartboost_ios_appid 		=	 "YOUR_CHARTBOOST_APP_ID";
	public const string chartboost_ios_secret 		= 	"YOUR_CHARTBOOST_APP_SIGNATURE";
	
	
	public static int currentArena = 0;
	public static int currentBall = 0;	
	public static int currentForma = 0;
	public static int currentPlayer = 0;
	
	
	public static bool isInit = false;
	/// <summary>
	/// Set by Popup after each ad request. True means the last request succeeded.
	/// </summary>
	public static bool adShowed = false;
	/// <summary>
	/// Sent as device_id in every advertise form unless code reassigns it first.
	/// </summary>
	public static string deviceId = "444";
	public static string playerId = string.Empty;
	public static string playerFB = "0";
	public static string playerName= string.Empty;
	public static float playerLevel = 0; 
	public static Texture playerPhoto;
	public static Texture bannerImg;
	public static string bannerId;
	public static string bannerURL;
	public static bool adsLoaded = false;
	
}
