/*
 * After Release detaches it from its parent, the object rises 12 units per second. It deactivates
 * itself whenever it is above y = 10.
 */
using UnityEngine;

public class RizaRifkiMoveUp : MonoBehaviour {

	private Transform _myTransform;
	private bool _moveIt;

	void Awake()
	{
		_myTransform = transform;
	}

	void FixedUpdate()
	{
		if(_moveIt)
		{
			_myTransform.Translate (0, 12 * Time.fixedDeltaTime, 0);
		}

		if(_myTransform.position.y > 10)
		{
			_moveIt = false;
			this.gameObject.SetActive (false);
		}
	}

	public void Release()
	{
		_myTransform.parent = null;
		_moveIt = true;
	}

}
