/*
 * Tests for the interstitial and promo ad scripts, which build objects through Scene, advance time
 * with Engine.Frame or Engine.Run, and search what the scripts print through Output. The
 * constructor runs after SceneTest's reset of the scene and PlayerPrefs, and also clears state
 * that reset does not reach: Interstitials' private statics and two Setting flags. Tests that need
 * a different network path wrap their steps in Through, which swaps HttpClient.DefaultProxy.
 * Results are also read from the Advertise JSON in PlayerPrefs and from a UserPrefs count keyed by
 * the date.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Reach the stand-in game server through http_proxy, as the README's test command sets it.
/// </summary>
public class AdsTests : SceneTest
{
	/// <summary>
	/// Setting.adShowed and Setting.iconAdshowed are cleared so that an ad shown in an earlier test
	/// is not still marked as shown here.
	/// </summary>
	public AdsTests()
	{
		Fresh(typeof(Interstitials));
		Setting.adShowed = false;
		Setting.iconAdshowed = false;
	}

	/// <summary>
	/// Runs act with the requests sent to another proxy than http_proxy.
	/// </summary>
	static void Through(string proxy, Action act)
	{
		// The earlier proxy is put back in finally, so an assertion that fails inside act cannot
		// leave later tests on the wrong proxy. Tests run one at a time under SceneTest's assembly
		// attribute, so no other test can see this static while it is swapped.
		IWebProxy before = HttpClient.DefaultProxy;
		HttpClient.DefaultProxy = new WebProxy(proxy);
		try { act(); }
		finally { HttpClient.DefaultProxy = before; }
	}

	/// <summary>
	/// Steps two frames after building the ad scene and returns everything printed, which the first
	/// three tests search for network and cache messages.
	/// </summary>
	static string StartAds() => Output(() =>
	{
		Scene.Ads();
		Engine.Frame();
		Engine.Frame();
	});

	[Fact]
	public void Interstitials_read_the_networks_cache_and_show_the_primary()
	{
		// Start-up alone must name chartboost as primary and report a received cache from both
		// networks, and showAd then goes to the primary.
		string started = StartAds();
		Assert.Contains("primary: chartboost", started);
		Assert.Contains("chartBoostReceived", started);
		Assert.Contains("admobReceived", started);
		Assert.Contains("Chartboost shows", Output(Interstitials.showAd));
	}

	[Fact]
	public void Interstitials_fall_back_to_the_secondary_cache_again_10_s_later_and_stop_at_the_daily_cap()
	{
		StartAds();
		Output(Interstitials.showAd);
		// The first show used up Chartboost's cache, so a second show straight after must fall
		// back to AdMob.
		string again = Output(Interstitials.showAd);
		Assert.Contains("AdMob shows", again);
		Assert.DoesNotContain("Chartboost shows", again);
		Assert.Contains("chartBoostReceived", Output(() => Engine.Run(10)));
		Assert.Contains("Chartboost shows", Output(Interstitials.showAd));
		// After ten seconds Chartboost has cached again and shows, making three shows in all,
		// which UserPrefs counts under today's UTC short date. A fourth call prints nothing and no
		// more caching follows, which is the daily cap.
		Assert.Equal(3, UserPrefs.GetInt(DateTime.UtcNow.ToShortDateString()));
		Assert.Equal("", Output(Interstitials.showAd));
		Assert.DoesNotContain("cache", Output(() => Engine.Run(10)));
	}

	[Fact]
	public void Interstitials_with_the_server_unreachable_are_ready_with_no_network()
	{
		string started = null;
		// Loopback port 1 is used as a proxy that takes no connections. The networks still
		// initialise, but none receives a cache and showAd prints nothing.
		Through("http://127.0.0.1:1", () => started = StartAds());
		Assert.Contains("initNetworks", started);
		Assert.DoesNotContain("cache", started);
		Assert.Equal("", Output(Interstitials.showAd));
	}

	[Fact]
	public void Popup_shows_the_promo_ad_and_Yes_opens_reports_and_closes()
	{
		OtherGamesAdController icon = Scene.AdIcon();
		Popup popup = Scene.Popup(icon);
		// Within 0.3 s the popup posts to the promo endpoint. It shows the text with its newline,
		// while the icon gets the same text with the newline turned into a space, the same image
		// bytes and a visible button.
		Assert.Contains("POST http://promo.example/advertise/advertise.php", Output(() => Engine.Run(0.3f)));
		Assert.True(popup.popupObj.activeSelf && popup.bgObj.activeSelf && popup.Icon.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(("Try our\nnew racing game!", "Download", "Later"), (popup.Text.text, popup.TextYes.text, popup.TextNo.text));
		Assert.Equal(("Try our new racing game!", true), (icon.label.text, icon.adButton.activeSelf));
		Assert.Equal(popup.Icon.renderer.material.mainTexture.bytes, icon.Banner.renderer.material.mainTexture.bytes);
		string clicked = Output(() =>
		{
			// The tap at (300, 200) is the Yes answer. After 0.6 s the URL has been opened, the
			// click reported with device and ad id, the Popup object destroyed and id 7 recorded
			// in Advertise.
			Scene.Tap(300, 200);
			Engine.Run(0.6f);
		});
		Assert.Contains("OpenURL http://promo.example/go/7", clicked);
		Assert.Contains("device_id=444&ad_id=7", clicked);
		Assert.Null(GameObject.Find("Popup"));
		Assert.Equal("{\"7\":\"1\"}", PlayerPrefs.GetString("Advertise"));
	}

	[Fact]
	public void Popup_closes_on_No_or_Escape_keeping_earlier_ad_ids()
	{
		// An earlier ad id is stored first. The request must send it as old, and after closing
		// both 5 and the served 7 must be present, so new ids are merged into the stored JSON.
		PlayerPrefs.SetString("Advertise", "{\"5\":\"1\"}");
		Popup popup = Scene.Popup(Scene.AdIcon());
		Assert.Contains("old={\"5\":\"1\"}", Output(() => Engine.Run(0.3f)));
		// (500, 200) is the No answer. Closing must also leave mouse and touch enabled on the UI
		// camera.
		Scene.Tap(500, 200);
		Engine.Run(0.6f);
		Assert.Null(GameObject.Find("Popup"));
		Assert.True(popup.pubUICam.useMouse && popup.pubUICam.useTouch);
		Hashtable closed = (Hashtable)OldPrime31.Json.jsonDecode(PlayerPrefs.GetString("Advertise"));
		Assert.True(closed.ContainsKey("5") && closed.ContainsKey("7"));

		// adShowed is cleared before a second popup is built to check the Escape path.
		Setting.adShowed = false;
		Scene.Popup(Scene.AdIcon());
		Engine.Run(0.3f);
		Input.keyUp = KeyCode.Escape;
		Engine.Run(0.6f);
		Assert.Null(GameObject.Find("Popup"));
	}

	[Fact]
	public void Popup_with_an_empty_answer_shows_nothing_and_Escape_does_nothing()
	{
		// GameServer serves an empty advertise.php from a temporary folder. A listener bound to
		// port 0 gets a free port from the system, which is read back and released before the
		// server takes it.
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(folder, "advertise.php"), "");
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		HttpListener server = GameServer.Start(port, folder);
		Popup popup = Scene.Popup(Scene.AdIcon());
		// An empty answer logs No Advertise and leaves the popup hidden with mouse input on.
		// Escape then leaves the Popup object in place for a full second.
		Through("http://127.0.0.1:" + port, () => Assert.Contains("No Advertise", Output(() => Engine.Run(0.3f))));
		server.Stop();
		Assert.False(popup.popupObj.activeSelf || popup.bgObj.activeSelf);
		Assert.True(popup.pubUICam.useMouse);
		Input.keyUp = KeyCode.Escape;
		Engine.Run(1);
		Assert.NotNull(GameObject.Find("Popup"));
	}

	[Fact]
	public void Promo_icon_shows_an_ad_restores_it_opens_and_reports_it_and_reloads_its_image()
	{
		OtherGamesAdController icon = Scene.AdIcon();
		// With no ad, refresh hides the button. activeAd then shows it, with the label's newline
		// replaced by a space.
		icon.refresh();
		Assert.False(icon.adButton.activeSelf);
		Texture texture = new Texture(new byte[1]);
		icon.activeAd(texture, "Park\nnow", "http://promo.example/go/9");
		Assert.Equal(("Park now", true), (icon.label.text, icon.adButton.activeSelf));

		// After Engine.Reset, a new icon must restore the label, the button and the very same
		// texture object, so the ad outlives the scene reset.
		Engine.Reset();
		icon = Scene.AdIcon();
		icon.refresh();
		Assert.Equal(("Park now", true), (icon.label.text, icon.adButton.activeSelf));
		Assert.Same(texture, icon.Banner.renderer.material.mainTexture);
		// buttonClicked opens the ad's URL and reports Setting.adId with from=adButton.
		Setting.adId = "9";
		string clicked = Output(() => icon.gameObject.SendMessage("buttonClicked"));
		Assert.Contains("OpenURL http://promo.example/go/9", clicked);
		Assert.Contains("ad_id=9&from=adButton", clicked);
		// refreshAd reloads the banner from iconAdvertiseIMG. Two frames later bytes 1 to 3 must
		// read PNG, which is the PNG file signature.
		Setting.iconAdvertiseIMG = Setting.advertiseIMG + "icon.png";
		icon.gameObject.SendMessage("refreshAd");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("PNG", Encoding.ASCII.GetString(icon.Banner.renderer.material.mainTexture.bytes, 1, 3));
	}
}
