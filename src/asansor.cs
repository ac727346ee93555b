/*
 * On the first collision, plays the object's position tween once. Stop resets the tween and
 * retargets it to x and z zero at the current height.
 */
using UnityEngine;

public class asansor : MonoBehaviour {

	private bool en;

	void OnCollisionEnter(Collision other) {

		if (!en) {
			transform.GetComponent<TweenPosition>().Play(true);
			en = true;
		}
	}

	public void Stop(){
		transform.GetComponent<TweenPosition>().Reset();
		transform.GetComponent<TweenPosition>().to = new Vector3(0.0f, transform.position.y, 0.0f);
		transform.GetComponent<TweenPosition>().Play(true);
	}
}
