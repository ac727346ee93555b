// The scene objects the scripts expect, with the names, tags, components and inspector fields that
// the game's scenes give them.
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// An object that takes part in contacts: a collider, a tag.
	/// </summary>
	public static GameObject Tagged(string tag, string name = "prop")
	{
		GameObject obj = new GameObject(name) { tag = tag };
		obj.AddComponent<BoxCollider>();
		return obj;
	}

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	public static animasyoncar Car(out caranmTrigger trigger)
	{
		animasyoncar car = Tagged("Untagged", "car").AddComponent<animasyoncar>();
		car.gameObject.AddComponent<Rigidbody>();
		car.tekerOnSol = Add<WheelCollider>("tekerOnSol");
		car.tekerOnSag = Add<WheelCollider>("tekerOnSag");
		car.tekerArkaSol = Add<WheelCollider>("tekerArkaSol");
		car.tekerArkaSag = Add<WheelCollider>("tekerArkaSag");
		car.modelTekerOnSol = new GameObject("modelTekerOnSol").transform;
		car.modelTekerOnSag = new GameObject("modelTekerOnSag").transform;
		car.modelTekerArkaSol = new GameObject("modelTekerArkaSol").transform;
		car.modelTekerArkaSag = new GameObject("modelTekerArkaSag").transform;
		trigger = Tagged("Untagged", "caranmTrigger").AddComponent<caranmTrigger>();
		trigger._car = car;
		return car;
	}

	public static asansor Elevator()
	{
		asansor elevator = Tagged("Untagged", "asansor").AddComponent<asansor>();
		TweenPosition tween = elevator.gameObject.AddComponent<TweenPosition>();
		tween.from = new Vector3(5, 0, 5);
		tween.to = new Vector3(5, 10, 5);
		tween.duration = 2;
		tween.enabled = false;
		elevator.transform.position = tween.from;
		return elevator;
	}

	public static barAnimasyon Barrier()
	{
		barAnimasyon barrier = Tagged("Untagged", "bariyer").AddComponent<barAnimasyon>();
		barrier.giriscikis = new GameObject("giriscikis");
		barrier.giriscikis.AddComponent<TweenRotation>().enabled = false;
		return barrier;
	}

	/// <summary>
	/// Three cameras with base fields of view 60, 50 and 40, the UI camera, and the shared "Slider".
	/// </summary>
	public static camcontrol Cameras()
	{
		camcontrol control = Add<camcontrol>("camcontrol");
		control.MainCam = ViewCamera("MainCam", 60);
		control.Camera1 = ViewCamera("Camera1", 50);
		control.Camera2 = ViewCamera("Camera2", 40);
		control.NGuiCamera = new GameObject("NGuiCamera");
		Add<UISlider>("Slider").eventReceiver = control.gameObject;
		return control;
	}

	static GameObject ViewCamera(string name, float fieldOfView)
	{
		GameObject obj = new GameObject(name);
		obj.AddComponent<Camera>().fieldOfView = fieldOfView;
		obj.AddComponent<AudioListener>();
		return obj;
	}

	public static finishThema03 Finish()
	{
		Add<forkliftAnimasyon>("forklift").gameObject.AddComponent<Animation>().clip = "forklift_up";
		return Tagged("Untagged", "finish").AddComponent<finishThema03>();
	}

	public static camera Follow(Transform target)
	{
		camera follow = Add<camera>("Main Camera");
		follow.target = target;
		follow.ydiff = -5;
		follow.zdiff = 8;
		return follow;
	}

	public static Push Push() => Add<Push>("Push");

	public static Interstitials Ads() => Add<Interstitials>("Ads");

	/// <summary>
	/// The promo icon: a banner to show the icon on, its label and the button that is hidden until an ad comes.
	/// </summary>
	public static OtherGamesAdController AdIcon()
	{
		OtherGamesAdController icon = Add<OtherGamesAdController>("OtherGames");
		icon.Banner = Add<MeshRenderer>("adBanner").gameObject;
		icon.label = Add<UILabel>("adLabel");
		icon.adButton = new GameObject("adButton") { activeSelf = false };
		return icon;
	}

	/// <summary>
	/// The popup, seen by its own camera from z -10; its buttons "PopupYes" at (300, 200) and
	/// "PopupNo" at (500, 200) are 120 × 40 boxes.
	/// </summary>
	public static Popup Popup(OtherGamesAdController othergames)
	{
		Popup popup = Add<Popup>("Popup");
		popup.gameObject.AddComponent<Camera>().enabled = false;
		popup.gameObject.AddComponent<Animation>();
		popup.transform.position = new Vector3(0, 0, -10);
		popup.othergames = othergames;
		popup.pubUICam = Add<UICamera>("UI Camera");
		popup.bgObj = new GameObject("PopupBg");
		popup.popupObj = new GameObject("PopupWindow");
		popup.Text = Add<TextMesh>("PopupText");
		popup.TextYes = Add<TextMesh>("PopupTextYes");
		popup.TextNo = Add<TextMesh>("PopupTextNo");
		popup.Icon = Add<MeshRenderer>("PopupIcon").gameObject;
		popup.Banner = Add<MeshRenderer>("PopupBanner").gameObject;
		Button("PopupYes", 300, popup.popupObj);
		Button("PopupNo", 500, popup.popupObj);
		foreach (GameObject part in new[] { popup.Text.gameObject, popup.TextYes.gameObject, popup.TextNo.gameObject, popup.Icon, popup.Banner })
			part.transform.parent = popup.popupObj.transform;
		return popup;
	}

	static void Button(string name, float x, GameObject window)
	{
		BoxCollider box = Add<BoxCollider>(name);
		box.size = new Vector3(120, 40, 1);
		box.transform.position = new Vector3(x, 200, 0);
		box.transform.parent = window.transform;
	}

	/// <summary>
	/// A tap: pressed in one frame, released in the next, at the same place.
	/// </summary>
	public static void Tap(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.mouseDown = Input.mouseHeld = true;
		Engine.Frame();
		Input.mouseHeld = false;
		Input.mouseUp = true;
		Engine.Frame();
	}
}
