/*
 * When a collider tagged yuk enters, sends OnStartAnm to the object named forklift, which is found
 * at start.
 */
using UnityEngine;

public class finishThema03 : MonoBehaviour {

  private GameObject forklift;
	
  void Start () {
    forklift = GameObject.Find("forklift");
	}

  void OnTriggerEnter(Collider other) {
    if (other.gameObject.tag == "yuk") {
      forklift.SendMessage("OnStartAnm");
    }
  }
}
