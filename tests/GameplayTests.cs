/*
 * Tests for the gameplay scripts that Scene builds: the push bridge, the car and its trigger, the
 * elevator, the barrier, the camera switcher, the finish zone and the follow camera. Each test
 * places objects and fakes contacts with Engine.TriggerEnter or Engine.CollisionEnter, using
 * objects from Scene.Tagged. It then advances time and checks wheel torques, transforms,
 * PlayerPrefs or component flags. The tag on the other object decides which branch a script takes.
 */
using UnityEngine;
using Xunit;

public class GameplayTests : SceneTest
{
	[Fact]
	public void Push_registers_through_the_Android_bridge()
	{
		Scene.Push();
		// register() must be called through AndroidJavaClass on the first frame after Scene.Push.
		Assert.Contains("AndroidJavaClass net.solnozo.tools.Main.register()", Output(() => Engine.Frame()));
	}

	[Fact]
	public void Car_drives_after_a_jeep_and_obeys_the_trigger_tags()
	{
		// The car stays at zero torque until a jeep enters its trigger. Torque then builds,
		// reaching -0.5 two frames in and -10 a second later, and it holds at -10 afterwards.
		animasyoncar car = Scene.Car(out caranmTrigger trigger);
		Engine.Run(0.2f);
		Assert.Equal(0, car.tekerOnSol.motorTorque);
		Engine.TriggerEnter(trigger.gameObject, Scene.Tagged("jeep"));
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(-0.5f, car.tekerArkaSag.motorTorque, 3);
		Engine.Run(1);
		Assert.Equal(-10, car.tekerArkaSol.motorTorque, 3);
		// sol and sag set both front steer angles to -20 and 20. dur cuts front torque and puts 60
		// brake torque on the rear. devam straightens the wheels and brings back -10.
		Engine.TriggerEnter(car.gameObject, Scene.Tagged("sol"));
		Engine.Frame();
		Assert.Equal((-20f, -20f), (car.tekerOnSol.steerAngle, car.tekerOnSag.steerAngle));
		Engine.TriggerEnter(car.gameObject, Scene.Tagged("sag"));
		Engine.Frame();
		Assert.Equal((20f, 20f), (car.tekerOnSol.steerAngle, car.tekerOnSag.steerAngle));
		Engine.TriggerEnter(car.gameObject, Scene.Tagged("dur"));
		Engine.Frame();
		Assert.Equal((0f, 60f), (car.tekerOnSag.motorTorque, car.tekerArkaSag.brakeTorque));
		Engine.TriggerEnter(car.gameObject, Scene.Tagged("devam"));
		Engine.Frame();
		Assert.Equal(0, car.tekerOnSol.steerAngle);
		Assert.Equal(-10, car.tekerOnSol.motorTorque, 3);
		// A Player collision leaves the car driving, while a jeep collision stops it.
		Engine.CollisionEnter(car.gameObject, Scene.Tagged("Player"));
		Engine.Frame();
		Assert.Equal(-10, car.tekerOnSol.motorTorque, 3);
		Engine.CollisionEnter(car.gameObject, Scene.Tagged("jeep"));
		Engine.Frame();
		Assert.Equal(0, car.tekerOnSol.motorTorque);
	}

	[Fact]
	public void Car_trigger_ignores_other_tags_and_starts_the_car_once()
	{
		// A tag other than jeep neither starts the car nor removes the trigger's BoxCollider. A
		// jeep does both, so the trigger can fire only once.
		animasyoncar car = Scene.Car(out caranmTrigger trigger);
		Engine.TriggerEnter(trigger.gameObject, Scene.Tagged("Player"));
		Assert.False(car.start);
		Assert.NotNull(trigger.GetComponent<BoxCollider>());
		Engine.TriggerEnter(trigger.gameObject, Scene.Tagged("jeep"));
		Assert.True(car.start);
		Assert.Null(trigger.GetComponent<BoxCollider>());
	}

	[Fact]
	public void Elevator_rises_on_a_collision_and_Stop_sends_it_to_x_0_z_0()
	{
		// The elevator stays put until a Player collision, then reaches y 10 within 2 s. Stop then
		// moves it to x 0 and z 0 and keeps y.
		asansor elevator = Scene.Elevator();
		Engine.Run(1);
		Assert.Equal(5, elevator.transform.position.x);
		Engine.CollisionEnter(elevator.gameObject, Scene.Tagged("Player"));
		Engine.Run(2);
		Assert.Equal("(5, 10, 5)", elevator.transform.position.ToString());
		elevator.Stop();
		Engine.Run(2);
		Assert.Equal("(0, 10, 0)", elevator.transform.position.ToString());
	}

	[Fact]
	public void Barrier_gate_turns_to_minus_90_around_z()
	{
		barAnimasyon barrier = Scene.Barrier();
		// A Player entering the trigger tweens the giriscikis child to z -90 within a second.
		Engine.TriggerEnter(barrier.gameObject, Scene.Tagged("Player"));
		Engine.Run(1);
		Assert.Equal("(0, 0, -90)", barrier.giriscikis.transform.localEulerAngles.ToString());
	}

