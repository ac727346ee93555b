using UnityEngine;

/// <summary>
/// On the object named "forklift": finishThema03 sends OnStartAnm when a "yuk" reaches the finish.
/// </summary>
public class forkliftAnimasyon : MonoBehaviour {

	void OnStartAnm () {
		animation.Play();
	}
}
