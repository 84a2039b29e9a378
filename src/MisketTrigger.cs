/*
 * A pickup trigger. When the Player enters, it plays the pickup sounds and music and puts
 * GameEngine and PlayerController into the _top state. It also raises the meter multiplier to 4,
 * speeds time up to 1.5 and runs a fireworks sequence. OnEnable resets the pickup, so it works
 * again each time its object is re-enabled.
 */
using UnityEngine;
using System.Collections;

public class MisketTrigger : MonoBehaviour {

	public SoundCTRL _sc;
	public Animator _bar, _seroAnim;
	public GameEngine _ge;
	/// <summary>
	/// _ts holds the time scale that was in effect before the trigger set it to 1.5.
	/// </summary>
	public float _ts;

	public GameObject _misketTake, _engellerTrigger;
	public GameObject[] _firevorks;

	void OnEnable()
	{
		_engellerTrigger.SetActive (true);
		this.GetComponent<SpriteRenderer> ().enabled = true;
		this.GetComponent<BoxCollider> ().enabled = true;

		_misketTake.SetActive (false);
		for(int i=0;i<_firevorks.Length;i++)
		{
			_firevorks [i].SetActive (false);
		}
	}

	void OnTriggerEnter(Collider c)
	{
		if(c.transform.tag == "Player")
		{
			_sc.PlaySound (_sc._misketTopOlma);
			_sc.PlayMusic (_sc._misketTopMuzik);
			_sc.PlaySound (_sc._misketTopSurec);
			_sc.PlaySound (_sc._misketDia);

			// The level music is stopped after the pickup sounds start, so the pickup music
			// replaces it.
			_sc._music.Stop ();

			_ge._misket = false;

			_engellerTrigger.SetActive (false);

			_ge._pc._slideParticle.SetActive (false);
			_ge._pc._runParticle.SetActive (false);
			_ge._pc._landParticle.SetActive (false);
			_ge._pc._misketleave.SetActive (false);

			_misketTake.SetActive (true);

			_ge._pc._topoldu = true;

			_bar.enabled = true;

			_bar.SetTrigger ("IN");

			_ge._pc._top = true;

			_ge._meterMult = 4;

			_seroAnim.SetBool ("Top", true);

			_ge._pc._topFire.SetActive (true);

			// Hiding the sprite and the collider keeps the pickup from firing twice while its
			// object stays active.
			this.GetComponent<SpriteRenderer> ().enabled = false;
			this.GetComponent<BoxCollider> ().enabled = false;

			_ts = Time.timeScale;
			Time.timeScale = 1.5f;

			StartCoroutine (FireVorks ());
		}
	}

	/// <summary>
	/// Runs three rounds. Each round turns the fireworks on one at a time at 0.2 s intervals, then
	/// turns them all off. With four fireworks that is 0.8 s of scaled time per round; at timeScale
	/// 1.5 the three rounds take 1.6 s of real time.
	/// </summary>
	IEnumerator FireVorks()
	{
		for(int i=0;i<3;i++)
		{
			for(int j=0;j<_firevorks.Length;j++)
			{
				_firevorks [j].SetActive (true);
				yield return new WaitForSeconds (0.2f);
			}
			for(int j=0;j<_firevorks.Length;j++)
			{
				_firevorks [j].SetActive (false);
			}
		}
	}

}
