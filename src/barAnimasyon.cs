using UnityEngine;

public class barAnimasyon : MonoBehaviour {

	public GameObject giriscikis;
	/// <summary>
	/// open lets the gate turn only once. Later triggers are ignored.
	/// </summary>
	private bool open;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {

		if (!open) {
			open = true;
			TweenRotation Turn = giriscikis.GetComponent<TweenRotation>();
			Turn.from = new Vector3(0.0f, 0.0f, 0.0f);
			// Turns from 0 to -90 degrees around z.
			Turn.to = new Vector3(0.0f, 0.0f, -90.0f);
			Turn.Reset();
			Turn.Play(true);
		}
	}
}
