/*
 * Moves its object left at 12 units per second in FixedUpdate, but only while the component is
 * enabled, because OnEnable and OnDisable set _moveIt.
 */
using UnityEngine;

public class MovePlatform : MonoBehaviour {

	public bool _freezePos;
	private Transform _myTransform;
	public bool _moveIt;

	void Awake()
	{
		_myTransform = transform;
	}

	void OnEnable()
	{
		_moveIt = true;
	}

	void OnDisable()
	{
		_moveIt = false;
	}

	void FixedUpdate()
	{
		if(_moveIt)
		{
			_myTransform.Translate (-12f * Time.fixedDeltaTime, 0, 0);
		}
	}
}
