/*
 * Drives a scripted car with four wheel colliders once start becomes true. Until then Update does
 * nothing. Trigger zones tagged sol, sag, dur or devam set a state code, and hitting an object
 * tagged jeep sets the braking state. On every frame Update runs the method for the current state,
 * which sets steer angles, motor torque or brake torque and turns the front wheel models to match.
 */
using UnityEngine;

public class animasyoncar : MonoBehaviour {

	public WheelCollider tekerOnSol;
	public WheelCollider tekerOnSag;
	public WheelCollider tekerArkaSol;
	public WheelCollider tekerArkaSag;

	public float tourq = 10.0f;
	public float steerAngle = 20.0f;
	public float carspeedlimit = 10.0f;
	public bool start;

	public Transform modelTekerOnSol;
	public Transform modelTekerOnSag;
	public Transform modelTekerArkaSol;
	public Transform modelTekerArkaSag;

	private float cSpeed;
	private int rotation = 0;
	private float speedStep = 0.0f;

	void Start () {
		// Moves the centre of mass to 0.2 units along the body's local x axis.
		rigidbody.centerOfMass = new Vector3(0.2f,0.0f, 0.0f);
	}

	void Update () {

		if ( !start)
			return;
		// If the radius is in metres, circumference times rpm times 60 divided by 1000 gives km/h.
		// For example, radius 0.5 and rpm 100 give 2π × 0.5 × 100 × 60 / 1000 ≈ 18.85, which
		// rounds to 19.
		cSpeed = 2*Mathf.PI*tekerOnSol.radius*tekerOnSag.rpm * 60 / 1000;
		cSpeed = Mathf.Round(cSpeed);
		
		// State 0 drives straight ahead, 1 steers by +steerAngle, 2 steers by −steerAngle, and 3
		// brakes. Any other value does nothing.
		switch (rotation) {
		case 0:
			Devam();
			break;
		case 1:
			Sag();
			break;
		case 2:
			Sol();
			break;
		case 3:
			Dur();
			break;
		}
	}

	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag == "jeep"){
			Debug.Log("ÇARPTI");
			rotation = 3;
		}
	}

	/// <summary>
	/// Only these four tags change the state; other triggers leave it unchanged.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "sol"){
			rotation = 2;
		}else if(other.gameObject.tag == "sag"){
			rotation = 1;
		}else if(other.gameObject.tag == "dur"){
			rotation = 3;
		}else if(other.gameObject.tag == "devam"){
			rotation = 0;
		}
	}

	private void Sol(){
		
		tekerOnSol.steerAngle = -steerAngle;
		tekerOnSag.steerAngle = -steerAngle;
		
		// Each model wheel's yaw is set to the collider's steer angle minus the model's current x
		// Euler angle. Its x and z angles are kept.
		modelTekerOnSol.localEulerAngles = new Vector3(modelTekerOnSol.localEulerAngles.x, tekerOnSol.steerAngle * 1.0f - modelTekerOnSol.localEulerAngles.x, modelTekerOnSol.localEulerAngles.z);
		modelTekerOnSag.localEulerAngles = new Vector3(modelTekerOnSag.localEulerAngles.x, tekerOnSol.steerAngle * 1.0f - modelTekerOnSag.localEulerAngles.x, modelTekerOnSag.localEulerAngles.z);
		
	}

	private void Sag(){
		
		tekerOnSol.steerAngle = steerAngle;
		tekerOnSag.steerAngle = steerAngle;
		modelTekerOnSol.localEulerAngles = new Vector3(modelTekerOnSol.localEulerAngles.x, tekerOnSol.steerAngle * 1.0f - modelTekerOnSol.localEulerAngles.x, modelTekerOnSol.localEulerAngles.z);
		modelTekerOnSag.localEulerAngles = new Vector3(modelTekerOnSag.localEulerAngles.x, tekerOnSol.steerAngle * 1.0f - modelTekerOnSag.localEulerAngles.x, modelTekerOnSag.localEulerAngles.z);
		
	}

	/// <summary>
	/// Clears motor torque and applies a brake torque of 60 to all four wheels.
	/// </summary>
	private void Dur(){
		tekerOnSol.motorTorque = 0;
		tekerOnSag.motorTorque = 0;
		tekerArkaSag.motorTorque = 0;
		tekerArkaSol.motorTorque = 0;

		tekerArkaSag.brakeTorque = 60;
		tekerArkaSol.brakeTorque = 60;
		tekerOnSol.brakeTorque = 60;
		tekerOnSag.brakeTorque = 60;
	}
	
	private void Devam(){
		tekerOnSol.steerAngle = 0;
		tekerOnSag.steerAngle = 0;
		modelTekerOnSol.localEulerAngles = new Vector3(modelTekerOnSol.localEulerAngles.x, tekerOnSol.steerAngle * 1.0f - modelTekerOnSol.localEulerAngles.x, modelTekerOnSol.localEulerAngles.z);
		modelTekerOnSag.localEulerAngles = new Vector3(modelTekerOnSag.localEulerAngles.x, tekerOnSol.steerAngle * 1.0f - modelTekerOnSag.localEulerAngles.x, modelTekerOnSag.localEulerAngles.z);
		
		// Torque is negated and scaled by speedStep, which starts at 0. With tourq 10, the first
		// frame applies 0, the next −0.5, and it reaches about −10 after roughly 20 frames.
		tekerOnSol.motorTorque = -(tourq*speedStep);
		tekerOnSag.motorTorque = -(tourq*speedStep);
		tekerArkaSag.motorTorque = -(tourq*speedStep);
		tekerArkaSol.motorTorque = -(tourq*speedStep);

		// speedStep grows by 0.05 per frame and stops growing once it reaches 1.
		if (speedStep < 1.0f) {
			speedStep+=0.05f;
		}
		
	}
}
