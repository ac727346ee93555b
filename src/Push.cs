/*
 * Calls the static register method of an Android Java class when the component starts.
 */
using UnityEngine;

public class Push : MonoBehaviour {

	private static AndroidJavaClass clazz;

	void Start()
	{
		clazz = new AndroidJavaClass("net.solnozo.tools.Main");
		clazz.CallStatic ("register");
	}
}
