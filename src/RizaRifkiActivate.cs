/*
 * Spins _pivot at 20 degrees per second while enabled. Each enable activates _rizaRifki and
 * restores the pivot rotation captured in Awake, so every appearance starts from the same angle.
 */
using UnityEngine;

public class RizaRifkiActivate : MonoBehaviour {

	public Transform _pivot;
	public GameObject _rizaRifki;
	private bool _rotate;
	private Quaternion _pRotation;

	void Awake()
	{
		_pRotation = _pivot.rotation;
		_rizaRifki.SetActive (false);
	}

	void OnEnable()
	{
		_rizaRifki.SetActive (true);
		_pivot.rotation = _pRotation;
		_rotate = true;
	}

	void OnDisable()
	{
		_rotate = false;
	}

	void FixedUpdate()
	{
		if(_rotate)
		{
			_pivot.Rotate (0, 0, 20 * Time.fixedDeltaTime);
		}
	}
}
