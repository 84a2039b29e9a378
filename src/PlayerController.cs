/*
 * Handles the player's swipe input, physics and game-over flow. Update polls the mouse: a press
 * records the start y in OnOn, and holding calls OnStill. OnStill fires one swipe action once the
 * pointer has moved a twentieth of the screen height, and OnOff re-arms it on release unless the
 * run has ended. What a swipe does depends on _top, _running and _tutun, which MisketTrigger,
 * TutunTrigger and the public callbacks Jump, Landing, Running and Sliding set. When the parent
 * falls below y = -10 or passes x = -15, Update saves the best score, shows game over, freezes the
 * body and counts games toward an ad.
 */
using UnityEngine;
using System.Collections;
using System;
using StartApp;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	public GameObject _setup;
	public CamPos _camPos;
	public GameEngine _ge;
	public GameMenu _gameMenu;
	public bool _running = true, _tutun;
	public SoundCTRL _sc;
	public Animator _anim;
	public Rigidbody _rigid;
	public BoxCollider _bomTrigger;
	public RizaRifkiMoveUp _rizaRifki;
	public GameObject _runParticle, _landParticle, _slideParticle, _topFire;
	public bool _onGround;
	private float _startPos, _endPos;
	private bool _unlock, _fin;
	public bool _top, _topoldu;
	/// <summary>
	/// Start sets _force to 4000. Impulses use _force * fixedDeltaTime, for example 4000 * 0.02 =
	/// 80 at a 0.02 s step.
	/// </summary>
	private float _force;

	/// <summary>
	/// _playTime counts finished games; Start loads it from "P".
	/// </summary>
	private int _playTime;

	public GameObject _misketleave;

	public int _meter;

	private bool _showAd;
	void Start () {
		_playTime = PlayerPrefs.GetInt ("P");
		_force = 4000;
		_unlock = true;
		_setup.SetActive (true);
		_landParticle.SetActive (false);
		_slideParticle.SetActive (false);
		_rizaRifki.gameObject.SetActive (false);
		_misketleave.SetActive (false);
		_topFire.SetActive (false);
	}

	void OnOn(Vector2 pos)
	{
		// Both ends start at the press point, so a fresh press has zero swipe distance.
		_endPos = _startPos = pos.y ;
	}

	void OnOff(Vector2 pos)
	{
		if (!_fin) 
		{
			// Re-arms swipe detection for the next press. After game over, _fin keeps it locked.
			_unlock = true;
		}
	}

	void OnStill(Vector2 pos)
	{
		if(_unlock)
		{
			_endPos = pos.y;

			// Screen y grows upward, so start minus current greater than Screen.height/20 means a
			// downward swipe. On a 1920-pixel screen that is more than 96 pixels. The integer
			// division drops any remainder.
			if(_startPos - _endPos > Screen.height/20)
			{

				// Clearing _unlock means one press produces at most one swipe action.
				_unlock = false;

				// In the _top state, a down swipe only slams the player down while airborne.
				// Otherwise it sets animator State 3 when running, drops off a _tutun hold, or
				// slams down.
				if(_top)
				{
					if(!_onGround)
					{
						_rigid.velocity = Vector3.zero;
						_rigid.AddForce(new Vector3(0, -_force * Time.fixedDeltaTime, 0), ForceMode.Impulse);
					}
				}else
				{
					// Shown when a pickup set _topoldu but _top has since been cleared, for
					// example by SkipMisketTrigger.
					if(_topoldu && !_top)
					{	
						_misketleave.SetActive (true);
					}
					if(_running)
					{
						_anim.SetInteger ("State", 3);
					}else if(_tutun)
					{
						_tutun = false;
						_rigid.useGravity = true;
						_anim.SetInteger ("State", 2);
						_rizaRifki.Release ();
						_sc.PlaySound (_sc._release);
					}else
					{
						_rigid.velocity = Vector3.zero;
						_rigid.AddForce(new Vector3(0, -_force * Time.fixedDeltaTime, 0), ForceMode.Impulse);
						_sc.PlaySound (_sc._force);
					}
				}
				
			}else if(_startPos - _endPos < -(Screen.height/20))
			{

				// This is an upward swipe: the current y is more than Screen.height/20 above the
				// start.
				_unlock = false;

				if(_topoldu && !_top)
				{	
					_misketleave.SetActive (true);
				}

				if(_top)
				{
					// In the _top state a jump happens only from the ground. Onground clears
					// _onGround 0.1 s later, so the jump cannot repeat until _onGround is set
					// again.
					if(_onGround)
					{
						StartCoroutine (Onground ());
						_rigid.velocity = Vector3.zero;
						_rigid.AddForce(new Vector3(0, _force * Time.fixedDeltaTime, 0), ForceMode.Impulse);
					}
				}else
				{
					// A running jump uses the full impulse. Releasing from _tutun uses 0.75 of it,
					// for example 60 instead of 80 at a 0.02 s step.
					if(_running)
					{
						_running = false;
						_anim.SetInteger ("State", 2);
						_sc.PlaySound (_sc._jumps [UnityEngine.Random.Range(0, _sc._jumps.Length)]);
						_rigid.velocity = Vector3.zero;
						_rigid.AddForce(new Vector3(0, _force * Time.fixedDeltaTime, 0), ForceMode.Impulse);
					}
					if(_tutun)
					{
						_tutun = false;
						_rigid.useGravity = true;
						_anim.SetInteger ("State", 2);
						_rizaRifki.Release ();
						_sc.PlaySound (_sc._tutunJump);
						_rigid.velocity = Vector3.zero;
						_rigid.AddForce(new Vector3(0, _force * .75f * Time.fixedDeltaTime, 0), ForceMode.Impulse);
					}
				}
				
			}
		}
	}

	IEnumerator Onground()
	{
		yield return new WaitForSeconds(0.1f);
		_onGround = false;
	}

	void Update()
	{

		if(Input.GetMouseButtonDown(0))
		{
			OnOn (new Vector2(Input.mousePosition.x, Input.mousePosition.y));
		}else if(Input.GetMouseButton(0))
		{
			OnStill (new Vector2(Input.mousePosition.x, Input.mousePosition.y));
		}else if(Input.GetMouseButtonUp(0))
		{
			OnOff (new Vector2(Input.mousePosition.x, Input.mousePosition.y));
		}

		if(UnityEngine.Advertisements.Advertisement.IsReady("video") && _showAd)
		{
			_showAd = false;
			UnityEngine.Advertisements.Advertisement.Show("video");
		}

		// Clamps vertical speed to ±60 every frame and zeroes z velocity, which keeps motion in
		// the x-y plane.
		_rigid.velocity = new Vector3 (_rigid.velocity.x, Mathf.Clamp (_rigid.velocity.y, -60, 60), 0.0f );

		_anim.SetFloat ("Vel", _rigid.velocity.y);

		// While _tutun holds, the parent sinks 2 units per second.
		if(_tutun)
		{
			transform.parent.Translate (0, -2 * Time.deltaTime, 0);
		}
			
		// From either side, the parent drifts back toward x = 0 at 1 unit per second.
		if(transform.parent.position.x < 0)
		{
			transform.parent.Translate (1 * Time.deltaTime, 0, 0);
		}

		if(transform.parent.position.x > 0)
		{
			transform.parent.Translate (-1 * Time.deltaTime, 0, 0);
		}
		

		// Once the parent is out of bounds, the zoom eases toward -10 every frame, while _fin
		// makes the rest of the game-over work run only once.
		if(transform.parent.position.y < -10 || transform.parent.position.x < -15 )
		{
			_camPos._zoom = iTween.FloatUpdate (_camPos._zoom, -10, 0.3f);

			if(!_fin)
			{
				
				_fin = true;

				_setup.SetActive (false);

				// GetInt returns 0 when "Best" is missing, so any positive first score gets saved.
				if(PlayerPrefs.GetInt("Best") < _ge._meter)
				{
					PlayerPrefs.SetInt("Best", _ge._meter);
				}

				SA_Singleton<GooglePlayManager>.Instance.SubmitScoreById("YOUR_LEADERBOARD_ID", PlayerPrefs.GetInt("Best"));

				_anim.SetInteger ("State", -1);

				_ge._scoreText.text = _ge._meterText.text;
				_ge._shareScoreText.text = _ge._bestScoreText.text = _ge._bestScoreText.text + PlayerPrefs.GetInt ("Best") + " M";

				_meter = _ge._meter;

				_gameMenu.GameOverIN ();
				_gameMenu.GameUiOUT ();

				_rigid.isKinematic = true;
				transform.parent.GetComponent<CapsuleCollider> ().enabled = false;
				GetComponent<SpriteRenderer> ().enabled = false;

				iTween.MoveTo (transform.parent.gameObject, new Vector3(0, 0, -10), 1);

				_slideParticle.SetActive (false);
				_runParticle.SetActive (false);

				_sc._nefes.Stop ();
				_sc.PlaySound (_sc._hitFX);

				// The first four game overs after "P" is reset are only counted. From the fifth
				// on, a run under 100 meters resets the count and shows an ad according to Region.
				// A run of 100 or more leaves the count at 4, so the next short run shows an ad.
				if(_playTime < 4)
				{
					_playTime++;
					PlayerPrefs.SetInt ("P", _playTime);
				}else 
				{
					if(_meter < 100)
					{
						PlayerPrefs.SetInt ("P", 0);

						if (PlayerPrefs.GetInt ("Region") == 0) 
						{
							StartAppWrapper.loadAd ();
							StartAppWrapper.showAd ();
						} 
						else if (PlayerPrefs.GetInt ("Region") == 1) 
						{
							_showAd = true;
						}
					}
				}
			}


		}

		// Above y = 20 the body is stopped and pushed down with an impulse of 2000 *
		// fixedDeltaTime.
		if(transform.parent.position.y > 20)
		{
			_rigid.velocity = Vector3.zero;
			_rigid.AddForce(new Vector3(0, -2000 * Time.fixedDeltaTime, 0), ForceMode.Impulse);
		}
	}

	/// <summary>
	/// Jump, Landing, Running and Sliding switch particles, sounds and _bomTrigger for each
	/// movement phase. Landing and Running set _running so that a later up swipe can jump.
	/// </summary>
	public void Jump()
	{
		_runParticle.SetActive (false);
		_slideParticle.SetActive (false);
		_bomTrigger.enabled = true;
		_sc._nefes.Stop ();
	}

	public void Landing()
	{
		_running = true;
		_landParticle.SetActive (true);
		_bomTrigger.enabled = true;
		_sc.PlaySound (_sc._land);
		_sc.PlaySound (_sc._landFX);
	}

	public void Running()
	{
		_running = true;
		_runParticle.SetActive (true);
		_slideParticle.SetActive (false);
		if(!_sc._nefes.isPlaying)
		{
			_sc.PlaySound (_sc._nefes);
		}
		_bomTrigger.enabled = true;
	}
		
	public void RunSound()
	{
		_sc.PlaySound (_sc._run [UnityEngine.Random.Range (0, _sc._run.Length)]);
	}

	/// <summary>
	/// Stops _nefes; Running restarts it only if it is not already playing.
	/// </summary>
	public void Sliding()
	{
		_anim.SetInteger ("State", -1);
		_slideParticle.SetActive (true);
		_bomTrigger.enabled = false;
		_sc.PlaySound (_sc._slide);
		_sc.PlaySound (_sc._slideFX);
		_sc._nefes.Stop ();
	}

	public void Top()
	{
		_anim.SetBool ("Top", false);
	}
}
