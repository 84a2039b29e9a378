using UnityEngine;

public class CamPos : MonoBehaviour
{
	public Transform _player;
	private Transform _myTransform;
	public float _zoom;
	public float _height;

	void Awake ()
	{
		_myTransform = transform;
	}

	void Update ()
	{
		// E.g. player y 20, _height 2: y = clamp(7, -2, 10) = 7; z = clamp(_zoom - 4, _zoom - 5,
		// _zoom) = _zoom - 4.
		_myTransform.localPosition = new Vector3 (4.5f, Mathf.Clamp (_player.position.y/4 + _height, -2, 10), Mathf.Clamp (_zoom - _player.position.y / 5 , _zoom-5, _zoom));
	}
}
