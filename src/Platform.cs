/*
 * Holds a starter transform and an array of type transforms; its Update does nothing.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

	public Transform _starter;
	public Transform[] _types;

	void Update () {
		
	}
}
