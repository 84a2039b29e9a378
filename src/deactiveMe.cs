/*
 * Deactivates its object 0.5 s of scaled time after each enable, so re-enabling the object reuses
 * it.
 */
using UnityEngine;
using System.Collections;

public class deactiveMe : MonoBehaviour {

	void OnEnable()
	{
		StartCoroutine (DeactiveMe());
	}

	IEnumerator DeactiveMe()
	{
		yield return new WaitForSeconds(.5f);
		this.gameObject.SetActive (false);
	}
}