	[Fact]
	public void Elevator_and_barrier_act_on_the_first_contact_only()
	{
		// Both tweens have finished by 2.5 s, so a second contact must leave them disabled; each
		// object acts once.
		asansor elevator = Scene.Elevator();
		barAnimasyon barrier = Scene.Barrier();
		Engine.CollisionEnter(elevator.gameObject, Scene.Tagged("Player"));
		Engine.TriggerEnter(barrier.gameObject, Scene.Tagged("Player"));
		Engine.Run(2.5f);
		Engine.CollisionEnter(elevator.gameObject, Scene.Tagged("Player"));
		Engine.TriggerEnter(barrier.gameObject, Scene.Tagged("Player"));
		Assert.False(elevator.GetComponent<TweenPosition>().enabled);
		Assert.False(barrier.giriscikis.GetComponent<TweenRotation>().enabled);
	}

	/// <summary>
	/// Counts a camera as on only when both its Camera and its AudioListener are enabled.
	/// </summary>
	static bool On(GameObject camera) => camera.GetComponent<Camera>().enabled && camera.GetComponent<AudioListener>().enabled;

	[Fact]
	public void Cameras_switch_and_the_slider_zooms_the_active_one()
	{
		// The default is MainCam at a field of view of 75. SetCam(2) turns on only Camera2 and
		// saves 2 under CAMSELECT. The slider zooms only the active camera, saving under the key
		// for index plus one: value 1 gives 70.
		camcontrol cameras = Scene.Cameras();
		Engine.Frame();
		Assert.True(On(cameras.MainCam));
		Assert.Equal(75, cameras.MainCam.GetComponent<Camera>().fieldOfView);
		cameras.SetCam(2);
		Assert.Equal((false, false, true), (On(cameras.MainCam), On(cameras.Camera1), On(cameras.Camera2)));
		Assert.Equal(2, PlayerPrefs.GetInt("CAMSELECT"));
		GameObject.Find("Slider").GetComponent<UISlider>().sliderValue = 1;
		Assert.Equal(70, cameras.Camera2.GetComponent<Camera>().fieldOfView);
		Assert.Equal(1, PlayerPrefs.GetFloat("CAM03ZOOM"));
		Assert.Equal(75, cameras.MainCam.GetComponent<Camera>().fieldOfView);
	}

	[Fact]
	public void Cameras_restore_the_saved_camera_and_zoom_and_ignore_a_camera_outside_0_to_2()
	{
		// The saved CAMSELECT 1 and CAM02ZOOM 0.2 apply on the first frame, turning Camera1 on at
		// 56 and moving the slider to 0.2. SetCam(3) is out of range and changes neither the
		// cameras nor the saved choice.
		PlayerPrefs.SetInt("CAMSELECT", 1);
		PlayerPrefs.SetFloat("CAM02ZOOM", 0.2f);
		camcontrol cameras = Scene.Cameras();
		Engine.Frame();
		Assert.Equal((false, true, false), (On(cameras.MainCam), On(cameras.Camera1), On(cameras.Camera2)));
		Assert.Equal(56, cameras.Camera1.GetComponent<Camera>().fieldOfView, 3);
		Assert.Equal(0.2f, GameObject.Find("Slider").GetComponent<UISlider>().sliderValue);
		cameras.SetCam(3);
		Assert.Equal((false, true, false), (On(cameras.MainCam), On(cameras.Camera1), On(cameras.Camera2)));
		Assert.Equal(1, PlayerPrefs.GetInt("CAMSELECT"));
		Assert.True(cameras.NGuiCamera.activeSelf);
	}

	[Fact]
	public void Finish_zone_starts_the_forklift_for_a_yuk_only()
	{
		// Only an object tagged yuk entering the finish zone plays the forklift animation; a
		// Player does not.
		finishThema03 finish = Scene.Finish();
		Engine.Frame();
		Animation forklift = GameObject.Find("forklift").animation;
		Engine.TriggerEnter(finish.gameObject, Scene.Tagged("Player"));
		Assert.False(forklift.isPlaying);
		Engine.TriggerEnter(finish.gameObject, Scene.Tagged("yuk"));
		Assert.True(forklift.isPlaying);
	}

	[Fact]
	public void Follow_camera_stands_at_the_target_less_its_offsets()
	{
		// The camera sits at x minus xdiff, y plus 5 and z minus 8: target (2, 0, 10) gives (1, 5,
		// 2), and (-3, 1, 20) gives (-4, 6, 12).
		Transform target = new GameObject("player").transform;
		camera follow = Scene.Follow(target);
		follow.xdiff = 1;
		target.position = new Vector3(2, 0, 10);
		Engine.Frame();
		Assert.Equal("(1, 5, 2)", follow.transform.position.ToString());
		target.position = new Vector3(-3, 1, 20);
		Engine.Frame();
		Assert.Equal("(-4, 6, 12)", follow.transform.position.ToString());
	}
}
