/*
 * Uses iTween ping-pong easing to rotate its object to z = _value over 1 s and back again,
 * endlessly.
 */
using UnityEngine;

public class TupRotate : MonoBehaviour {

	public float _value;

	void Start () {
		iTween.RotateTo(this.gameObject, iTween.Hash( "z", _value, "time", 1f, "easetype", iTween.EaseType.easeInOutQuad, "looptype", iTween.LoopType.pingPong) );
	}
	

}
