/*
 * Holds the game scene's audio sources and gates playback by the saved "Sound" and "Muzik"
 * preferences that MainMenu writes. Start loads both flags, using 1 when a key is missing, then
 * starts the atmosphere and music.
 */
using UnityEngine;

public class SoundCTRL : MonoBehaviour {

	public AudioSource _slide, _slideFX, _land, _landFX;
	public AudioSource[] _jumps, _run;
	public AudioSource _release, _tutunJump;
	public AudioSource _force;
	public AudioSource _hit, _hitFX;
	public AudioSource _tutun;
	public AudioSource[] _rizaRifkiCommings, _rizaRifkiDialogs;
	public AudioSource _cizerFire, _cizerAngry;
	public AudioSource _nefes;
	public AudioSource _tupExplode;
	public AudioSource _misketTopOlma, _misketTopBitme, _misketTopMuzik, _misketTopSurec, _misketDia;
	public AudioSource _playButtonSound, _ButtonSound;
	public AudioSource _atmosfer, _music;

	private int _sound, _muzik;

	void Start()
	{
		CheckSoundMusic ();
		PlaySound (_atmosfer);
		PlayMusic (_music);
	}

	/// <summary>
	/// Only a stored value of exactly 1 plays. The flags default to 0 until Start runs, so any call
	/// made before Start stays silent.
	/// </summary>
	public void PlaySound(AudioSource _au)
	{
		if(_sound == 1)
		{
			_au.Play ();
		}
	}

	public void PlayMusic(AudioSource _au)
	{
		if(_muzik == 1)
		{
			_au.Play ();
		}
	}

	void CheckSoundMusic()
	{
		if(PlayerPrefs.HasKey("Sound"))
		{
			_sound = PlayerPrefs.GetInt ("Sound");
		}else
		{
			_sound = 1;
		}

		if(PlayerPrefs.HasKey("Muzik"))
		{
			_muzik = PlayerPrefs.GetInt ("Muzik");
		}else
		{
			_muzik = 1;
		}

	}
}
