// The start: plays the engine's part for each job of the scripts and prints what each did. The ads
// and the promo popup need the stand-in game server: run it through stubs/serve (see README).
using System;
using BrireVel;
using UnityEngine;

/// <summary>
/// Each block builds its objects through Scene, steps the engine by hand and prints the result;
/// Engine.Reset empties the object list, so later frames and GameObject.Find never see earlier
/// objects, while PlayerPrefs carry over.
/// </summary>
public static class Program
{
	static void Main()
	{
		// Rect.Contains is half-open: this rect covers x from 0 up to 50 and y from 970 up to 990,
		// with 990 itself outside.
		Rect rect = new Rect(0, 970, 50, 20);
		Touch touch = new Touch { position = new Vector2(10, 100) };
		Console.WriteLine($"Tools: 25% of 800 is {Tools.GetNewSize(25, 800)}; centred, 100 wide on 800 starts at x {Tools.GetCenter_X(100, 800)}, 100 high on 600 at y {Tools.GetCenter_Y(100, 600)}");
		Console.WriteLine($"Tools: a touch at y 100 on a 1080-high screen hits a rect at y 970-990: {Tools.IsToucTexture(rect, touch)}; the mouse there: {Tools.IsToucMouseTexture(rect, touch.position)}");
		Security.setScore(150);
		Security.addScore(25);
		Security.addTimer(1.5f);
		Console.WriteLine($"Security: score {Security.getScore()} kept as {Security.secInt(Security.getScore())}, timer {Security.getTimer()}, md5 of abc {Security.Md5Sum("abc")}");
		// PlayerPrefs is an in-memory dictionary whose entries outlive Engine.Reset for the rest
		// of the run.
		PlayerPrefs.SetInt("coins", 40);
		Console.WriteLine($"UserPrefs: a plain coins 40 reads {UserPrefs.GetInt("coins")}; the plain key is left: {PlayerPrefs.HasKey("coins")}, the scrambled one: {UserPrefs.HasKey("coins")}");

		Scene.Push();
		// A behaviour's first frame runs OnEnable and Start once, then Update.
		Engine.Frame();

		animasyoncar car = Scene.Car(out caranmTrigger trigger);
		Engine.Run(0.2f);
		Console.WriteLine($"Car: before a jeep, torque {car.tekerOnSol.motorTorque}");
		// TriggerEnter delivers only when the target has a Collider; Scene.Tagged always adds a
		// BoxCollider, so both objects qualify.
		Engine.TriggerEnter(trigger.gameObject, Scene.Tagged("jeep"));
		Engine.Run(0.5f);
		Console.WriteLine($"Car: a jeep entered; torque after 0.5 s {car.tekerOnSol.motorTorque:0.#}");
		foreach (string tag in new[] { "sol", "sag", "dur", "devam" })
		{
			Engine.TriggerEnter(car.gameObject, Scene.Tagged(tag));
			// One frame after each trigger lets Update run before the wheel values are printed.
			Engine.Frame();
			Console.WriteLine($"Car: at \"{tag}\" steer {car.tekerOnSol.steerAngle}, torque {car.tekerOnSol.motorTorque:0.#}, brake {car.tekerOnSol.brakeTorque}");
		}
		Engine.CollisionEnter(car.gameObject, Scene.Tagged("jeep"));
		Engine.Frame();
		Console.WriteLine($"Car: hit a jeep; torque {car.tekerOnSol.motorTorque}");

		asansor elevator = Scene.Elevator();
		Engine.CollisionEnter(elevator.gameObject, Scene.Tagged("Player"));
		// If its disabled tween is played, each 0.02 s frame adds 0.02 / 2 to the factor, so in
		// about 2 s it reaches (5, 10, 5) and disables itself.
		Engine.Run(2);
		Console.WriteLine($"Elevator: after a collision and 2 s at {elevator.transform.position}");
		elevator.Stop();
		Engine.Run(2);
		Console.WriteLine($"Elevator: stopped; 2 s later at {elevator.transform.position}");

		barAnimasyon barrier = Scene.Barrier();
		// Scene leaves the gate's TweenRotation from and to at zero, so only values the script
		// sets can turn it.
		Engine.TriggerEnter(barrier.gameObject, Scene.Tagged("Player"));
		Engine.Run(1);
		Console.WriteLine($"Barrier: the gate turned to {barrier.giriscikis.transform.localEulerAngles}");

		camcontrol cameras = Scene.Cameras();
		Engine.Frame();
		cameras.SetCam(1);
		// The setter keeps 0.8, sees it differ from the stored 1 and sends OnSliderChange to
		// camcontrol's object; the same value again sends nothing.
		GameObject.Find("Slider").GetComponent<UISlider>().sliderValue = 0.8f;
		Console.WriteLine($"Cameras: Camera1 on: {cameras.Camera1.GetComponent<Camera>().enabled}, its listener: {cameras.Camera1.GetComponent<AudioListener>().enabled}; slider 0.8 gives field of view {cameras.Camera1.GetComponent<Camera>().fieldOfView:0.#}; CAMSELECT {PlayerPrefs.GetInt("CAMSELECT")}, CAM02ZOOM {PlayerPrefs.GetFloat("CAM02ZOOM")}");
		Engine.Reset();
		cameras = Scene.Cameras();
		Engine.Frame();
		Console.WriteLine($"Cameras: a new start is on Camera1: {cameras.Camera1.GetComponent<Camera>().enabled}, field of view {cameras.Camera1.GetComponent<Camera>().fieldOfView:0.#}");

		finishThema03 finish = Scene.Finish();
		Engine.Frame();
		Engine.TriggerEnter(finish.gameObject, Scene.Tagged("yuk"));
		Animation forklift = GameObject.Find("forklift").animation;
		Console.WriteLine($"Finish: a \"yuk\" entered; forklift plays {forklift.clip}: {forklift.isPlaying}");

		GameObject player = new GameObject("player");
		camera follow = Scene.Follow(player.transform);
		// The target moves before the frame, so Update reads (2, 0, 10).
		player.transform.position = new Vector3(2, 0, 10);
		Engine.Frame();
		Console.WriteLine($"Follow camera: target at {player.transform.position}, camera at {follow.transform.position}");

		Engine.Reset();
		Scene.Ads();
		Engine.Frame();
		// A coroutine started during a frame's Start calls takes its next step only in the
		// following frame, which the second Frame gives.
		Engine.Frame();
		Console.WriteLine("Interstitials: show");
		Interstitials.showAd();
		Console.WriteLine("Interstitials: show again before the re-cache");
		Interstitials.showAd();
		// Ten engine seconds of frames fire every Invoke due in that span.
		Engine.Run(10);
		Console.WriteLine("Interstitials: 10 s later, show");
		Interstitials.showAd();
		Console.WriteLine("Interstitials: past the daily 3, show");
		Interstitials.showAd();

		OtherGamesAdController icon = Scene.AdIcon();
		Popup popup = Scene.Popup(icon);
		Engine.Run(0.3f);
		Console.WriteLine($"Popup: shows \"{popup.Text.text}\" [{popup.TextYes.text}] [{popup.TextNo.text}]; icon loaded: {popup.Icon.renderer.material.mainTexture != null}");
		Console.WriteLine($"Promo icon: \"{icon.label.text}\", button shown: {icon.adButton.activeSelf}");
		// From the popup camera at z −10 the ray starts at (300, 200, −10) along +z and meets the
		// PopupYes box spanning x 240–360 and y 180–220; PopupNo at x 440–560 is missed.
		Scene.Tap(300, 200);
		Engine.Run(0.6f);
		Console.WriteLine($"Popup: after Yes it is gone: {GameObject.Find("Popup") == null}; Advertise {PlayerPrefs.GetString("Advertise")}");

		Engine.Reset();
		icon = Scene.AdIcon();
		icon.refresh();
		Console.WriteLine($"Promo icon: a new one restores \"{icon.label.text}\", button shown: {icon.adButton.activeSelf}");
		icon.gameObject.SendMessage("buttonClicked");
		Setting.iconAdvertiseIMG = Setting.advertiseIMG + "icon.png";
		icon.gameObject.SendMessage("refreshAd");
		Engine.Frame();
		Engine.Frame();
		// A request that throws reads as zero bytes; an error status still yields the body's
		// bytes.
		Console.WriteLine($"Promo icon: refreshAd loaded the icon: {icon.Banner.renderer.material.mainTexture.bytes.Length} bytes");
	}
}
