/*
 * Starts the linked car when a collider tagged triggerTag enters, then removes its box collider.
 */
using UnityEngine;

public class caranmTrigger : MonoBehaviour {
	
	public animasyoncar _car;
	public string triggerTag = "jeep";

	void OnTriggerEnter (Collider other)
	{
		
		Debug.Log (other.gameObject.tag);
		if (other.gameObject.tag == triggerTag) {
			_car.start = true;
			Destroy (GetComponent<BoxCollider>());
		}
	}
}
