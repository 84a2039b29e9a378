/*
 * When an object tagged Tutun enters, it hides that object's parent and attaches _rizaRifki to
 * _Sero at a fixed offset. It also stops the body, turns off gravity, sets animator State 4 and
 * eases _Sero down 2 units over 0.5 s. Finally it sets the player's _tutun flag and plays the
 * sounds. PlayerController then sinks while _tutun holds, and a swipe restores gravity and
 * releases _rizaRifki.
 */
using UnityEngine;

public class TutunTrigger : MonoBehaviour {

	public PlayerController _pc;
	public Transform _Sero;
	public Rigidbody _rigid;
	public Animator _anim;
	public GameObject _rizaRifki;
	void OnTriggerEnter(Collider c)
	{
		if(c.transform.tag == "Tutun")
		{
			c.transform.parent.gameObject.SetActive (false);
			_rizaRifki.SetActive (true);
			_rizaRifki.transform.parent = _Sero;
			_rizaRifki.transform.localPosition = new Vector3(0.9f, 2.5f, 0);
			_rigid.velocity = Vector3.zero;
			_rigid.useGravity = false;
			_anim.SetInteger ("State",4);
			iTween.MoveTo(_Sero.gameObject, iTween.Hash("y", _Sero.position.y - 2, "time", 0.5f, "easetype", iTween.EaseType.easeOutSine));
			_pc._tutun = true;
			_pc._sc.PlaySound (_pc._sc._tutun);
			_pc._sc.PlaySound (_pc._sc._rizaRifkiDialogs [UnityEngine.Random.Range (0, _pc._sc._rizaRifkiDialogs.Length)]);
		}
	}

}
